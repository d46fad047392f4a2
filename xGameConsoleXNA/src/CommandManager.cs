using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.ComponentModel;

namespace xGameConsoleXNA
{
    /// <summary>
    ///   Manage commands with associated callback.
    /// </summary>
    public class CommandManager : IDisposable
    {
        /// <summary>
        /// A token whose first character is one of these opens or closes a nested call in
        /// ProcessArguments.
        /// </summary>
        public const char StartFunction = '[';
        public const char EndFunction = ']';

		#region Events Declaration

		#region BeforeCommandExecuted Event


		/// <summary>
		/// Handlers can set e.Cancel to stop the command before its callback runs; Execute then
		/// returns null.
		/// </summary>
		public delegate void BeforeCommandExecutedEventHandler(object Sender, ReturnValueEventArgs e);

        BeforeCommandExecutedEventHandler BeforeCommandExecutedEvent;

        public event BeforeCommandExecutedEventHandler BeforeCommandExecuted
        {
            add { BeforeCommandExecutedEvent += value; }
            remove { BeforeCommandExecutedEvent -= value; }
        }

		#endregion

		#region AfterCommandExecuted Event

        /// <summary>
        /// Setting e.Cancel here does not undo the call, but makes the execution return null
        /// instead of the callback's result.
        /// </summary>
        public delegate void AfterCommandExecutedEventHandler(object Sender, ReturnValueEventArgs e);

        AfterCommandExecutedEventHandler AfterCommandExecutedEvent;

        public event AfterCommandExecutedEventHandler AfterCommandExecuted
        {
            add { AfterCommandExecutedEvent += value; }
            remove { AfterCommandExecutedEvent -= value; }
        }

		#endregion

        /// <summary>
        /// Setting e.Cancel keeps the command registered.
        /// </summary>
        public delegate void BeforeRemoveCommandEventHandler(string CommandName, CancelEventArgs e);

        BeforeRemoveCommandEventHandler BeforeRemoveCommandEvent;

        public event BeforeRemoveCommandEventHandler BeforeRemoveCommand
        {
            add { BeforeRemoveCommandEvent += value; }
            remove { BeforeRemoveCommandEvent -= value; }
        }

        public delegate void BeforeRemoveAliasEventHandler(string AliasName, CancelEventArgs e);

        BeforeRemoveAliasEventHandler BeforeRemoveAliasEvent;

        public event BeforeRemoveAliasEventHandler BeforeRemoveAlias
        {
            add { BeforeRemoveAliasEvent += value; }
            remove { BeforeRemoveAliasEvent -= value; }
        }

        public delegate void BeforeCaseSensitivityChangeEventHandler(object Sender, CancelEventArgs e);

        BeforeCaseSensitivityChangeEventHandler BeforeIgnoreCaseChangeEvent;

        public event BeforeCaseSensitivityChangeEventHandler BeforeCaseSensitivityChange
        {
            add { BeforeIgnoreCaseChangeEvent += value; }
            remove { BeforeIgnoreCaseChangeEvent -= value; }
        }

        public delegate void AfterCaseSensitivityChangedEventHandler(object Sender, EventArgs e);

        AfterCaseSensitivityChangedEventHandler AfterIgnoreCaseChangedEvent;

        public event AfterCaseSensitivityChangedEventHandler AfterCaseSensitivityChanged
        {
            add { AfterIgnoreCaseChangedEvent += value; }
            remove { AfterIgnoreCaseChangedEvent -= value; }
        }

        #endregion
		

		/// <summary>
		///   Enables/Disables auto processing of function calls
		/// </summary>
		protected internal bool mblnAutoProcessArgs = true;
		public bool AutoProcessArguments {
			get { return mblnAutoProcessArgs; }
			set { mblnAutoProcessArgs = value; }
		}

		protected bool ignoreCase = true;

		/// <summary>
		///   Enables/Disables case sensitivity
		/// </summary>
		public bool IgnoreCase {
            get { return ignoreCase; }
            set {
				// Assigning the current value raises no events.
				if (!(value == ignoreCase)) {
					try {
						CancelEventArgs e = new CancelEventArgs(false);
                        // An exception from a handler is swallowed and the change goes ahead
                        // unless Cancel was already set.
                        if (BeforeIgnoreCaseChangeEvent != null) BeforeIgnoreCaseChangeEvent.Invoke(this, e);
						if (e.Cancel) {
							return;
						}
					}catch{
					}
					ignoreCase = value;
					try {
                        if (AfterIgnoreCaseChangedEvent != null) AfterIgnoreCaseChangedEvent.Invoke(this, new EventArgs());
					}catch{
					}
				}
			}
		}

