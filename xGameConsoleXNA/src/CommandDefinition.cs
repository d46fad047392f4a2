namespace xGameConsoleXNA
{
    /// <summary>
    /// The <c>CommandDefinition</c> class represents a command.
    /// 
    /// This definition can be sent to <c>CommandManager.Command</c>.
    /// With <c>CommandManager.Command</c> this command and callback
    /// is added as a command.
    /// 
    /// Implementations of a user interface for the command manager
    /// can query this class for it's name and parameter to implement
    /// special features such as autocompletion.
    /// </summary>
    public class CommandDefinition
    {
        #region Vars

        /// <summary>
        /// Both fields are protected internal, so code in this assembly or in subclasses can change
        /// them without going through Name or Callback.
        /// </summary>
        protected internal string mstrName;
        protected internal CommandCallback mobjCallback;

        #endregion

        #region Constructors

        public CommandDefinition(string Name, CommandCallback callback)
        {
            // The name passes through the property setter while the callback is stored straight
            // into its field; neither is checked, so a null name or null callback is accepted
            // here.
            this.Name = Name;
            mobjCallback = callback;
        }

        #endregion

        #region Propeties

        /// <summary>
        /// <c>Name</c> represents the Name of this command.
        /// </summary>
        public string Name { get { return mstrName; } set { mstrName = value; } }
        /// <summary>
        /// <c>Callback represents</c> a <c>CommandCallback</c> delegate that
        /// is called when the command is executed.
        /// </summary>
        public CommandCallback Callback { get { return mobjCallback; } set { mobjCallback = value; } }

        #endregion
    }
}
