using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using xGameConsoleXNA.GenericCommands;

namespace xGameConsoleXNA.Example
{
    /// <summary>
    /// Runs the console with the library's command sets over standard input and output: each
    /// input line is put in the console's entry line and Enter is pressed, and every line the
    /// console prints is written out.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console console = new Console();
            CommandExtenderManager extenders = new CommandExtenderManager(console.CommandManager);
            console.PrintEvent += delegate(object sender, PrintEventArgs e) { System.Console.WriteLine(e.Text); };

            List<ICommandExtender> sets = CommandExtenderManager.LoadExtenderObjects(typeof(Console).Assembly.Location, null, null);
            foreach (ICommandExtender set in sets)
            {
                ((BaseCommands)set).ConsoleReference = console;
                extenders.Add(set, true);
            }

            // Enter is released after each press, so the next line's Enter is a new press.
            string line;
            while ((line = System.Console.ReadLine()) != null)
            {
                console.Entryline = line;
                console.ProcessKeys(new KeyboardState(Keys.Enter));
                console.ProcessKeys(new KeyboardState());
            }
        }
    }
}
