using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using xGameConsoleXNA.GenericCommands;

namespace xGameConsoleXNA.Example
{
    /// <summary>
    /// Runs the console with the library's command sets over standard input and output: each
    /// input line is typed into the console key by key and entered, and every line the console
    /// prints is written out.
    /// </summary>
    public static class Program
    {
        private const string Plain = "`1234567890-=[]\\;',./";
        private const string Shifted = "~!@#$%^&*()_+{}|:\"<>?";
        private static readonly Keys[] SymbolKeys = new Keys[] {
            Keys.OemTilde, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0,
            Keys.OemMinus, Keys.OemPlus, Keys.OemOpenBrackets, Keys.OemCloseBrackets, Keys.OemPipe,
            Keys.OemSemicolon, Keys.OemQuotes, Keys.OemComma, Keys.OemPeriod, Keys.OemQuestion };

        /// <summary>
        /// The keys a US keyboard holds to type the character; none for one it cannot type.
        /// </summary>
        private static Keys[] KeysFor(char c)
        {
            if (c >= 'a' && c <= 'z') return new Keys[] { Keys.A + (c - 'a') };
            if (c >= 'A' && c <= 'Z') return new Keys[] { Keys.LeftShift, Keys.A + (c - 'A') };
            if (c == ' ') return new Keys[] { Keys.Space };
            if (Plain.IndexOf(c) >= 0) return new Keys[] { SymbolKeys[Plain.IndexOf(c)] };
            if (Shifted.IndexOf(c) >= 0) return new Keys[] { Keys.LeftShift, SymbolKeys[Shifted.IndexOf(c)] };
            return new Keys[0];
        }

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

            // Every key is released after each press, so a repeated character is a new press.
            string line;
            while ((line = System.Console.ReadLine()) != null)
            {
                foreach (char c in line)
                {
                    console.ProcessKeys(new KeyboardState(KeysFor(c)));
                    console.ProcessKeys(new KeyboardState());
                }
                console.ProcessKeys(new KeyboardState(Keys.Enter));
                console.ProcessKeys(new KeyboardState());
            }
        }
    }
}
