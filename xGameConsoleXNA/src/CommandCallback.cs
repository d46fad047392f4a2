namespace xGameConsoleXNA
{
    /// <summary>
    /// A delegate that defines the callback that is
    /// called when the command is executed.
    /// 
    /// The string that is returned is what the command
    /// manager will print on the next line.
    /// </summary>
    /// <param name="args">Arguments of the command</param>
    /// <returns>Retunr value of the command, can be <c>null</c></returns>
    public delegate string CommandCallback(string[] args);
}