		/// <summary>
		///   Gets the command an alias is associated with.
		/// </summary>
		/// <param name="AliasName">Name of the alias.</param>
		/// <returns>Command name.</returns>
		/// <remarks></remarks>
		public string GetCommandFromAlias(string AliasName)
		{
			if (!AliasExists(AliasName, true)) {
				return null;
			}
			return mobjAlias[DoAliasExists(AliasName, true)];
		}

		/// <summary>
		///   Checks if an alias is assigned.
		/// </summary>
		/// <param name="AliasName">Name of the alias.</param>
		/// <param name="CaseSensitive"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool AliasExists(string AliasName, bool CaseSensitive)
		{
			return !(DoAliasExists(AliasName, true) == null);
		}

		/// <summary>
		///   Checks if a command exists.
		/// </summary>
		/// <param name="CommandName">Name of the command.</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool CommandExists(string CommandName)
		{
			return CommandExists(CommandName, false);
		}

		/// <summary>
		///   Checks if a command exists and optionally processes alias' for like names.
		/// </summary>
		/// <param name="CommandName">Command/alias name to search for.</param>
		/// <param name="searchAliases">if true alias' are included in the search.</param>
		/// <returns>true if found; false if not</returns>
		/// <remarks></remarks>
		public bool CommandExists(string CommandName, bool searchAliases)
		{
			if ((DoCommandExists(CommandName, true) == null) & (DoAliasExists(CommandName, IgnoreCase) == null)) {
				return false;
			}
			return true;
		}

		/// <summary>
		///   Checks if a command exists and optionally processes alias' for like names.
		/// </summary>
		/// <param name="CommandName">Command/alias name to search for.</param>
		/// <param name="searchAliases">if true alias' are included in the search.</param>
		/// <param name="ignoreCase">if true, names are compared regardless of case</param>
		/// <returns>true if found; false if not</returns>
		/// <remarks></remarks>
		public bool CommandExists(string CommandName, bool searchAliases, bool ignoreCase)
		{
			if ((DoCommandExists(CommandName, true) == null) & (DoAliasExists(CommandName, ignoreCase) == null)) {
				return false;
			}
			return true;
		}

