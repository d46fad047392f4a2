namespace xGameConsoleXNA
{
    using System.ComponentModel;

    /// <summary>
    ///     Custom arguments for the ProcessEntryLine event.
    /// </summary>
    public class ProcessEntryLineEventArgs : CancelEventArgs
    {
        /// <summary>
        ///     Gets or sets the text passed as a parameter to the event.
        /// </summary>
        public string Text
        {
            get { return this.mstrText; }
            // Handlers may replace the line here; later handlers see the changed text.
            set { this.mstrText = value; }
        }

        /// <summary>
        /// Starts as empty rather than null, so handlers reading Text after the parameterless or
        /// bool-only constructor get an empty line. Assigning null through the setter or a
        /// constructor is not checked and stores null.
        /// </summary>
        protected string mstrText = string.Empty;

        /// <summary>
        ///     Basic constructor. Sets Text and Cancel to Default value.
        /// </summary>
        public ProcessEntryLineEventArgs()
        {
        }

        /// <summary>
        ///     Initializes the event args with cancel value.
        /// </summary>
        /// <param name="Cancel">The cancel value.</param>
        public ProcessEntryLineEventArgs(bool Cancel)
        {
            // Cancel comes from CancelEventArgs; setting it true tells the raiser to stop further
            // processing of this line.
            this.Cancel = Cancel;
        }

        /// <summary>
        ///     Initializes the event args with the text
        /// </summary>
        /// <param name="Text">Text</param>
        public ProcessEntryLineEventArgs(string Text)
        {
            this.Text = Text;
        }

        /// <summary>
        ///     Initializes the event args with cancel and the text
        /// </summary>
        /// <param name="Cancel">Cancel</param>
        /// <param name="Text">Text</param>
        public ProcessEntryLineEventArgs(bool Cancel, string Text)
        {
            this.Cancel = Cancel;
            this.Text = Text;
        }
    }
}
