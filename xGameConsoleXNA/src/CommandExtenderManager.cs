/*
 * Keeps a list of command extenders tied to one CommandManager, and connects or disconnects them
 * as they are added, removed or disposed. LoadExtenderObjects is static and only creates instances
 * by reflection from an assembly file. Add or AddRange then put those instances in the list and,
 * if asked, call OnConnect with the command manager and this object. Exceptions thrown by the user
 * callbacks are swallowed, so loading carries on past types that fail to construct or handlers
 * that fail.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace xGameConsoleXNA
{
	public class CommandExtenderManager : IDisposable
	{
		private List<ICommandExtender> mobjExtentions;
		private CommandManager mobjCommandManager;

		public static List<ICommandExtender> LoadExtenderObjects(string AssemblyFile, LoadExtenderException ExceptionCallback, ICommandExtenderLoaded ExtenderLoadedCallback)
		{
			List<ICommandExtender> extenders = new List<ICommandExtender>();
			try {
				var asm = System.Reflection.Assembly.LoadFrom(AssemblyFile);
				foreach (Type type in asm.GetTypes()) {
					if ((type.IsClass) && (type.IsPublic)) {
						if (type.GetInterface(typeof(ICommandExtender).FullName) != null) {
							// Only types with a public parameterless constructor are created;
							// other types are skipped without calling either callback.
							System.Reflection.ConstructorInfo constructor = type.GetConstructor(new Type[] { });
							if (constructor != null) {
								ICommandExtender extender = null;
								try {
									extender = (ICommandExtender)Activator.CreateInstance(type);
								} catch (Exception ex) {
                                    try
                                    {
                                        ExceptionCallback(ex);
                                    }
                                    catch 
                                    {
                                        //Fail silently
                                    }
								}
								if (extender != null) {
									extenders.Add(extender);
								}
								try
								{
								    // This callback also runs when construction threw, and it then
								    // receives null.
								    ExtenderLoadedCallback(extender);
								}
                                catch
                                {
                                    //Fail silently
                                }
							}
						}
					}
				}
			} catch (Exception ex) {
                // Errors from LoadFrom or GetTypes land here, and the extenders collected before
                // the failure are still returned.
                try
                {
                    ExceptionCallback(ex);
                }
                catch
                {
                    //Fail silently
                }
			}
			return extenders;
		}

		public void AddRange(ICommandExtender[] Ext, bool CallConnect)
		{
			foreach (ICommandExtender extender in Ext) {
				if (extender != null) {
					Add(extender, CallConnect);
				}
			}
		}

		public void DisconnectAll()
		{
			// OnDisconnect is called on every entry, whatever its IsConnected value, and the
			// entries stay in the list.
			foreach (ICommandExtender extender in mobjExtentions) {
				extender.OnDisconnect();
			}
		}

		public int Add(ICommandExtender Ext, bool CallConnect)
		{
			// Return codes are -1 for a null extender, -2 when OnConnect threw, and otherwise the
			// list position.
			if (Ext == null) {
				return -1;
			}
			this.mobjExtentions.Add(Ext);
			// IndexOf returns the first match, so an extender that is already in the list reports
			// its earlier position.
			int index = this.mobjExtentions.IndexOf(Ext);
			// OnConnect runs only when requested and the extender says it is not connected; if it
			// throws, the entry is removed again.
			if ((!Ext.IsConnected) & CallConnect) {
				try {
					Ext.OnConnect(mobjCommandManager, this);
				} catch {
                    mobjExtentions.RemoveAt(index);
					return -2;
				}
			}
			return index;
		}

		public int Count {
			get { return mobjExtentions.Count; }
		}


		public ICommandExtender GetExtender(int Index)
		{
			// Valid indexes run from 0 to Count - 1, so an empty list rejects every index.
			if (!(Index >= 0 & Index <= mobjExtentions.Count - 1)) {
				throw new ArgumentOutOfRangeException("Index");
			}
			return mobjExtentions[Index];
		}

		public void Remove(int Index, bool CallDisconnect)
		{
			if (!(Index >= 0 & Index <= mobjExtentions.Count - 1)) {
				throw new ArgumentOutOfRangeException("Index");
			}
			if (CallDisconnect & mobjExtentions[Index].IsConnected) {
				mobjExtentions[Index].OnDisconnect();
			}
			mobjExtentions.RemoveAt(Index);
		}

		public void Remove(ICommandExtender Extention, bool CallDisconnect)
		{
			int index = mobjExtentions.IndexOf(Extention);
			// An extender that is not in the list gives index -1, which lands in this range check
			// and throws.
			if (!(index >= 0 & index <= mobjExtentions.Count - 1)) {
				throw new ArgumentOutOfRangeException("Index");
			}
			if (CallDisconnect & mobjExtentions[index].IsConnected) {
				mobjExtentions[index].OnDisconnect();
			}
			mobjExtentions.RemoveAt(index);
		}

		bool mblnDisconnectOnDispose = true;

        public CommandExtenderManager(CommandManager CommandReference)
        {
            this.mobjCommandManager = CommandReference;
            this.mobjExtentions = new List<ICommandExtender>();
        }

		// Dispose Pattern

		private bool disposed = false;

        private void Dispose(bool disposing)
        {
            // An explicit Dispose may disconnect everything and then drops the references; the
            // finalizer path only sets the disposed flag.
            if ((!this.disposed)) {
                if (disposing) {
                    if (mblnDisconnectOnDispose) {
                        DisconnectAll();
                    }
                    mobjExtentions.Clear();
                    mobjExtentions = null;
                    mobjCommandManager = null;
                }
            }
            this.disposed = true;
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CommandExtenderManager()
        {
            Dispose(false);
        }

		public CommandManager CommandManager {
            get { return mobjCommandManager; }
            set { mobjCommandManager = value; }
		}
		/// <summary>
		/// Defaults to true, so Dispose calls DisconnectAll unless this is turned off first.
		/// </summary>
		public bool CallDisconnectOnDispose {
			get { return mblnDisconnectOnDispose; }
			set { mblnDisconnectOnDispose = value; }
		}
	}
	
}
