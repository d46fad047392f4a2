/*
 * Provides three console commands that show, list and change the process's current working
 * directory, and writes their output through Print. OnConnect registers them with DoAddCommand.
 * Each one returns null straight away until mblnIsConnected is true. They all share the
 * process-wide current directory, so a successful setdir changes what later getdir and getfiles
 * report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace xGameConsoleXNA.GenericCommands
{
	public class FileCommands : BaseCommands
	{
		public FileCommands() { }
		public FileCommands(Console Console) : base(Console) { }

		public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
		{
			base.OnConnect(Manager, ExtenderManager);

			DoAddCommand("getfiles", new CommandCallback(ListFiles));
			DoAddCommand("getdir", new CommandCallback(GetCurrentDirectory));
			DoAddCommand("setdir", new CommandCallback(SetCurrentDirectory));
		}

		[Description("Displays the current directory. Use /n or -n to prevent writing to the console.")]
		[Category("File")]
		public string GetCurrentDirectory(string[] args)
		{
			if(!mblnIsConnected) return null;

			// The quiet flag is read from the processed arguments, and only from their first
			// element.
			args = mobjManager.ProcessArguments(args);

			if (args != null)
			{
				// Trimming and lower-casing let " /N" match as well as "-n".
				if (args[0].Trim().ToLower() != "/n" && args[0].Trim().ToLower() != "-n")
					Print(Directory.GetCurrentDirectory());
			}
			else
				Print(Directory.GetCurrentDirectory());

			// The path is returned whether or not it was printed, so getdir -n gives the path
			// without any output.
			return Directory.GetCurrentDirectory();
		}

		[Category("File")]
		[Description("Displays a list of files in the current directory.")]
		public string ListFiles(string[] args)
		{
			if(!mblnIsConnected) return null;

			// With no argument every file matches. Otherwise only the first argument is used,
			// after it is lower-cased and trimmed.
			string Pattern = "*.*";

			if(args != null)
				if (args.Length != 0)
					Pattern = args[0].ToLower().Trim();

			string[] strFiles = null;

			try
			{
				// This overload searches only the current directory, not its subdirectories. It
				// returns full paths, which the loop below cuts down to file names.
				strFiles = Directory.GetFiles(Directory.GetCurrentDirectory(), Pattern);
			}
			catch (ArgumentException)
			{
				// This handler must stay above the general one, because C# rejects a catch for a
				// derived type placed after a catch for its base.
				Print("Bad search pattern.");
				return null;
			}
			catch (Exception)
			{
				Print("Error occoured during file search. Check search pattern.");
				return null;
			}

			PrintBlankLine();
			Print("List of files found");
			Print("----------------------");

			foreach (string strFile in strFiles)
				Print(Path.GetFileName(strFile));

			return null;
		}

		[Description("Sets the current directory.")]
		[Category("File")]
		public string SetCurrentDirectory(string[] args)
		{
			if(!mblnIsConnected) return null;

			try
			{
				// Each failure is printed rather than rethrown. The line after the handlers always
				// shows the resulting process-wide directory, changed or not.
				// No arguments pass a null path, which the ArgumentNullException handler reports.
				Directory.SetCurrentDirectory(args == null || args.Length == 0 ? null : args[0]);
			}
			catch (ArgumentNullException)
			{
				// ArgumentNullException derives from ArgumentException, so this handler has to
				// come first or its message is never reached.
				Print("No path was specified. ");
			}
			catch (ArgumentException)
			{
				Print("path is a zero-length string, contains only white space, or contains one or more invalid characters " + new string(Path.GetInvalidPathChars()));
			}
			catch (PathTooLongException)
			{
				Print("The length of path or the absolute path information for path exceeds the system-defined maximum length. ");
			}
			catch (FileNotFoundException)
			{
				Print("The specified path was not found.");
			}
			catch (DirectoryNotFoundException)
			{
				Print("The specified path was not found.");
			}

			Print("Current directory is " + Directory.GetCurrentDirectory());

			return null;
		}
	}
}
