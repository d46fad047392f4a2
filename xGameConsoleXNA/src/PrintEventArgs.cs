namespace xGameConsoleXNA
{
    /// <summary>
    /// The <c>PrintEventArgs</c> class represents the event arguments for
    /// the <c>PrintEvent</c> delegate.
    /// </summary>
    public class PrintEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// <c>PrintEventArgs.Text</c> represents the text that was just printed
        /// to the console.
        /// 
        /// Could also be that the command line that is telling how to use the command
        /// manager, console.
        /// </summary>
        public string Text { get { return mstrText; } set { mstrText = value; } }
        /// <summary>
        /// Starts as an empty string, so the parameterless and bool-only constructors never leave
        /// Text null.
        /// </summary>
        protected string mstrText = string.Empty;

        public PrintEventArgs() { }
        /// <summary>
        /// Cancel is inherited from CancelEventArgs and defaults to false when not set here.
        /// </summary>
        public PrintEventArgs(bool Cancel) { this.Cancel = Cancel; }
        public PrintEventArgs(string Text) { this.Text = Text; }
        public PrintEventArgs(bool Cancel, string Text) { this.Cancel = Cancel; this.Text = Text; }
    }
}
