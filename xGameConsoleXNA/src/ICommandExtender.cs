namespace xGameConsoleXNA
{
    /// <summary>
    /// An interface that represents a instance that can
    /// extend it's own infrastructure and implementation of the
    /// command manager.
    /// </summary>
    public interface ICommandExtender
    {
        /// <summary>
        /// If <c>ICommandExtender</c> is connected and it's <c>Manager</c>
        /// is valid.
        /// </summary>
        bool IsConnected { get; }
        /// <summary>
        /// Called by <c>CommandExtenderManager</c> when the command extender
        /// should connect to the <c>Manager</c> and set
        /// <c>IsConnected</c> to <c>true</c>.
        /// </summary>
        /// <param name="Manager">The command manager this command extender should connect to.</param>
        void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager);
        /// <summary>
        /// Called when the command extender should disconnect from the command manager
        /// and set <c>IsConnected</c> to <c>false</c>.
        /// </summary>
        void OnDisconnect();
    }
}