		/// <summary>
		///   Checks if an alias exists.
		/// </summary>
		/// <param name="AliasName"></param>
		/// <param name="ignoreCasing"></param>
		/// <returns>
		///   If <paramref name="ignoreCasing" /> is <c>true</c> the return value is the alias name
		///   corresponding to the case insensative comparison of the alias; otherwise the
		///   return value is the same as the alias name passed to the function.
		/// </returns>
		/// <remarks></remarks>
		protected internal string DoAliasExists(string AliasName, bool ignoreCasing)
		{
			// Returns the key as stored, so "go" finds a stored "GO" and gives back "GO". The
			// case-insensitive path scans every alias.
			if (ignoreCasing) {
				foreach (string strAlias in mobjAlias.Keys) {
					if (string.Compare(strAlias, AliasName, ignoreCasing) == 0) {
						return strAlias;
					}
				}
				return null;
			} else {
				if (mobjAlias.ContainsKey(AliasName)) {
					return AliasName;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		///   Checks if a command exists.
		/// </summary>
		/// <param name="CommandName"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		protected internal CommandCallback DoCommandExists(string CommandName, bool ignoreCase)
		{
			// Returns the callback itself rather than a name; null means not found.
			if (ignoreCase) {
				foreach (string strCommand in mobjCommands.Keys) {
					if (string.Compare(strCommand, CommandName, ignoreCase) == 0) {
						return mobjCommands[strCommand];
					}
				}
				return null;
			} else {
				if (mobjCommands.ContainsKey(CommandName))
					return mobjCommands[CommandName];
				else
					return null;
			}
		}

		/// <summary>
		/// Gets a list all command categories 
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public string[] GetCategoryList()
		{
			return GetCategoryList(false);
		}

		/// <summary>
		/// Gets a list all command categories 
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public string[] GetCategoryList(bool includeHidden)
		{
			// Returns null rather than an empty array when no commands are registered.
			if (mobjCommands.Count == 0) {
				return null;
			}
			StringCollection tmpColl = new StringCollection();
			foreach (string strCommand in mobjCommands.Keys) {
				CommandCallback tmpCmd = mobjCommands[strCommand];
				CategoryAttribute attr = Helpers.GetAttribute<CategoryAttribute>(tmpCmd.Method);
				if (attr != null) {
					VisibleToUsers visAttr = Helpers.GetAttribute<VisibleToUsers>(tmpCmd.Method);
					if (visAttr != null) {
						if (!visAttr.Visible & !includeHidden) {
							continue;
						}
						if (!visAttr.Visible & includeHidden) {
							if (!tmpColl.Contains(attr.Category))
								tmpColl.Add(attr.Category);
						} else {
							if (!tmpColl.Contains(attr.Category))
								tmpColl.Add(attr.Category);
						}
					} else {
						if (!tmpColl.Contains(attr.Category))
							tmpColl.Add(attr.Category);
					}
				}
			}
			string[] arrReturn = new string[tmpColl.Count];
			tmpColl.CopyTo(arrReturn, 0);
			tmpColl.Clear();
			tmpColl = null;
			return arrReturn;
		}

		/// <summary>
		///   Gets a list of all registered commands.
		/// </summary>
		/// <returns>List of all commands.</returns>
		/// <remarks></remarks>
		public string[] GetCommandList()
		{
			return GetCommandList(false);
		}

		/// <summary>
		///   Gets a list of all registered commands.
		/// </summary>
		/// <param name="includeHidden">if true includes command with VisibleToUsers attribute marked with Visible = False</param>
		/// <returns>List of all commands.</returns>
		/// <remarks></remarks>
		public string[] GetCommandList(bool includeHidden)
		{
			return GetCommandList(string.Empty, includeHidden);
		}

		/// <summary>
		/// Gets a list of commands filtered by the specified category.
		/// </summary>
		/// <param name="Command">if string.Empty returns all commands</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public string[] GetCommandList(string cat)
		{
			return GetCommandList(cat, true, false);
		}

		/// <summary>
		/// Gets a list of commands filtered by the specified category.
		/// </summary>
		/// <param name="Command">if string.Empty returns all commands</param>
		/// <param name="IncludeHidden">includes hidden Command as determined by VisibleToUSers attribute</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public string[] GetCommandList(string cat, bool includeHidden)
		{
			return GetCommandList(cat, true, includeHidden);
		}

		/// <summary>
		/// An empty category returns every command. Otherwise, commands with a matching
		/// CategoryAttribute are listed.
		/// </summary>
		public string[] GetCommandList(string category, bool ignoreCase, bool includeHidden)
		{
			if (mobjCommands.Count == 0) {
				return null;
			}

			StringCollection tmpSC = new StringCollection();
			foreach (string strKey in mobjCommands.Keys) {
				CommandCallback tmpCmd = mobjCommands[strKey];
				VisibleToUsers visAttr = Helpers.GetAttribute<VisibleToUsers>(tmpCmd.Method);
				CategoryAttribute catAttr = Helpers.GetAttribute<CategoryAttribute>(tmpCmd.Method);
				if (((visAttr != null) && !visAttr.Visible) & !includeHidden) {
					continue;
				}
				if (((visAttr != null) && !visAttr.Visible) & includeHidden) {
					// Commands with no CategoryAttribute fall through to the else branch, so they
					// appear in every filtered list.
					if (!(catAttr == null) & category != string.Empty) {
						if (string.Compare(catAttr.Category, category, ignoreCase) == 0) {
							tmpSC.Add(strKey);
						}
					} else {
						tmpSC.Add(strKey);
					}
				} else {
					if (!(catAttr == null) & category != string.Empty) {
						if (string.Compare(catAttr.Category, category, ignoreCase) == 0) {
							tmpSC.Add(strKey);
						}
					} else {
						tmpSC.Add(strKey);
					}
				}
			}
			string[] arrReturn = new string[tmpSC.Count];
			tmpSC.CopyTo(arrReturn, 0);
			tmpSC.Clear();
			tmpSC = null;
			return arrReturn;
		}

		/// <summary>
		///   Returns an array of all the registered alias'
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public string[] GetAliasList()
		{
			// Null, not an empty array, when no aliases exist.
			if (mobjAlias.Count == 0) {
				return null;
			}
			string[] arrReturn = new string[mobjAlias.Count];
			mobjAlias.Keys.CopyTo(arrReturn, 0);
			return arrReturn;
		}

		/// <summary>
		///   Gets the number of registered alias'
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public int AliasCount {
			get { return mobjAlias.Count; }
		}

		/// <summary>
		///   Gets the number of registered commands.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public int CommandCount {
			get { return mobjCommands.Count; }
		}

		/// <summary>
		///   Gets a callback reference for the specified command.
		/// </summary>
		/// <param name="CommandName">Name of the command.</param>
		/// <param name="CheckAliases">if true will look to aliases if the command isn't found; false no alias checking is performed.</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public CommandCallback GetCommand(string CommandName, bool CheckAliases)
		{
			// Command names always match case-insensitively here, whatever IgnoreCase is set to.
			CommandCallback tmpCallback = DoCommandExists(CommandName, true);
            if (tmpCallback != null)
            {
                return tmpCallback;
            }
			string strAlias;
			if (CheckAliases) {
				strAlias = DoAliasExists(CommandName, true);
				if (strAlias == null) {
					return null;
				}
                // The alias text is used directly as a command name, so an alias whose stored text
                // has arguments resolves to null here.
                tmpCallback = DoCommandExists(mobjAlias[strAlias], true);
                if (tmpCallback != null){
                    return tmpCallback;
                }
			} else {
				return null;
			}
			return null;
		}

        /// <summary>
        ///   Contains the command buffer object for easy access to the functionality is needed
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public CommandBuffer Buffer
        {
            get { return mobjCommandBuffer; }
        }
        private CommandBuffer mobjCommandBuffer = new CommandBuffer();

		/// <summary>
		///   Associates each command with a callback method.
		/// </summary>
		/// <remarks></remarks>
		private Dictionary<string, CommandCallback> mobjCommands = new Dictionary<string, CommandCallback>();

		/// <summary>
		///   Stores the aliases that are assigned and what command they are linked to.
		/// </summary>
		/// <remarks>Key is the alias; Value is the full command string</remarks>
		private Dictionary<string, string> mobjAlias = new Dictionary<string, string>();

		/// <summary>
		///   The aliases that ParseCommandText is resolving at the moment.
		/// </summary>
		private StringCollection mobjResolvingAliases = new StringCollection();

		private Console mobjConsole;

		public CommandManager()
		{
		}

		public CommandManager(Console Console)
		{
			mobjConsole = Console;
		}

		public CommandManager(bool ignoreCasing)
		{
			ignoreCase = ignoreCasing;
		}

		public CommandManager(Console Console, bool ignoreCasing)
		{
			mobjConsole = Console;
			ignoreCase = ignoreCasing;
		}

		/// <summary>
		///   Adds an alias with the specified name and command.
		/// </summary>
		/// <param name="AliasName">Name of the alias.</param>
		/// <param name="Command">The command to assign the alias to (don't include "/" at the start).</param>
		/// <remarks></remarks>
		public void AddAlias(string AliasName, string Command)
		{
			// The trimmed name is the one validated and stored.
			AliasName = AliasName.Trim();
			if (!IsValidCommandName(AliasName)) {
                throw new ArgumentException(xGameConsoleXNA.Properties.Resources.AliasNameIsNotValid.Replace(xGameConsoleXNA.Properties.Resources.RKEY, AliasName), "AliasName");
			}
			if (AliasExists(AliasName, true)) {
                throw new ArgumentException(xGameConsoleXNA.Properties.Resources.AliasNameAlreadyExists.Replace(xGameConsoleXNA.Properties.Resources.RKEY, AliasName), "AliasName");
			}
			// The target command is stored as given and not checked, so an alias can point to a
			// command that is not registered yet.
			mobjAlias.Add(AliasName, Command);

		}

		/// <summary>
		///   Checks if a command name is valid.
		/// </summary>
		/// <param name="CommandName">Command name to check.</param>
		/// <returns><c>true</c> if the string is valid.</returns>
		/// <remarks></remarks>
		public static bool IsValidCommandName(string CommandName)
		{
			string az = "abcdefghijklmnopqrstuuvwxyz";
			string AZ = az.ToUpper();
			char[] caaz = az.ToCharArray();
			char[] caAZ = AZ.ToCharArray();
			foreach (char cChar in CommandName) {
				if ((cChar.ToString().IndexOfAny(caaz) == -1 && cChar.ToString().IndexOfAny(caAZ) == -1) && cChar != '_') {
                    return false;
				}
			}
            return true;
		}

		/// <summary>
		///   Registers a command.
		/// </summary>
		/// <param name="CommandName">Name of the command.</param>
		/// <param name="callback">Callback location of command.</param>
		/// <remarks></remarks>
		public void AddCommand(string CommandName, CommandCallback callback)
		{
			// Names are trimmed before validation, so " say " is registered as "say".
			CommandName = CommandName.Trim();
			if (!IsValidCommandName(CommandName)) {
				throw new ArgumentException("Command " + CommandName + " is not a valid command name.", "CommandName");
			}
			if ((callback == null)) {
				throw new ArgumentNullException("Callback");
			}
			// This also matches aliases, so a command cannot take a name already used by an alias.
			if (CommandExists(CommandName)) {
				throw new ArgumentException("Command " + CommandName + " already exists.", "CommandName");
			}
			mobjCommands.Add(CommandName, callback);
		}

		private bool DoRemoveCommand(string CommandName)
		{
			CancelEventArgs e = new CancelEventArgs(false);
			try {
                if (BeforeRemoveCommandEvent != null) BeforeRemoveCommandEvent.Invoke(CommandName, e);
			} catch {
			}
			if (e.Cancel) {
				return false;
			}
			mobjCommands[CommandName] = null;
			mobjCommands.Remove(CommandName);
			return true;
		}

		/// <summary>
		///   Removes a command from registered commands.
		/// </summary>
		/// <param name="CommandName">Command to remove.</param>
		/// <remarks></remarks>
		public void RemoveCommand(string CommandName)
		{
			// Missing names throw only in the case-insensitive path; the case-sensitive path hands
			// any name to DoRemoveCommand, which raises the event and ignores a missing key.
			if (ignoreCase) {
				foreach (string strCommand in mobjCommands.Keys) {
					if (string.Compare(strCommand, CommandName, ignoreCase) == 0) {
						DoRemoveCommand(strCommand);
						// Returning right after the removal matters: continuing to enumerate a
						// dictionary that was just changed would throw.
						return;
					}
				}
                throw new ArgumentException(xGameConsoleXNA.Properties.Resources.SpecifiedCommandNotExist, "CommandName");
			} else {
				DoRemoveCommand(CommandName);
			}
		}


		private bool DoRemoveAlias(string AliasName)
		{
			CancelEventArgs e = new CancelEventArgs(false);
			try {
                if (BeforeRemoveAliasEvent != null) BeforeRemoveAliasEvent.Invoke(AliasName, e);
			} catch {
			}
			if (e.Cancel) {
				return false;
			}
			mobjAlias.Remove(AliasName);
			return true;
		}
		/// <summary>
		///   Removes the alias based on a name.
		/// </summary>
		/// <param name="AliasName">Name of the alias.</param>
		/// <remarks></remarks>
		public void RemoveAlias(string AliasName)
		{
			// Same rules as RemoveCommand: it throws for a missing name only when ignoring case.
			if (ignoreCase) {
				foreach (string strAlias in mobjAlias.Keys) {
					if (string.Compare(strAlias, AliasName, ignoreCase) == 0) {
						DoRemoveAlias(strAlias);
						return;
					}
				}
				throw new ArgumentException("Alias " + AliasName + " does not exist.", "AliasName");
			} else {
				DoRemoveAlias(AliasName);
			}
		}

        public delegate string ReturnValueCallback(string Command, int Index);

		/// <summary>
		///   Executes the specified commands.
		/// </summary>
		/// <param name="Commands">Command to execute (don't include "/" at the start).</param>
		/// <param name="ReturnValueCB">[Optional]Callback where return values are passed too. If Value = Null then no processing is performed.</param>
		/// <remarks></remarks>
		public string Execute(StringCollection Commands, ReturnValueCallback ReturnValueCB)
		{
			if (Commands == null) {
				return null;
			}
			// The callback receives each command's return value and its position, and its
			// exceptions are swallowed; this overload always returns null.
			for (int i = 0; i <= (Commands.Count - 1); i++) {
				string tmpReturnVal = DoExecuteString(Commands[i], true);
				try {
					if (!(ReturnValueCB == null)) {
						ReturnValueCB(tmpReturnVal, i);
					}
				} catch {
				}
			}
			return null;
		}

		/// <summary>
		/// Executes the specified commands
		/// </summary>
		/// <param name="Commands">Command to execute (don't include "/" at the start).</param>
		/// <param name="ReturnValueCB">[Optional]Callback where return values are passed too. If Value = Null then no processing is performed.</param>
		/// <remarks></remarks>
		public string Execute(string Command, ReturnValueCallback ReturnValueCB)
		{
			return Execute(new string[] { Command }, ReturnValueCB);
		}

        public string Execute(string[] Commands, ReturnValueCallback ReturnValueCB)
        {
            if (Commands == null)
            {
                return null;
            }
            for (int i = 0; i <= (Commands.Length - 1); i++)
            {
                string tmpReturnVal = DoExecuteString(Commands[i], true);
                try
                {
                    if (!(ReturnValueCB == null))
                    {
                        ReturnValueCB(tmpReturnVal, i);
                    }
                }
                catch
                {
                }
            }
            return null;
        }

		/// <summary>
		///   Executes the specified command.
		/// </summary>
		/// <param name="Command">Command to execute (don't include "/" at the start).</param>
		/// <remarks></remarks>
		public string Execute(string Command)
		{
			return DoExecuteString(Command, true);
		}

		/// <summary>
		///   Executes commands taken from the command buffer.
		/// </summary>
		/// <param name="Count">Number of buffered commands to execute; below 1 executes all of them.</param>
		/// <remarks></remarks>
		public string Execute(int Count)
		{
			// A Count below 1 means "everything buffered"; only the last executed line's result is
			// returned.
			if (Count < 1) {
				Count = mobjCommandBuffer.Lines.Count;
			}
			for (int i = 0; i <= (Count - 1); i++) {
				if (i == Count - 1) {
					return DoExecuteString(mobjCommandBuffer.Lines.Dequeue(), true);
				} else {
					DoExecuteString(mobjCommandBuffer.Lines.Dequeue(), true);
				}
			}
			return null;
		}

		/// <summary>
		///   Executes the specified command.
		/// </summary>
		/// <param name="CommandString">Command to execute (don't include "/" at the start).</param>
		/// <remarks></remarks>
		public string ExecuteString(string command)
		{
			return DoExecuteString(command, true);
		}



		private bool RaiseBeforeCommandExecuted(string Command, string[] Args, string ReturnValue, bool Cancel)
		{
			// Cancel is read even if a handler threw, so a handler that set it before throwing
			// still cancels.
			ReturnValueEventArgs e = new ReturnValueEventArgs(Command, Args, ReturnValue, Cancel);
			try {
                if (BeforeCommandExecutedEvent != null) BeforeCommandExecutedEvent.Invoke(this, e);
			} catch {
            }
            return e.Cancel;
		}

		private bool RaiseAfterCommandExecuted(string Command, string[] Args, string ReturnValue, bool Cancel)
		{
			ReturnValueEventArgs e = new ReturnValueEventArgs(Command, Args, ReturnValue, Cancel);
			try {
				if (AfterCommandExecutedEvent != null) AfterCommandExecutedEvent.Invoke(this, e);
			} catch {
			}
            return e.Cancel;
		}

		private class Command
		{
            public string Name;
            public CommandCallback Callback;
            public string[] Arguments;
		}

		/// <summary>
		/// Unknown or empty commands do nothing and return null, with no events raised.
		/// </summary>
		private string DoExecuteString(string CommandString, bool RaiseExecutedEvent)
		{
			string strReturn = null;
			Command command = ParseCommandText(CommandString);
			if (command != null && command.Callback != null) {
				if (RaiseExecutedEvent) {
					if (RaiseBeforeCommandExecuted(command.Name, command.Arguments, null, false)) {
						return null;
					}
				}
				// A callback exception is swallowed; the result stays null and the After event
				// still fires.
				try {
					if (mblnAutoProcessArgs) {
						// Nested calls are expanded only after the Before event, so Before
						// handlers see the raw tokens and After handlers see the expanded ones.
						command.Arguments = ProcessArguments(command.Arguments);
					}
					strReturn = command.Callback(command.Arguments);
				} catch {
				}
				if (RaiseExecutedEvent) {
					if (RaiseAfterCommandExecuted(command.Name, command.Arguments, strReturn, false)) {
						return null;
					}
				}
			}
			return strReturn;
		}

		/// <summary>
		/// Processes all bracketed content in the argument collection ("[" will start the parsing; "]" will end the parsing) then returns all values back in a new collection. If all Arguments are bracketed the result can be an empty collection.
		/// </summary>
		/// <param name="Args">Collection of parameters from the first command line.</param>
		/// <returns>Collection of processed arguments. Function will not return null.</returns>
		/// <remarks></remarks>
		public string[] ProcessArguments(StringCollection Args)
		{
			// Example: ["[", "add", "1", "2", "]", "x"] runs "add 1 2" and gives [result, "x"].
			// Each "[" recurses; the matching "]" runs the collected tokens as one command.
			StringCollection tmpColl = new StringCollection();
			if (Args == null) {
				return null;
			}
			while (Args.Count > 0) {
				// Only the first character is tested, so a token such as "[abc" opens a call and
				// is dropped whole.
				switch (Args[0][0]) {
				case StartFunction:
					Args.RemoveAt(0);
					try {
						tmpColl.AddRange(ProcessArguments(Args));
					} catch (ArgumentNullException) {
					}
					break;
				case EndFunction:
					Args.RemoveAt(0);
					// The nested command runs with events raised and its own arguments expanded,
					// so calls can nest to any depth.
					return new string[] { DoExecuteString(Helpers.StringCollectionToString(tmpColl, " "), true) };
				default:
					tmpColl.Add(Args[0]);
					Args.RemoveAt(0);
					break;
				}
			}
			// Reaching the end without "]" returns the collected tokens as plain arguments,
			// unexecuted.
			return Helpers.StringCollectionToArray(tmpColl);
		}

		/// <summary>
		/// Processes all bracketed content in the argument collection ("[" will start the parsing; "]" will end the parsing) then returns all values back in a new collection. If all Arguments are bracketed the result can be an empty collection.
		/// </summary>
		/// <param name="Args">Collection of parameters from the first command line.</param>
		/// <returns>Collection of processed arguments. Function will not return null.</returns>
		/// <remarks></remarks>
		public string[] ProcessArguments(string[] Args)
        {
			if (Args == null) {
				return null;
			}
			StringCollection tmpSC = new StringCollection();
			tmpSC.AddRange(Args);
			string[] arrReturn = ProcessArguments(tmpSC);
			tmpSC = null;
			return arrReturn;
		}

		/// <summary>
		/// Example: "say hello world" gives Name "say" and Arguments ["hello", "world"]; "help"
		/// alone gives null Arguments. Empty or blank text returns null.
		/// </summary>
		private Command ParseCommandText(string commandText)
		{
			Command tmpCommand = new Command();
			commandText = commandText.Trim();
			string strCommandRoot = "";
			if ((commandText == "")) {
				tmpCommand.Callback = null;
                return null;
			} else {
				string[] strArgs;
				int i = commandText.IndexOf(" ");
				// After Trim, a space cannot be at index 0, so i > 0 just means "has arguments".
				if (i > 0) {
					strCommandRoot = commandText.Substring(0, i);
					// Splitting on spaces means brackets must stand as separate tokens; a run of
					// spaces counts as one, so no token is empty.
					strArgs = commandText.Remove(0, i + 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				} else {
					strCommandRoot = commandText;
					strArgs = null;
				}
				tmpCommand.Name = strCommandRoot;
				tmpCommand.Arguments = strArgs;
				tmpCommand.Callback = DoCommandExists(strCommandRoot, true);
				if (tmpCommand.Callback == null) {
					string strAlias = DoAliasExists(strCommandRoot, true);
					// An alias already being resolved is not followed again, so aliases that lead
					// back to themselves resolve to no command instead of recursing forever.
					if (!(strAlias == null) && !mobjResolvingAliases.Contains(strAlias)) {
						// The alias's stored text is parsed as a whole command line, so any
						// arguments typed after the alias name are dropped.
						mobjResolvingAliases.Add(strAlias);
						tmpCommand = ParseCommandText(mobjAlias[strAlias]);
						mobjResolvingAliases.Remove(strAlias);
                    }
                }
                return tmpCommand;
			}
		}

		// Dispose Pattern

		private bool disposedValue = false;

		/// <summary>
		/// After disposal the collections are null, so any further call fails.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if ((!disposedValue)) {
				if (disposing) {
					mobjCommandBuffer.Dispose();
					mobjCommandBuffer = null;
					mobjCommands.Clear();
					mobjCommands = null;
					mobjAlias.Clear();
					mobjAlias = null;
					mobjConsole = null;
				}
			}
			this.disposedValue = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
