using System;
using System.Collections.Generic;

namespace xGameConsoleXNA
{
    /// <summary>
    /// Command lines waiting to be run: a host enqueues them in <c>Lines</c> and
    /// <c>CommandManager.Execute(int)</c> dequeues and runs them, oldest first.
    /// </summary>
    public class CommandBuffer : IDisposable
    {
        private Queue<string> mobjLines = new Queue<string>();

        /// <summary>
        /// The buffered command lines; null after Dispose.
        /// </summary>
        public Queue<string> Lines { get { return mobjLines; } }

        public void Dispose()
        {
            mobjLines.Clear();
            mobjLines = null;
        }
    }
}
