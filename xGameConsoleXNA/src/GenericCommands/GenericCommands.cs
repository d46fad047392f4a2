/*
 * Supplies the console's built-in general commands: command and category listing, help, echo,
 * alias create, delete, list, save and load, console size and speed, and clearing. OnConnect
 * registers each method under its console name. Most methods check the connected flag, print their
 * output through Print and return null. The alias commands share the manager's alias table, and
 * savealias and loadalias move it to and from a text file that holds one "alias command" pair per
 * line. Several methods call ProcessArguments themselves only when the manager's
 * AutoProcessArguments is off.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using xGameConsoleXNA.Properties;

namespace xGameConsoleXNA.GenericCommands
{
    public class GenericCommands
        : BaseCommands
    {
        /// <summary>
        /// Description text for the commands command, and therefore the text that help prints for
        /// it.
        /// </summary>
        private const string STR_ListCommands = "Displays a list of all the commands registered with the console." +
                                                "\nUse /w parameter to list multiple commands on one line." +
                                                "\nSpecifying a numeric value will control how much spacing there is between" +
                                                "\nthe comamnds and there descriptions. NOTE: /w must preceed any numeric value.";


        [Description("Displays a list of command categories or displays a category attribute for a command." +
                        "\nExample: cat >category<")]
        [Category("Generic")]
        private string ShowCategory(string[] args)
        {
            string strReturnValue = string.Empty;
            StringCollection strResults;
            string[] strCommands, strCategories;


            if(!mblnIsConnected)
                return strReturnValue;

            if (!mobjManager.AutoProcessArguments)
            {
                args = mobjManager.ProcessArguments(args);
            }


            strResults = new StringCollection();

            if (args == null || args.Length == 0)
            {
                strCategories = CommandManager.GetCategoryList();

                if (strCategories != null)
                {
                    strResults.Add(Resources.Categories);
                    strResults.Add(Helpers.String('-', 12));
                    strResults.AddRange(strCategories);
                    // The count is put in place of the RKEY placeholder, so four categories give
                    // the NumberCategories text with "4" in it.
                    strResults.Add(Resources.NumberCategories.Replace(Resources.RKEY, strCategories.Length.ToString()));
                }
            }
            else
            {

                if (args != null && args.Length >= 1)
                {
                    // A blank first argument adds nothing to the results, so the NoCommandsFound
                    // message below is printed.
                    if (args[0].Trim().ToLower() != string.Empty)
                    {
                        strCommands = CommandManager.GetCommandList(args[0]);

                        if (strCommands != null)
                        {
                            strResults.Add(Resources.Commands);
                            strResults.Add(Helpers.String('-', 12));
                            strResults.AddRange(strCommands);
                            strResults.Add(Resources.NumberCommands.Replace(Resources.RKEY, strCommands.Length.ToString()));
                        }
                    }
                }
            }



            for (int i = 0; i <= strResults.Count - 1; i++)
            {
                Print(strResults[i]);
            }

            if(strResults.Count == 0)
                Print(Resources.NoCommandsFound);

            return strReturnValue;
        }


        [Description("Loads a set of command aliases from a file.")]
        [Category("Generic")]
        public string LoadAliasList(string[] args)
        {
            if (!mblnIsConnected || mobjManager == null)
                return null;

            if (!mobjManager.AutoProcessArguments)
            {
                args = mobjManager.ProcessArguments(args);
            }

            if (args == null || args.Length == 0)
            {
                Print(Resources.NoFileSpecified);
                return null;
            }

            string strFile = string.Join(" ", args);

            // Both the whole string and its file-name part are checked, so a bad character is
            // reported here before any file system call is made on it.
            if (strFile.IndexOfAny(Path.GetInvalidPathChars()) != -1 || Path.GetFileName(strFile).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                Print(Resources.PathOrFileInvalidChars);
                return null;
            }

            if (!Path.IsPathRooted(strFile))
            {
                // A relative path is resolved against the current directory.
                strFile = Path.GetFullPath(strFile);
            }

            if (!Directory.Exists(Path.GetDirectoryName(strFile)))
            {
                Print(Resources.DirectoryNameNonExistant);
                return null;
            }

            if (!File.Exists(strFile))
            {
                Print(Resources.FileNotFound);
                return null;
            }

            string[] strAliases = File.ReadAllLines(strFile);
            int intCount = 0;

            foreach (string strLine in strAliases)
            {
                string strTemp = strLine;
                int intFirstSpaceIndex = strTemp.IndexOf(" ");

                if (intFirstSpaceIndex != -1)
                {
                    string strAlias = strTemp.Substring(0, intFirstSpaceIndex).Trim().ToLower();
                    strTemp = strTemp.Substring(intFirstSpaceIndex).Trim();

                    try
                    {
                        mobjManager.AddAlias(strAlias, strTemp);
                        intCount++;
                    }
                    catch (ArgumentException ex)
                    {
                        Print(ex.Message);
                    }
                }
            }

            Print(Resources.NumberAliasLoaded.Replace(Resources.RKEY, intCount.ToString()));
            return null;
        }


        [Category("Generic")]
        [Description("Saves the current set of command aliases to a file.")]
        public string SaveAliasList(string[] args)
        {
            if (!mblnIsConnected || mobjManager == null)
                return null;

            if (!mobjManager.AutoProcessArguments)
            {
                args = mobjManager.ProcessArguments(args);
            }

            if (args == null || args.Length == 0)
            {
                Print(Resources.NoFileSpecified);
                return null;
            }

            string strFile = string.Join(" ", args);

            // Like the loader, this checks the full path for invalid path characters, so a root
            // path with no directory part is checked too. The file name is checked on its own below.
            if (strFile.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                Print("Path contains invalid characters.");
                return null;
            }
            if (Path.GetFileName(strFile).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                Print("File contains invalid characters.");
                return null;
            }
 
            if (!Path.IsPathRooted(strFile))
            {
                strFile = Path.Combine(Directory.GetCurrentDirectory(), strFile);
            }

            if (!Directory.Exists(Path.GetDirectoryName(strFile)))
            {
                Print("Directory with that name does not exist.");
                return null;
            }


            // GetAliasList gives null when there are no aliases; that saves an empty file.
            string[] strAliases = mobjManager.GetAliasList() ?? new string[0];
            if (File.Exists(strFile))
            {
                File.Delete(strFile);
            }

            StreamWriter objWriter = new StreamWriter(strFile);
            foreach (string strAlias in strAliases)
            {
                string strTemp;
                strTemp = strAlias;
                strTemp = mobjManager.GetCommandFromAlias(strAlias);
                objWriter.WriteLine(strAlias + " " + strTemp);
            }
            objWriter.Flush();
            objWriter.Close();
            objWriter = null;
            return null;
        }


        [Category("Generic")]
        [Description("Displays help for a command.")]
        private string ShowHelp(string[] args)
        {
            if (mblnIsConnected && mobjManager != null)
            {
                if (args == null || args.Length == 0)
                {
                    Print(Resources.NoHelpArgument);
                    return null;
                }

                CommandCallback objCommand = mobjManager.GetCommand(args[0], true);

                if (objCommand == null)
                {
                    Print(Resources.SpecifiedCommandNotExist);
                }
                else
                {
                    DescriptionAttribute objAttrib = Helpers.GetAttribute<DescriptionAttribute>(objCommand.Method);

                    if (objAttrib != null)
                    {
                        Print(objAttrib.Description);
                    }
                    else
                    {
                        Print(Resources.NoHelpAvailible);
                    }
                }
            }
            return null;
        }


        [Description(STR_ListCommands)]
        [Category("Generic")]
        private string ListCommands(string[] args)
        {
            if (mblnIsConnected && mobjManager != null)
            {
                string[] strCommands = mobjManager.GetCommandList();
                Print(Resources.Commands);
                Print(Helpers.String('-', 12));
                Print(strCommands);
                Print(Resources.NumberCommands.Replace(Resources.RKEY, strCommands.Length.ToString()));
            }
            return null;
        }


        [Description("Writes text out to the console.")]
        [Category("Generic")]
        private string Echo(string[] args)
        {
            // With no arguments echo prints and returns an empty line.
            if (args == null) { args = new string[0]; }

            if (mblnIsConnected && mobjConsoleReference != null)
            {
                if (!mobjManager.AutoProcessArguments)
                {
                    args = mobjManager.ProcessArguments(args);
                }

                Print(string.Join(Helpers.Space(1), args));
            }

            return string.Join(" ", args);
        }


        [Category("Generic")]
        [Description("Deletes an alias for a command.")]
        private string DeleteAlias(string[] args)
        {
            if (mblnIsConnected)
            {
                if (args == null)
                {
                    Print("Expected 1 parameter!");
                    Print("Example: deletealias >alias name<");
                }
                else if (args.Length == 1)
                {
                    if (mobjManager == null)
                    {
                        Print("No command manager is assigned to the console!");
                    }
                    else
                    {
                        try
                        {
                            mobjManager.RemoveAlias(args[0]);
                        }
                        catch (ArgumentException ex)
                        {
                            Print(ex.Message);
                            return null;
                        }

                        Print("Alias removed.");
                    }
                }
                else
                {
                    Print("Expected 1 parameter!");
                    Print("Example: deletealias >alias name<");
                }
            }

            return null;
        }


        [Description("Creates an alias for a command.")]
        [Category("Generic")]
        private string CreateAlias(string[] args)
        {
            string strFullCommand;

            if (mblnIsConnected && mobjConsoleReference != null)
            {
                if (args == null)
                {
                    Print("Expected 2 parameters!");
                    Print("Example: createalias >alias name< >command<");
                }
                else if (args.Length >= 2)
                {
                    if (mobjConsoleReference.CommandManager == null)
                    {
                        Print("No command manager is assigned to the console!");
                    }
                    else
                    {
                        strFullCommand = string.Join(" ", args, 1, args.Length - 1);
                        try
                        {
                            mobjManager.AddAlias(args[0], strFullCommand);
                        }
                        catch (ArgumentException ex)
                        {
                            Print(ex.Message);
                            return null;

                        }

                        Print("Alias created. Alias '" + args[0] + "' executes >" + strFullCommand);
                    }
                }
                else
                {
                    Print("Alias was not created!");
                    Print("Example: createalias >alias name< >command<");
                }
            }

            return null;
        }


        [Description("Displays the current list of command aliases.")]
        [Category("Generic")]
        private string ListAlias(string[] args)
        {
            if (mblnIsConnected && mobjConsoleReference != null)
            {
                StringCollection Entr = new StringCollection();
                Entr.Add("");
                Entr.Add("Alias                    Command");
                Entr.Add("--------------------------------");

                string[] aliases = mobjManager.GetAliasList() ?? new string[0];
                foreach (string alias in aliases)
                {
                    // The padding is |25 - length| spaces. A 2-character alias gets 23 spaces, so
                    // its command starts at column 25, but a 30-character alias gets 5 spaces and
                    // its command is pushed further right.
                    Entr.Add(alias + Helpers.Space(Math.Max(25, alias.Length) - Math.Min(25, alias.Length)) + mobjManager.GetCommandFromAlias(alias));
                }

                Entr.Add("");

                if (mobjManager.AliasCount == 1)
                {
                    Entr.Add(mobjManager.AliasCount.ToString() + " alias.");
                }
                else
                {
                    Entr.Add(mobjManager.AliasCount.ToString() + " aliases.");
                }

                Print(Entr);

                // The printed lines are also returned, joined, before the collection is released.
                string strTemp = Helpers.StringCollectionToString(Entr, "\r\n");
                Entr.Clear();
                Entr = null;


                return strTemp;
            }

            return null;
        }


        [Description("Specifies the size of the console in percentages it takes up on screen.")]
        [Category("Generic")]
        private string SetConsoleSize(string[] args)
        {
            if (mblnIsConnected && mobjConsoleReference != null)
            {
                try
                {
                    if (args == null)
                    {
                        Print("MaxConsolePercentage: " + mobjConsoleReference.MaxConsolePercentage.ToString());
                    }
                    else
                    {
                        float fValue = float.Parse(args[0]);

                        if (fValue > 100 || fValue < 5)
                        {
                            Print("consolesize must be between 5 and 100");
                        }
                        else
                        {
                            mobjConsoleReference.MaxConsolePercentage = fValue;

                            // If the console is showing and is now smaller than the new maximum,
                            // switching to Opening makes it grow to the new size.
                            if (mobjConsoleReference.CurrentConsolePercentage < mobjConsoleReference.MaxConsolePercentage && mobjConsoleReference.IsVisible)
                            {
                                mobjConsoleReference.State = Console.ConsoleState.Opening;
                            }
                        }
                    }
                }
                catch
                {
                    Print("consolesize must be between 5 and 100");
                }
            }

            return null;
        }


        [Category("Generic")]
        [Description("Specifies the speed at which the console opens and closes.")]
        private string SetConsoleSpeed(string[] args)
        {
            if (mblnIsConnected && mobjConsoleReference != null)
            {
                try
                {
                    if (args == null)
                    {
                        Print("Speed: " + mobjConsoleReference.ConsoleSpeed.ToString());
                    }
                    else
                    {
                        float fSpeed = float.Parse((args[0]));
                        if (fSpeed < 0)
                        {
                            Print("Speed must be greater then 0.0");
                        }
                        else
                        {
                            mobjConsoleReference.ConsoleSpeed = fSpeed;
                        }
                    }
                }
                catch
                {
                    Print("Speed must be greater then 0.0");
                }
            }

            return null;
        }


        [Description("Clears the console.")]
        [Category("Generic")]
        private string Clear(string[] args)
        {
            if (mblnIsConnected && mobjConsoleReference != null)
            {
                // Removes both the printed history and any text still on the input line.
                mobjConsoleReference.Entries.Clear();
                mobjConsoleReference.Entryline = string.Empty;
            }

            return null;
        }


        /// <summary>
        /// Each name given here is what the user types to run the method beside it.
        /// </summary>
        public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            base.OnConnect(Manager, ExtenderManager);

            if (mobjManager == null) { return; }


            DoAddCommand("commands", new CommandCallback(ListCommands));
            DoAddCommand("echo", new CommandCallback(Echo));
            DoAddCommand("createalias", new CommandCallback(CreateAlias));
            DoAddCommand("deletealias", new CommandCallback(DeleteAlias));
            DoAddCommand("alias", new CommandCallback(ListAlias));
            DoAddCommand("help", new CommandCallback(ShowHelp));
            DoAddCommand("cat", new CommandCallback(ShowCategory));
            DoAddCommand("consolesize", new CommandCallback(SetConsoleSize));
            DoAddCommand("consolespeed", new CommandCallback(SetConsoleSpeed));
            DoAddCommand("clear", new CommandCallback(Clear));
            DoAddCommand("savealias", new CommandCallback(SaveAliasList));
            DoAddCommand("loadalias", new CommandCallback(LoadAliasList));
        }

        public GenericCommands()
            : base()
        {
        }
        public GenericCommands(Console Console)
            : base(Console)
        {
        }
    }
}
