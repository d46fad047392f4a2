/*
 * Keeps a table of named string variables for each instance and offers console commands to create,
 * set, read, append to, add to, delete and list them. OnConnect registers seven names with
 * DoAddCommand. Each handler returns null while mblnIsConnected is false or mobjManager is null.
 * Every handler except listvars also passes its arguments through ProcessArguments before reading
 * them. Values are always stored as strings; only addvar converts them, and only to do arithmetic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace xGameConsoleXNA.GenericCommands
{
	public class VaribleCommands : BaseCommands
	{
		/// <summary>
		/// Keys use the default string comparer, so names are case-sensitive and "Score" and
		/// "score" are separate variables.
		/// </summary>
		private Dictionary<string, string> mobjVaribles = new Dictionary<string,string>();

		public VaribleCommands() { }
		public VaribleCommands(Console Console) : base(Console) { }

		public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
		{
			base.OnConnect(Manager, ExtenderManager);

			DoAddCommand("createvar", new CommandCallback(CreateVar));
			DoAddCommand("setvar", new CommandCallback(SetVar));
			DoAddCommand("getvar", new CommandCallback(GetVar));
			DoAddCommand("deletevar", new CommandCallback(DeleteVar));
			DoAddCommand("listvars", new CommandCallback(ListVaribles));
			DoAddCommand("appendvar", new CommandCallback(VarAppend));
            DoAddCommand("addvar", new CommandCallback(AddVar));
		}

        [Category("Varibles")]
        [Description("Adds two numeric varibles together. If /n or -n is specified as the last argument no text will be printed out to the console.")]
        public string AddVar(string[] args)
        {
            float x, y;

            if (!mblnIsConnected) return null;
            if (mobjManager == null) return null;

            args = mobjManager.ProcessArguments(args);

            // A name and a value are required. A third argument is accepted and only matters when
            // it is the quiet flag.
            if (args.Length < 2 || args.Length > 3)
                return null;

            if (!mobjVaribles.ContainsKey(args[0]))
            {
                // The flag is always read from the last argument, so with exactly two arguments
                // the value itself is the one tested.
                if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                    Print("A varible with the name " + args[0] + " does not exist!");

                return null;
            }

            // IsNumeric looks only at the first one or two characters. A value such as "3x" passes
            // here and reaches Convert.ToSingle, which throws FormatException for it.
            if (!Helpers.IsNumeric(mobjVaribles[args[0]]))
            {

                if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                    Print("The varible does not appear to be numeric.");

                return null;
            }

            if (!Helpers.IsNumeric(args[1]))
            {

                if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                    Print("A non numeric value was specified. The value was " + args[1]);

                return null;
            }

            // Example: with a stored value of "2.5" and an argument of "4", x is 2.5 and y is 4,
            // so "6.5" replaces the stored value and is returned.
            x = Convert.ToSingle(mobjVaribles[args[0]]);
            y = Convert.ToSingle(args[1]);

            mobjVaribles[args[0]] = (x + y).ToString();
            return mobjVaribles[args[0]];
        }

		[Category("Varibles")]
		[Description("Appends data to the value of a varible. If /n or -n is specified as the last argument no text will be printed out to the console.")]
		public string VarAppend(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			args = mobjManager.ProcessArguments(args);

			if (args.Length < 2 || args.Length > 3)
				return null;

			if (!mobjVaribles.ContainsKey(args[0]))
			{
                            if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                                Print("A varible with the name " + args[0] + " does not exist!");

				return null;
			}

			// The value is joined with no separator, so "ab" followed by "cd" gives "abcd".
			mobjVaribles[args[0]] = mobjVaribles[args[0]] + args[1];
			return null;
		}

		[Category("Varibles")]
		[Description("Creates a varible. If /n or -n is specified as the last argument no text will be printed out to the console.")]
		public string CreateVar(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			args = mobjManager.ProcessArguments(args);

			if (args.Length < 2 || args.Length > 3)
				return null;

			// An existing variable is never overwritten here; changing it takes setvar.
			if (mobjVaribles.ContainsKey(args[0]))
			{
                            if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                                Print("A varible with the name " + args[0] + " already exists!");

                            return null;
			}

			mobjVaribles.Add(args[0], args[1]);
			return null;
		}

		[Category("Varibles")]
		[Description("Sets the value of a varible. If /n or -n is specified as the last argument no text will be printed out to the console.")]
		public string SetVar(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			args = mobjManager.ProcessArguments(args);

			if (args.Length < 2 || args.Length > 3)
				return null;

			// setvar only changes an existing variable and never creates one.
			if (!mobjVaribles.ContainsKey(args[0]))
			{
                            if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                                Print("A varible with the name " + args[0] + " does not exist!");

				return null;
			}

			mobjVaribles[args[0]] = args[1];
			return null;
		}

		[Category("Varibles")]
		[Description("Gets the value of a varible. If /n or -n is specified as the last argument no text will be printed out to the console.")]
		public string GetVar(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			args = mobjManager.ProcessArguments(args);

			// Takes the name plus an optional quiet flag. The value is returned, not printed; the
			// only output is the missing-name message.
			if (args.Length < 1 || args.Length > 2)
				return null;

			if (!mobjVaribles.ContainsKey(args[0]))
			{
                            if (args[args.Length - 1].Trim().ToLower() != "/n" && args[args.Length - 1].Trim().ToLower() != "-n")
                                Print("A varible with the name " + args[0] + " does not exist!");

                            return null;
			}

			return mobjVaribles[args[0]];
		}

		[Category("Varibles")]
		[Description("Deletes a varible.")]
		public string DeleteVar(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			args = mobjManager.ProcessArguments(args);

			// Exactly one argument is accepted, so there is no quiet flag here and the
			// missing-name message is always printed.
			if (args.Length != 1)
				return null;

			if (!mobjVaribles.ContainsKey(args[0]))
			{
				Print("A varible with the name " + args[0] + " does not exist!");
				return null;
			}

			mobjVaribles.Remove(args[0]);

			return null;
		}

		/// <summary>
		/// This method is private, yet it can still be called as a command because OnConnect hands
		/// it over as a delegate.
		/// </summary>
		[Category("Varibles")]
		[Description("Displays a list of all the created varibles.")]
		private string ListVaribles(string[] args)
		{
			if(!mblnIsConnected) return null;
			if(mobjManager == null) return null;

			// Rows appear in the dictionary's enumeration order, not sorted by name.
			string[] itmKeys = new string[mobjVaribles.Keys.Count];
			mobjVaribles.Keys.CopyTo(itmKeys, 0);

			PrintBlankLine();
			Print("Varible             Value");
			Print("------------------------------------------------");

			foreach(string itm in itmKeys)
			{
				// Padding to 20 lines the values up under "Value" in the header. A name of 20 or
				// more characters runs straight into its value.
				Print(itm.PadRight(20, ' ') + mobjVaribles[itm]);
			}

			PrintBlankLine();
			Print(mobjVaribles.Count.ToString() + " varible(s).");

			return null;
		}
	}
}
