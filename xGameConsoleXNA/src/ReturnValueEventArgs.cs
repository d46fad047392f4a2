using System.ComponentModel;
namespace xGameConsoleXNA
{
    /// <summary>
    /// The <c>ReturnValueEventArgs</c> class represents the event arguments for
    /// the <c>ReturnValueEvent</c> delegate.
    /// </summary>
    public class ReturnValueEventArgs : CancelEventArgs
    {
        /// <summary>
        /// <c>ReturnValueEventArgs.Command</c> represents the command that was used.
        /// </summary>
        public string Command { get { return mstrCommand; } }
        /// <summary>
        /// <c>ReturnValueEventArgs.Args</c> represents the command parameters that
        /// were used when the command was called.
        /// </summary>
        public string[] Args { get { return mstrArgs; } }
        /// <summary>
        /// <c>ReturnValueEventArgs.ReturnValue</c> represents the return value from
        /// the command that was called.
        /// </summary>
        public string ReturnValue { get { return mstrReturnValue; } }

        #region Variables

        protected string mstrCommand = string.Empty;
        /// <summary>
        /// Args starts as null, unlike the string fields, so a handler must check it before
        /// indexing.
        /// </summary>
        protected string[] mstrArgs = null;
        /// <summary>
        /// The two-argument and Cancel-only constructors leave ReturnValue empty rather than null;
        /// the other constructors store whatever is passed, null included.
        /// </summary>
        protected string mstrReturnValue = string.Empty;

        #endregion

        #region Constructors

        public ReturnValueEventArgs() { }

        public ReturnValueEventArgs(System.String Command, System.String[] Args, System.String ReturnValue)
        {
            mstrCommand = Command;
            // The caller's array is kept as-is, so later edits to that array show through Args.
            mstrArgs = Args;
            mstrReturnValue = ReturnValue;
        }

        /// <summary>
        /// Used when there is no return value to report; ReturnValue stays empty.
        /// </summary>
        public ReturnValueEventArgs(System.String Command, System.String[] Args)
        {
            mstrCommand = Command;
            mstrArgs = Args;
        }

        public ReturnValueEventArgs(System.String Command, System.String[] Args, System.String ReturnValue, bool Cancel)
        {
            mstrCommand = Command;
            mstrArgs = Args;
            mstrReturnValue = ReturnValue;
            this.Cancel = Cancel;
        }

        public ReturnValueEventArgs(System.String Command, System.String[] Args, bool Cancel)
        {
            mstrCommand = Command;
            mstrArgs = Args;
            this.Cancel = Cancel;
        }

        #endregion
    }
}
