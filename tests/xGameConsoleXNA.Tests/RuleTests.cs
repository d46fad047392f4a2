/*
 * Pins down the rules of the command manager, the extender manager, the console and the font,
 * mostly through a Host and in places through a bare Console or CommandManager. The manager tests
 * cover nested calls run innermost first and spliced back into the outer line, alias and command
 * naming, case handling, before and after events that cancel, command sets guarding their own
 * commands, and queued buffer lines. The console tests drive ProcessKeys with keyboard states and
 * Update with game times. The font tests load XNAFont from XML held in a memory stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using xGameConsoleXNA.GenericCommands;
using Xunit;

namespace xGameConsoleXNA.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Manager_RunsNestedCallsInnermostFirst()
        {
            Host h = new Host();
            // [ echo b ] gives b, then [ echo b c ] gives "b c", and the outer echo joins a and "b
            // c" into "a b c".
            Assert.Equal("a b c", h.Run("echo [ echo a ] [ echo [ echo b ] c ]"));
            // An unclosed bracket is dropped and the remaining words are passed on, giving "x y".
            Assert.Equal("x y", h.Run("echo [ x y"));
            // A double space yields no empty argument: "a  b" echoes as "a b".
            Assert.Equal("a b", h.Run("echo a  b"));
            Assert.Null(h.Run("nosuchcommand 1"));
        }

        [Fact]
        public void Manager_AliasesNamesAndCase()
        {
            CommandManager m = new Host().Manager;
            // The alias name is trimmed and matched without case. Arguments after an alias are
            // dropped, so "go_now ignored args" still returns "went".
            m.AddAlias(" Go_Now ", "echo went");
            Assert.Equal("went", m.Execute("go_now ignored args"));
            Assert.Equal("echo went", m.GetCommandFromAlias("GO_NOW"));
            ArgumentException ex = Assert.Throws<ArgumentException>(() => m.AddAlias("GO_NOW", "echo"));
            Assert.StartsWith("The alias name GO_NOW conflicts with an existing alias", ex.Message);
            // Digits, hyphens and spaces are refused in both alias and command names, while the
            // underscore in Go_Now is accepted.
            foreach (string bad in new[] { "go1", "go-now", "g o" })
            {
                ex = Assert.Throws<ArgumentException>(() => m.AddAlias(bad, "echo"));
                Assert.StartsWith("The alias name " + bad + " is not valid", ex.Message);
                Assert.Throws<ArgumentException>(() => m.AddCommand(bad, delegate { return null; }));
            }
            // A command name equal to an existing one apart from case is refused.
            Assert.Throws<ArgumentException>(() => m.AddCommand("ECHO", delegate { return null; }));
            // An alias may name another alias: hop leads to go_now, which leads to echo went.
            m.AddAlias("hop", "go_now");
            Assert.Equal("went", m.Execute("hop"));
            m.AddAlias("ping", "pong");
            m.AddAlias("pong", "ping");
            // ping and pong name each other, and Execute returns null for this cycle.
            Assert.Null(m.Execute("ping"));

            Assert.Equal("hi", m.Execute("EcHo hi"));
            // A handler that sets Cancel blocks the change, so IgnoreCase stays true.
            m.BeforeCaseSensitivityChange += delegate (object s, System.ComponentModel.CancelEventArgs e) { e.Cancel = true; };
            m.IgnoreCase = false;
            Assert.True(m.IgnoreCase);
            // Removing an alias that does not exist throws.
            Assert.Throws<ArgumentException>(() => m.RemoveAlias("nothing"));
        }

        [Fact]
        public void Manager_BeforeAndAfterEventsCancel()
        {
            Host h = new Host();
            List<string> seen = new List<string>();
            // The before handler records the raw argument text and cancels the call.
            CommandManager.BeforeCommandExecutedEventHandler before = delegate (object s, ReturnValueEventArgs e) { seen.Add(string.Join(" ", e.Args)); e.Cancel = true; };
            h.Manager.BeforeCommandExecuted += before;
            h.Run("createvar v [ echo 1 ]");
            // The single entry holds the bracket unexpanded, and the cancelled createvar leaves no
            // variable, as getvar below shows.
            Assert.Equal(new[] { "v [ echo 1 ]" }, seen);
            h.Manager.BeforeCommandExecuted -= before;
            Assert.Null(h.Run("getvar v -n"));

            h.Manager.AfterCommandExecuted += delegate (object s, ReturnValueEventArgs e) { seen.Add(e.ReturnValue); e.Cancel = e.Command == "addvar"; };
            h.Run("createvar v [ echo 1 ]");
            // Cancelling in the after event nulls only the returned value. The addition has
            // already happened, so getvar reads 2.
            Assert.Null(h.Run("addvar v 1"));
            Assert.Equal("2", h.Run("getvar v"));
            // Entries 1 to 4 are the inner echo's 1, createvar's null, addvar's 2 and getvar's 2;
            // entry 0 is the earlier before-event text.
            Assert.Equal(new[] { "1", null, "2", "2" }, seen.GetRange(1, 4));
        }

        [Fact]
        public void CommandSets_RefuseOutsideRemovalOfTheirCommands()
        {
            Host h = new Host();
            // Removing a command that belongs to a set is refused: the command stays, and the
            // notice for echo is printed exactly once.
            h.Manager.RemoveCommand("echo");
            h.Manager.RemoveCommand("createvar");
            Assert.True(h.Manager.CommandExists("echo"));
            Assert.True(h.Manager.CommandExists("createvar"));
            Assert.True(h.Printed("Some process tried to remove command echo"));
            Assert.Single(h.Con.Entries, "Some process tried to remove command echo");

            // A command added directly to the manager can be removed freely.
            h.Manager.AddCommand("mine", delegate { return "m"; });
            h.Manager.RemoveCommand("mine");
            Assert.False(h.Manager.CommandExists("mine"));

            // Removing the set through the extender manager takes its commands with it and marks
            // it disconnected, while commands of other sets stay.
            h.Ext.Remove(h.Sets[0], true);
            Assert.False(h.Manager.CommandExists("echo"));
            Assert.False(h.Sets[0].IsConnected);
            Assert.True(h.Manager.CommandExists("createvar"));
        }

        [Fact]
        public void ExtenderManager_AddRemoveAndLoad()
        {
            Host h = new Host();
            // Add gives -1 for null and -2 for another GenericCommands while one is present;
            // neither call changes Count from 6.
            Assert.Equal(-1, h.Ext.Add(null, true));
            Assert.Equal(-2, h.Ext.Add(new GenericCommands.GenericCommands(h.Con), true));
            Assert.Equal(6, h.Ext.Count);
            // Removing index 5 takes out the set that holds setlogfile. Removing that same object
            // again throws ArgumentOutOfRangeException.
            h.Ext.Remove(5, true);
            Assert.False(h.Manager.CommandExists("setlogfile"));
            Assert.Throws<ArgumentOutOfRangeException>(() => h.Ext.Remove(h.Sets[5], true));
            Assert.Same(h.Sets[4], h.Ext.GetExtender(4));

            List<Exception> errors = new List<Exception>();
            List<ICommandExtender> loaded = new List<ICommandExtender>();
            // Scanning the console's own assembly creates the six sets, reports exactly one error
            // through the second callback, and passes a null among the items given to the third.
            List<ICommandExtender> sets = CommandExtenderManager.LoadExtenderObjects(typeof(Console).Assembly.Location, errors.Add, loaded.Add);
            List<string> names = sets.ConvertAll(delegate (ICommandExtender e) { return e.GetType().Name; });
            names.Sort();
            Assert.Equal(new[] { "CommandLogger", "FileCommands", "GenericCommands", "LogicCommands", "SimpleScripting", "VaribleCommands" }, names);
            Assert.Single(errors);
            Assert.Contains(null, loaded);

            errors.Clear();
            // A missing assembly path yields an empty list and one error, and a null third
            // callback is accepted.
            Assert.Empty(CommandExtenderManager.LoadExtenderObjects(Path.Combine(Host.TempDir(), "none.dll"), errors.Add, null));
            Assert.Single(errors);
        }

        /// <summary>
        /// Sends one frame with the keys held, then one with no keys, so each key counts as pressed
        /// once and then released.
        /// </summary>
        private static void Type(Console con, params Keys[] keys)
        {
            con.ProcessKeys(new KeyboardState(keys));
            con.ProcessKeys(new KeyboardState());
        }

        [Fact]
        public void Console_TypingEnterAndEvents()
        {
            Host h = new Host();
            Console con = h.Con;
            Type(con, Keys.E);
            // C stays held across two frames and is typed once; H, newly down in the second frame,
            // is typed.
            con.ProcessKeys(new KeyboardState(Keys.C));
            con.ProcessKeys(new KeyboardState(Keys.C, Keys.H));
            Type(con, Keys.O, Keys.Space);
            Type(con, Keys.X);
            Type(con, Keys.Back);
            // With Shift held, H gives upper case, D1 gives "!" and OemQuotes a double quote.
            // Unshifted, OemOpenBrackets and OemQuestion give "[" and "/".
            Type(con, Keys.RightShift, Keys.H);
            Type(con, Keys.I);
            Type(con, Keys.LeftShift, Keys.D1);
            Type(con, Keys.OemOpenBrackets);
            Type(con, Keys.LeftShift, Keys.OemQuotes);
            Type(con, Keys.OemQuestion);
            Assert.Equal("echo Hi![\"/", con.Entryline);
            // Enter copies the entry line to the output, runs it, prints the result and empties
            // the line.
            Type(con, Keys.Enter);
            Assert.Equal(string.Empty, con.Entryline);
            Assert.Equal(new[] { "echo Hi![\"/", "Hi![\"/" }, Helpers.StringCollectionToArray(con.Entries));

            con.Entries.Clear();
            con.PrintEvent += delegate (object s, PrintEventArgs e) { e.Cancel = e.Text.StartsWith("secret"); };
            con.ProcessEntryLine += delegate (object s, ProcessEntryLineEventArgs e) { e.Text = e.Text.Replace("shout", "echo"); e.Cancel = e.Text == "quit"; };
            // Print splits at \r\n and \n and raises PrintEvent for each line, so only the lines
            // starting with "secret" are dropped.
            con.Print("secret\r\none\ntwo");
            con.Print(new[] { "secret2", "three" });
            con.PrintBlankLine();
            con.Entryline = "shout loud";
            Type(con, Keys.Enter);
            con.Entryline = "quit";
            Type(con, Keys.Enter);
            // The rewritten text is what gets shown and run: "shout loud" appears as "echo loud".
            // The cancelled "quit" leaves no entry.
            Assert.Equal(new[] { "one", "two", "three", "", "echo loud", "loud" }, Helpers.StringCollectionToArray(con.Entries));
        }

        [Fact]
        public void Console_OpensClosesAndBlinks()
        {
            Console con = new Console();
            con.MaxConsolePercentage = 50;
            con.ConsoleSpeed = 0.1f;
            // The GameTime made here has n milliseconds of elapsed game time and zero in every
            // other field.
            Func<int, GameTime> ms = delegate (int n) { return new GameTime(TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.FromMilliseconds(n)); };
            Assert.False(con.IsVisible);
            Assert.Equal("_", con.Cursor);
            con.Update(ms(50));
            Assert.Equal(0f, con.CurrentConsolePercentage);
            Assert.Equal("_", con.Cursor);

            con.State = Console.ConsoleState.Opening;
            con.Update(ms(100));
            // The height moves ConsoleSpeed percent per elapsed millisecond: 0.1 × 100 ms = 10.
            Assert.Equal(10f, con.CurrentConsolePercentage, 3);
            Assert.Equal(Console.ConsoleState.Opening, con.State);
            Assert.True(con.IsVisible);
            Assert.Equal(string.Empty, con.Cursor);
            // 1000 ms would reach 110, but the height stops at MaxConsolePercentage, 50, and the
            // state turns Open.
            con.Update(ms(1000));
            Assert.Equal(50f, con.CurrentConsolePercentage);
            Assert.Equal(Console.ConsoleState.Open, con.State);
            Assert.Equal("_", con.Cursor);

            con.MaxConsolePercentage = 30;
            con.Update(ms(1));
            // Lowering the maximum while open pulls the height straight down to 30 on the next
            // update.
            Assert.Equal(30f, con.CurrentConsolePercentage);
            con.State = Console.ConsoleState.Closing;
            con.Update(ms(200));
            // Closing uses the same rate: 30 − 0.1 × 200 = 10.
            Assert.Equal(10f, con.CurrentConsolePercentage, 3);
            Assert.True(con.IsVisible);
            con.Update(ms(1000));
            Assert.Equal(0f, con.CurrentConsolePercentage);
            Assert.Equal(Console.ConsoleState.Closed, con.State);
            Assert.False(con.IsVisible);
        }

        [Fact]
        public void Manager_ExecutesBufferedLines()
        {
            Host h = new Host();
            foreach (string line in new[] { "createvar b 1", "addvar b 1", "addvar b 1", "addvar b 1" })
                h.Manager.Buffer.Lines.Enqueue(line);
            // Execute(3) runs three queued lines and returns the last result: createvar and two
            // adds give 3. Execute(0) then runs the one line left, giving 4.
            Assert.Equal("3", h.Manager.Execute(3));
            Assert.Equal("4", h.Manager.Execute(0));
            Assert.Empty(h.Manager.Buffer.Lines);
            h.Manager.Dispose();
            Assert.Null(h.Manager.Buffer);
        }

        private static Stream Xml(string text) { return new MemoryStream(Encoding.UTF8.GetBytes(text)); }

        [Fact]
        public void Font_LoadsTheNamedFamilyAndRejectsBadCharEntries()
        {
            GraphicsDevice device = new GraphicsDevice();
            const string fonts = "<fonts><font family='Small' height='8'><char c='65' u='0' v='0' width='6' height='8'/></font>"
                + "<font family='Big' height='16'><char c='65' u='0' v='0' width='9' height='16'/><char c='32' u='9' v='0' width='4' height='16'/></font></fonts>";
            // An empty family name gives Small, the first font in the document.
            XNAFont font = XNAFont.LoadFont(device, Xml(fonts), string.Empty);
            Assert.Equal(8, font.Height);
            font = XNAFont.LoadFont(device, Xml(fonts), "Big");
            Assert.Equal(16, font.Height);
            Assert.Null(XNAFont.LoadFont(device, Xml(fonts), "None"));
            font.Texture = new Texture2D(device, 16, 16, 1, ResourceUsage.None, SurfaceFormat.Color);
            // The text includes "?", which has no char entry, and both calls must finish without
            // an exception.
            font.DrawText("A A?", 0, 0, Color.White);
            font.DrawText("A", 0, 20, Color.White);

            // A non-numeric c and a missing v attribute each make LoadFont throw
            // InvalidDataException with this message.
            foreach (string bad in new[] { "<char c='A' u='0' v='0' width='9' height='16'/>", "<char c='65' u='0' width='9' height='16'/>" })
            {
                InvalidDataException ex = Assert.Throws<InvalidDataException>(() => XNAFont.LoadFont(device, Xml("<font family='F' height='16'>" + bad + "</font>"), "F"));
                Assert.Equal("Could not decipher spritefont char entry", ex.Message);
            }
        }
    }
}
