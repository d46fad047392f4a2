using System;

namespace xGameConsoleXNA
{
    /// <summary>
    /// A delegate that is called whenever there is an error loading from
    /// a path.
    /// </summary>
    /// <param name="e">The exception that occured</param>
    public delegate void LoadExtenderException(Exception e);
}
