namespace xGameConsoleXNA
{
    /// <summary>
    /// An delegate that is called whenever a command extender is loaded
    /// on the <c>CommandExtenderManager</c>.
    /// </summary>
    /// <param name="e">Command extender that was loaded</param>
    public delegate void ICommandExtenderLoaded(ICommandExtender e);
}
