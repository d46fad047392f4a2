/*
 * Adds three conditional commands. equals returns the text True or False from an exact string
 * comparison of two arguments. iftrue and iffalse take the form "<condition> then <command...>"
 * and pass the command text to the manager when the condition text matches the branch. The
 * command's result is then returned as their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace xGameConsoleXNA.GenericCommands
{
    public class LogicCommands
        : BaseCommands
    {
        #region Members

        private Dictionary<string, string> mobjVaribles = new Dictionary<string, string>();

        #endregion


        public LogicCommands()
            : base()
        {
        }
        public LogicCommands(Console Console)
            : base(Console)
        {
        }


        #region Internal Commands

        [Category("Logic")]
        [Description("If the first argument evaluates to true this command will execute the specified command.")]
        private string IfTrueCommand(string[] Args)
        {
            Args = mobjManager.ProcessArguments(Args);

            if (Args.Length < 3)
            {
                return null;
            }

            if (Args[1].Trim().ToLower() != "then")
            {
                return null;
            }

            // Only "True"/"False" (any case) parse; any other text counts as false.
            bool blnCondition;
            Boolean.TryParse(Args[0], out blnCondition);
            if (blnCondition)
            {
                return mobjManager.Execute(Helpers.StringArrayToString(Args, 2, ' '));
            }

            return null;
        }


        [Description("If the first argument evaluates to false this command will execute the specified command.")]
        [Category("Logic")]
        private string IfFalseCommand(string[] Args)
        {
            Args = mobjManager.ProcessArguments(Args);

            if (Args.Length < 3)
            {
                return null;
            }

            if (Args[1].Trim().ToLower() != "then")
            {
                return null;
            }

            bool blnCondition;
            Boolean.TryParse(Args[0], out blnCondition);
            if (!blnCondition)
            {
                return mobjManager.Execute(Helpers.StringArrayToString(Args, 2, ' '));
            }

            return null;
        }


        [Description("Compars two values and returns true or false.")]
        [Category("Logic")]
        private string EqualsCommand(string[] Args)
        {
            Args = mobjManager.ProcessArguments(Args);

            if (Args.Length < 2)
            {
                return Boolean.FalseString;
            }

            if (Args[0] == Args[1])
            {
                return Boolean.TrueString;
            }
            else
            {
                return Boolean.FalseString;
            }
        }

        #endregion


        public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            base.OnConnect(Manager, ExtenderManager);

            DoAddCommand("iftrue", new CommandCallback(IfTrueCommand));
            DoAddCommand("iffalse", new CommandCallback(IfFalseCommand));
            DoAddCommand("equals", new CommandCallback(EqualsCommand));
        }
    }
}
