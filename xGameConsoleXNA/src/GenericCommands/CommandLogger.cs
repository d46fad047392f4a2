/*
 * Records console commands to a text file. setlogfile chooses the file, startloggingcommands turns
 * recording on and can first delete the old file, and stoploggingcommands turns it off. OnConnect
 * registers these three commands with the manager. After that, each command-executed event appends
 * one line while the connected flag and the logging flag are set and a file is chosen, so
 * setlogfile must succeed before startloggingcommands can return True.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace xGameConsoleXNA.GenericCommands
{
    public class CommandLogger
        : BaseCommands
    {
        private const string STR_RecordCommands = "Begins recording commands typed into the console." +
                                                  "\r\nUse /d or /delete to delete any existing log file." +
                                                  "\r\nWill return False if existing log file could not be deleted and logging will not occour.";

        #region declares

        /// <summary>
        /// Console names for two of the commands. They are read both when registering in OnConnect
        /// and when filtering in CommandLogger_CommandExecuted, so a change here must happen before
        /// connecting.
        /// </summary>
        protected internal string mstrStartloggingcommands = "startloggingcommands";
        protected internal string mstrLogcommandsfile = "setlogfile";

        private bool mblnLogging = false;
        private string mstrFile = string.Empty;
        #endregion


        #region init

        public CommandLogger()
        {
        }

        public CommandLogger(Console Console)
            : base(Console)
        {
        }
        #endregion


        /// <summary>
        /// Appends each executed command to the log file as the command name, a space and the
        /// arguments joined by spaces. The file is opened in append mode and closed for every line,
        /// so every command is on disk before the next one runs.
        /// </summary>
        protected override void CommandEvents_CommandExecuted(object Sender, ReturnValueEventArgs e)
        {
            string strArgs, strCommand;

            if (!mblnIsConnected) { return; }

            if (!mblnLogging) { return; }

            if (mstrFile == string.Empty) { return; }

            strArgs = string.Empty;
            strCommand = e.Command;

            // The lowercased copy is only used for the comparison below, and the line that is
            // written keeps the command as it was typed.
            if (mobjManager.IgnoreCase)
            {
                strCommand = e.Command.ToLower();
            }
            if (e.Args != null) { strArgs = string.Join(" ", e.Args); }


            // Skips the entry only when the command is startloggingcommands and its argument text
            // equals the log file path exactly.
            if (strCommand == mstrStartloggingcommands && strArgs == mstrFile) { return; }

            // open file
            StreamWriter objWriter = new StreamWriter(mstrFile, true);
            objWriter.WriteLine(e.Command + " " + strArgs);
            objWriter.Flush();
            objWriter.Close();
            objWriter = null;
        }


        #region Command Logger Commands

        [Category("Logging")]
        [Description("Sets the file that the recorded commands will be saved to.")]
        internal string RecordCommandsFile(string[] Args)
        {
            if (!mblnIsConnected) { return string.Empty; }

            if (Args == null)
            {
                return mstrFile;
            }

            Args = mobjManager.ProcessArguments(Args);
            string strFile = string.Join(" ", Args);
            string strPath = Path.GetDirectoryName(strFile);

            if (strPath != string.Empty)
            {
                if (System.IO.Directory.Exists(strPath))
                {
                    mstrFile = strFile;
                }
                else
                {
                    Print("Directory does not appear to exist. " + strPath);
                }
            }
            else
            {
                mstrFile = strFile;
            }

            return mstrFile;
        }


        [Category("Logging")]
        [Description(STR_RecordCommands)]
        internal string RecordCommands(string[] Args)
        {
            if (!mblnIsConnected) { return false.ToString(); }

            if (mstrFile == string.Empty) { return false.ToString(); }

            if (Args != null)
            {
                Args = mobjManager.ProcessArguments(Args);
                if (Args.Length == 1)
                {
                    if (Args[0].ToLower() == "/d" || Args[0].ToLower() == "/delete")
                    {
                        if(System.IO.File.Exists(mstrFile))
                        {
                            try
                            {
                                System.IO.File.Delete(mstrFile);
                            }
                            catch
                            {
                                return false.ToString();
                            }
                        }
                    }
                }
                else if (Args.Length > 1)
                {
                    Print(STR_RecordCommands);
                }
            }

            mblnLogging = true;
            return mblnLogging.ToString();
        }

        [Description("Stops recording commands typed into the console.")]
        [Category("Logging")]
        internal string StopRecordCommands(string[] Args)
        {
            mblnLogging = false;
            return true.ToString();
        }

        #endregion


        public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            base.OnConnect(Manager, ExtenderManager);

            if (mobjManager == null) { return; }

            DoAddCommand(mstrLogcommandsfile, new CommandCallback(RecordCommandsFile));
            DoAddCommand(mstrStartloggingcommands, new CommandCallback(RecordCommands));
            DoAddCommand("stoploggingcommands", new CommandCallback(StopRecordCommands));
        }
    }
}
