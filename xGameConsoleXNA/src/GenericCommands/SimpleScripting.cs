/*
 * Loads named scripts of console command lines from text files and runs them line by line through
 * the command manager. A Script holds its lines, a current-line pointer and a stack of loop
 * positions. While executescript runs a script, that script is kept in mobjExecutingScript, so the
 * beginloop, endloop and exitloop commands, appearing as lines in it, can move its pointer.
 * Execute adds one to the pointer before each line, so a command that sets the pointer to n makes
 * line n+1 run next.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace xGameConsoleXNA.GenericCommands
{
    public class SimpleScripting
        : BaseCommands
    {
        /// <summary>
        /// A loaded script. The pointer is -1 when the script is not running, and the loop stack
        /// holds pointer values that endloop jumps back to.
        /// </summary>
        public class Script
            : IDisposable
        {
            protected internal StringCollection mobjLines = new StringCollection();
            protected internal int mintCurrentLine = -1;


            protected internal Stack<int> mobjLoops = new Stack<int>();

            /// <summary>
            /// Runs lines until the pointer passes the last one, then resets it to -1 so the same
            /// script can be run again. An exception from a line is discarded and the next line
            /// runs. It always returns null.
            /// </summary>
            public virtual string Execute(CommandManager Manager)
            {
                while (true)
                {
                    mintCurrentLine++;

                    if (mintCurrentLine > mobjLines.Count - 1)
                    {
                        mintCurrentLine = -1;
                        break;
                    }

                    try
                    {
                        Manager.Execute(mobjLines[mintCurrentLine], null);

                    }
                    catch (Exception)
                    {

                    }
                }
                return null;
            }


            private bool disposed = false;

            /// <summary>
            /// Only an explicit Dispose clears and releases the lists. The finalizer path only
            /// marks the object as disposed.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        mobjLines.Clear();
                        mobjLines = null;
                        mobjLoops.Clear();
                        mobjLoops = null;
                    }
                }
                this.disposed = true;
            }

            public virtual void Dispose()
            {
                Dispose(true);

                GC.SuppressFinalize(this);
            }

            ~Script()
            {
                Dispose(false);
            }
        }


        #region declares

        protected internal Script mobjExecutingScript;

        protected internal Dictionary<string, Script> mobjScripts = new Dictionary<string, Script>();

        #endregion


        #region init
        public SimpleScripting()
            : base()
        {
        }
        public SimpleScripting(Console Console)
            : base(Console)
        {
        }
        #endregion


        #region dispose

        /// <summary>
        /// Disposes every loaded script before clearing the table.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            foreach (string strKey in mobjScripts.Keys)
            {
                mobjScripts[strKey].Dispose();
            }
            mobjScripts.Clear();
            mobjScripts = null;

        }

        #endregion


        #region script commands

        [VisibleToUsers(false)]
        [Category("Scripting")]
        [Description("Begins a loop.")]
        public string BeginLoop(string[] args)
        {
            if (mobjExecutingScript == null) { return null; }

            mobjExecutingScript.mobjLoops.Push(mobjExecutingScript.mintCurrentLine - 1);
            return null;
        }


        [VisibleToUsers(false)]
        [Category("Scripting")]
        [Description("Definds the end of a loop.")]
        public string EndLoop(string[] args)
        {
            if (mobjExecutingScript == null) { return null; }

            mobjExecutingScript.mintCurrentLine = mobjExecutingScript.mobjLoops.Pop();
            return null;
        }


        [Description("Exits a loop.")]
        [VisibleToUsers(false)]
        [Category("Scripting")]
        public string ExitLoop(string[] args)
        {
            if (mobjExecutingScript == null) { return null; }

            // Scans forward from the current line to the next "endloop" and parks the pointer on
            // it. That leaves the pointer one line before the line after endloop, so the loop is
            // left without running endloop, and its entry is popped here instead (outside a loop
            // that pop throws after the jump, as endloop's does). With no endloop, it jumps past
            // the end of the script.
            for (int x = mobjExecutingScript.mintCurrentLine; x <= mobjExecutingScript.mobjLines.Count - 1; x = x + 1)
            {
                if (mobjExecutingScript.mobjLines[x].Trim().ToLower() == "endloop")
                {
                    mobjExecutingScript.mintCurrentLine = x;
                    mobjExecutingScript.mobjLoops.Pop();
                    return null;
                }
            }

            mobjExecutingScript.mintCurrentLine = mobjExecutingScript.mobjLines.Count;
            return null;
        }





        [Category("Scripting")]
        [Description("Lists the loaded scripts.")]
        private string ListScripts(string[] args)
        {
            if (mblnIsConnected && mobjManager != null)
            {

                PrintBlankLine();
                Print("Scripts");
                Print("---------------");
                foreach (string strStripName in mobjScripts.Keys)
                {
                    Print(strStripName);
                }

                PrintBlankLine();

                if (mobjScripts.Count == 1)
                {
                    Print(mobjScripts.Count.ToString() + " script.");
                }
                else
                {
                    Print(mobjScripts.Count.ToString() + " scripts.");
                }
            }

            return null;
        }

        [Description("Executes a script.")]
        [Category("Scripting")]
        private static Script ExecuteScript_Old = null;


        /// <summary>
        /// Needs exactly one argument, a loaded script name, and unknown names are ignored. The
        /// previously executing script is saved and restored around the run, so a script that calls
        /// executescript resumes its own loops after the inner script finishes.
        /// </summary>
        public string ExecuteScript(string[] args)
        {
            if (!mblnIsConnected || mobjManager == null)
            {
                return null;
            }

            if (args == null)
            {
                return null;
            }

            if (args.Length != 1)
            {
                return null;
            }

            args = mobjManager.ProcessArguments(args);

            if (mobjScripts.ContainsKey(args[0]))
            {
                Script objOldScript = mobjExecutingScript;
                mobjExecutingScript = mobjScripts[args[0]];
                mobjExecutingScript.Execute(mobjManager);
                mobjExecutingScript = objOldScript;
            }
            return null;
        }


        [Description("Removes a script.")]
        [Category("Scripting")]
        public string RemoveScript(string[] args)
        {
            if (!mblnIsConnected || mobjManager == null)
            {
                return null;
            }

            if (args == null)
            {
                return null;
            }

            if (args.Length != 1)
            {
                return null;
            }

            args = mobjManager.ProcessArguments(args);

            if (mobjScripts.ContainsKey(args[0]))
            {
                mobjScripts.Remove(args[0]);
                return "True";
            }
            else
            {
                return "False";
            }
        }



        [Category("Scripting")]
        [Description("Loads a script from a file.")]
        public string LoadScript(string[] args)
        {
            if (!mblnIsConnected || mobjManager == null)
            {
                return null;
            }

            if (args == null)
            {
                return null;
            }

            if (args.Length != 2)
            {
                return null;
            }

            args = mobjManager.ProcessArguments(args);

            if (mobjScripts.ContainsKey(args[0].Trim()))
            {
                return null;
            }

            string strFile = Helpers.StringArrayToString(args, 1, ' ');
            if (!File.Exists(strFile))
            {
                return null;
            }

            Script objNewScript = new Script();
            StreamReader objReader = null;
            objReader = new StreamReader(strFile);
            while (objReader.Peek() != -1)
            {
                string strLine = objReader.ReadLine();
                // Blank lines and lines starting with ', rem or // are left out. rem must be the
                // whole first word, so a command such as removescript is kept.
                if (strLine.Trim() != "" && !strLine.Trim().StartsWith("'") && strLine.Trim().ToLower().Split(' ')[0] != "rem" && !strLine.Trim().ToLower().StartsWith("//"))
                {
                    objNewScript.mobjLines.Add(strLine);
                }
            }
            objReader.Close();
            objReader = null;

            // The name is stored trimmed, as the duplicate check above compares it.
            mobjScripts.Add(args[0].Trim(), objNewScript);

            return null;
        }

        #endregion


        /// <summary>
        /// The scripting commands are registered by these names; beginloop, endloop and exitloop
        /// only act while a script is executing.
        /// </summary>
        public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            base.OnConnect(Manager, ExtenderManager);

            if (mobjManager == null) { return; }

            DoAddCommand("loadscript", new CommandCallback(LoadScript));
            DoAddCommand("removescript", new CommandCallback(RemoveScript));
            DoAddCommand("listscripts", new CommandCallback(ListScripts));
            DoAddCommand("executescript", new CommandCallback(ExecuteScript));
            DoAddCommand("beginloop", new CommandCallback(BeginLoop));
            DoAddCommand("endloop", new CommandCallback(EndLoop));
            DoAddCommand("exitloop", new CommandCallback(ExitLoop));
        }
    }
}
