namespace xGameConsoleXNA.GenericCommands
{
    #region using

    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;

    using xGameConsoleXNA.GenericCommands;
    using Console = xGameConsoleXNA.Console;

    #endregion
    
    /// <summary>
    /// Provides basic functions for all commands.
    /// </summary>
    public abstract class BaseCommands : ICommandExtender, IDisposable
    {
        #region Fields

        /// <summary>
        /// Manager reference for this Command Extender.
        /// </summary>
        protected internal CommandManager mobjManager;

        /// <summary>
        /// ExtenderManager for this Command Extender.
        /// </summary>
        protected internal CommandExtenderManager mobjExtenderManager;

        /// <summary>
        /// Provides internal list keeping.
        /// </summary>
        protected internal StringCollection mobjCommandList;

        /// <summary>
        /// Console reference.
        /// </summary>
        protected internal Console mobjConsoleReference;
        
        protected internal bool mblnIsConnected = false;
        protected internal bool mblnRemovingCommands = false;

        
        #endregion Fields

        #region Properties
        public CommandExtenderManager CommandExtenderManager
        {
            get
            {
                return mobjExtenderManager;
            }
        }

        public CommandManager CommandManager
        {
            get
            {
                return mobjManager;
            }
        }

        public Console ConsoleReference
        {
            get
            {
                return mobjConsoleReference;
            }
            set
            {
                mobjConsoleReference = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// We don't need to know when we output information to the console.  It is just distracting.
        /// </summary>
        /// <param name="Sender">Object sending this event.</param>
        /// <param name="e">Command info.</param>
        protected virtual void CommandEvents_CommandExecuted(Object Sender, ReturnValueEventArgs e)
        {
        }

        #region Protected Methods
        /// <summary>
        /// Adds commands so that it is easier for us to remove them.
        /// </summary>
        protected internal void DoAddCommand(string Name, CommandCallback CB)
        {
            // Calls made after disposal, or before a manager is attached, are ignored without
            // error.
            if (disposed)
            {
                return;
            }
            if (mobjManager == null)
            {
                return;
            }
            if (mobjExtenderManager.CommandManager == null)
            {
                return;
            }
            mobjManager.AddCommand(Name, CB);
            // Recorded only after the manager accepted the command, so every listed name is one
            // that DoRemoveCommands removes and CommandIsBeingRemoved protects.
            mobjCommandList.Add(Name);
        }

        internal void CommandIsBeingRemoved(string CommandName, CancelEventArgs e)
        {
            if(disposed || mobjCommandList.IndexOf(CommandName) == -1)
            {
                return;
            }
            // Cancels only removal of a command this extender added, and only outside its own
            // removal pass. Other extenders' commands return above, leaving e.Cancel to their
            // owner's handler.
            e.Cancel = (((mobjCommandList.IndexOf(CommandName) != -1) & (mblnRemovingCommands == false)));
            if (e.Cancel == true)
            {
                // The cancel set above stays in force; these checks only decide whether the
                // attempt is reported on the console.
                if (mblnIsConnected == false)
                {
                    return;
                }
                if (mobjExtenderManager.CommandManager == null)
                {
                    return;
                }
                Print("Some process tried to remove command " + CommandName);
            }
        }

        /// <summary>
        /// Removes our commands that we added to CommandManager.
        /// </summary>
        internal void DoRemoveCommands()
        {
            if(disposed)
            {
                return;
            }

            if (mobjManager == null)
            {
                return;
            }
            if (mobjExtenderManager.CommandManager == null)
            {
                return;
            }
            // Raised while our own commands are removed, so that CommandIsBeingRemoved lets these
            // removals through instead of cancelling them.
            mblnRemovingCommands = true;
            foreach (string strCommand in mobjCommandList)
            {
                mobjManager.RemoveCommand(strCommand);
            }
            // Cleared after the loop, because changing a StringCollection while enumerating it
            // throws.
            mobjCommandList.Clear();
            // Reset so that later outside attempts to remove our commands are blocked again.
            mblnRemovingCommands = false;
        }

        #endregion Protected Methods

        #region Printing
        /// <summary>
        /// Easily add a blank line
        /// </summary>
        public void PrintBlankLine()
        {
            mobjConsoleReference.PrintBlankLine();
        }

        /// <summary>
        /// Prints to the console via text.
        /// </summary>
        /// <param name="Text">Text to print.</param>
        public void Print(String Text)
        {
            mobjConsoleReference.Print(Text);
        }

        /// <summary>
        /// Prints to the console via a string array.
        /// </summary>
        /// <param name="Text">String array of items to print.</param>
        public void Print(String[] Text)
        {
            mobjConsoleReference.Print(Text);
        }

        /// <summary>
        /// Prints to the console via a StringList.
        /// </summary>
        /// <param name="Text">Data to print.</param>
        public void Print(StringCollection Text)
        {
            mobjConsoleReference.Print(Text);
        }

        #endregion Printing

        #region Interface Implimentation
        public virtual bool IsConnected
        {
            get
            {
                return mblnIsConnected;
            }
        }

        public virtual void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            if (disposed)
            {
                return;
            }
            mobjManager = Manager;
            mobjExtenderManager = ExtenderManager;
            if (mobjManager == null)
            {
                return;
            }
            if (mobjExtenderManager.CommandManager == null)
            {
                return;
            }
            // Created only once both managers are present; the BeforeRemoveCommand handler relies
            // on it being set.
            mobjCommandList = new StringCollection();
            mobjManager.BeforeRemoveCommand += new CommandManager.BeforeRemoveCommandEventHandler(CommandIsBeingRemoved);
            // Subscribed only once connected, so OnDisconnect always unsubscribes it.
            mobjManager.AfterCommandExecuted += new CommandManager.AfterCommandExecutedEventHandler(CommandEvents_CommandExecuted);
            mblnIsConnected = true;
        }

        public virtual void OnDisconnect()
        {
            if (disposed)
            {
                return;
            }
            if (mblnIsConnected == false)
            {
                return;
            }
            // Cleared first so a repeated OnDisconnect returns at the check above instead of
            // unsubscribing twice.
            mblnIsConnected = false;
            DoRemoveCommands();
            mobjCommandList.Clear();
            mobjCommandList = null;
            // Unsubscribing needs mobjManager, so this runs before the reference is dropped.
            mobjManager.BeforeRemoveCommand -= new CommandManager.BeforeRemoveCommandEventHandler(CommandIsBeingRemoved);
            mobjManager.AfterCommandExecuted -= new CommandManager.AfterCommandExecutedEventHandler(CommandEvents_CommandExecuted);
            mobjManager = null;
        }

        #endregion Interface Implimentation

        #region IDisposable Members

        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Runs before disposed is set, since DoRemoveCommands returns at once when
                    // disposed is true.
                    DoRemoveCommands();
                    if (mobjCommandList != null)
                    {
                        mobjCommandList.Clear();
                    }
                    mobjCommandList = null;
                    if (mobjManager != null)
                    {
                        mobjManager.BeforeRemoveCommand -= new CommandManager.BeforeRemoveCommandEventHandler(CommandIsBeingRemoved);
                        mobjManager.AfterCommandExecuted -= new CommandManager.AfterCommandExecutedEventHandler(CommandEvents_CommandExecuted);
                    }
                    mobjManager = null;
                }
            }
            // Set on both the Dispose and finalizer paths; from then on the public methods and
            // handlers return early.
            this.disposed = true;
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion

        ~BaseCommands()
        {
            // Passes false so that no managed objects are touched during finalization.
            Dispose(false);
        }

        #endregion

        #region Constructors

        public BaseCommands()
        {

        }

        /// <summary>
        /// Sets the console used by the Print methods; the parameterless constructor leaves it null
        /// until ConsoleReference is assigned.
        /// </summary>
        public BaseCommands(Console Console)
            : this()
        {
            mobjConsoleReference = Console;
        }

        #endregion Constructors
    }
}
