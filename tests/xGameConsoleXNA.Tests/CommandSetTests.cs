/*
 * Runs command lines through a fresh Host and checks both the returned string and the console
 * output. The commands covered are the generic, logic, variable, file, scripting and logger ones.
 * Run returns the command's result, or null when a command fails or does not run. Printed tells
 * whether a line appeared among the console entries, which is why some tests clear Entries before
 * a check that must see only new output. Tests that write to disk work in a directory from
 * Host.TempDir and delete it at the end. The directory test also puts the process's current
 * directory back in a finally block.
 */
using System.IO;
using Xunit;

namespace xGameConsoleXNA.Tests
{
    public class CommandSetTests
    {
        [Fact]
        public void Generic_ListsHelpsEchoesAndCategories()
        {
            Host h = new Host();
            h.Run("commands");
            Assert.True(h.Printed("Command Name"));
            Assert.True(h.Printed("createvar"));
            // beginloop, endloop and exitloop are hidden from the list.
            Assert.True(h.Printed("Number of Commands: " + (h.Manager.CommandCount - 3)));
            Assert.False(h.Printed("beginloop"));

            Assert.Equal("a b", h.Run("echo a b"));
            Assert.True(h.Printed("a b"));
            // With no arguments, echo returns the empty string, not null.
            Assert.Equal(string.Empty, h.Run("echo"));

            h.Run("help echo");
            Assert.True(h.Printed("Writes text out to the console."));
            h.Run("help nothing");
            Assert.True(h.Printed("The specified command '{0}' does not exist."));
            h.Run("help");
            Assert.True(h.Printed("If no command name or response callback is specified then help about the console is displayed."));

            h.Run("cat");
            Assert.True(h.Printed("Category Name"));
            Assert.True(h.Printed("Varibles"));
            Assert.True(h.Printed("Number of Categories: 6"));
            // Entries is cleared so that the check below sees only this category's listing; echo
            // would otherwise match from the earlier output.
            h.Con.Entries.Clear();
            h.Run("cat Varibles");
            Assert.True(h.Printed("addvar"));
            Assert.False(h.Printed("echo"));
        }

        [Fact]
        public void Generic_AliasesAreCreatedListedDeletedSavedAndLoaded()
        {
            string dir = Host.TempDir(), file = Path.Combine(dir, "aliases.txt");
            Host h = new Host();
            h.Run("alias");
            Assert.True(h.Printed("0 aliases."));
            h.Run("createalias greet echo hi there");
            // Alias lookup ignores case: greet was created in lower case and still runs when
            // called as GREET.
            Assert.Equal("hi there", h.Run("GREET"));
            h.Run("createalias bad-name echo x");
            // An invalid name does not throw out of Run. The ArgumentException text, ending with
            // its parameter name, is printed instead.
            Assert.True(h.Printed("The alias name bad-name is not valid (Parameter 'AliasName')"));
            h.Run("alias");
            Assert.True(h.Printed("greet" + new string(' ', 20) + "echo hi there"));
            Assert.True(h.Printed("1 alias."));

            h.Run("savealias /");
            Assert.True(h.Printed("Directory with that name does not exist."));
            h.Run("savealias " + file);
            // The saved file holds one line per alias: the name, a space, then the command text.
            Assert.Equal(new[] { "greet echo hi there" }, File.ReadAllLines(file));
            h.Run("deletealias greet");
            Assert.Equal(0, h.Manager.AliasCount);
            // Once deleted, greet is neither a command nor an alias, so Run gives null.
            Assert.Null(h.Run("greet"));

            // A second Host starts with no aliases, so greet below can only come from the loaded
            // file.
            Host loaded = new Host();
            loaded.Run("loadalias " + file);
            Assert.True(loaded.Printed("There were 1 aliases loaded"));
            Assert.Equal("hi there", loaded.Run("greet"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Generic_ConsoleSizeSpeedAndClear()
        {
            Host h = new Host();
            // State is set to Open first so that the change to Opening caused by consolesize can
            // be seen.
            h.Con.State = Console.ConsoleState.Open;
            h.Run("consolesize 80");
            Assert.Equal(80f, h.Con.MaxConsolePercentage);
            Assert.Equal(Console.ConsoleState.Opening, h.Con.State);
            // Both 101 and 4 fall outside 5..100; each prints the range message and leaves 80 in
            // place.
            h.Run("consolesize 101");
            h.Run("consolesize 4");
            Assert.Equal(80f, h.Con.MaxConsolePercentage);
            Assert.True(h.Printed("consolesize must be between 5 and 100"));
            h.Run("consolespeed 2.5");
            Assert.Equal(2.5f, h.Con.ConsoleSpeed);
            // A negative speed is refused and 2.5 stays.
            h.Run("consolespeed -1");
            Assert.Equal(2.5f, h.Con.ConsoleSpeed);

            h.Con.Entryline = "typed";
            // clear empties both the output lines and the typed entry line.
            h.Run("clear");
            Assert.Empty(h.Con.Entries);
            Assert.Equal(string.Empty, h.Con.Entryline);
        }

        [Fact]
        public void Logic_IfRunsTheCommandAndReturnsItsResult()
        {
            Host h = new Host();
            // equals compares with case and returns the text True or False.
            Assert.Equal("True", h.Run("equals a a"));
            Assert.Equal("False", h.Run("equals a A"));
            // The bracketed call runs first and its result becomes the condition. iftrue then runs
            // the command after "then" and returns that command's result.
            Assert.Equal("yes", h.Run("iftrue [ equals a a ] then echo yes"));
            Assert.Null(h.Run("iftrue [ equals a b ] then echo yes"));
            Assert.Equal("no", h.Run("iffalse [ equals a b ] then echo no"));
            // A literal True also works as a condition. iffalse gives null when the condition is
            // True, and "else" in place of "then" below gives null as well.
            Assert.Null(h.Run("iffalse True then echo no"));
            Assert.Null(h.Run("iftrue True else echo no"));
        }

        [Fact]
        public void Varibles_CreateSetAddAppendGetListDelete()
        {
            Host h = new Host();
            h.Run("createvar x 1");
            // addvar adds as numbers: 1 + 2.5 gives 3.5.
            Assert.Equal("3.5", h.Run("addvar x 2.5"));
            h.Run("setvar x 4");
            // appendvar joins as text, so 4 followed by 2 reads 42, not 6.
            h.Run("appendvar x 2");
            Assert.Equal("42", h.Run("getvar x"));
            // Creating a name that already exists is refused; x keeps 42, as the listvars line
            // below shows.
            h.Run("createvar x 9");
            Assert.True(h.Printed("A varible with the name x already exists!"));
            h.Run("setvar s abc");
            h.Run("createvar s abc");
            // addvar on a value that is not numeric returns null and prints the reason.
            Assert.Null(h.Run("addvar s 1"));
            Assert.True(h.Printed("The varible does not appear to be numeric."));
            h.Run("listvars");
            // listvars pads each name to 20 columns before its value.
            Assert.True(h.Printed("x".PadRight(20) + "42"));
            Assert.True(h.Printed("2 varible(s)."));
            h.Run("setvar x -2");
            // -2 plus -1 gives -3, so negative values are read as numbers.
            Assert.Equal("-3", h.Run("addvar x -1"));

            h.Run("deletevar x");
            h.Con.Entries.Clear();
            // The -n switch keeps getvar from printing anything, even its error, so Entries stays
            // empty. Without -n the missing name is reported.
            Assert.Null(h.Run("getvar x -n"));
            Assert.Empty(h.Con.Entries);
            Assert.Null(h.Run("getvar x"));
            Assert.True(h.Printed("A varible with the name x does not exist!"));
        }

        [Fact]
        public void File_SetsGetsAndListsTheCurrentDirectory()
        {
            // The current directory is shared by the whole process, so it is saved here and
            // restored in finally for the tests that follow.
            string old = Directory.GetCurrentDirectory(), dir = Host.TempDir();
            File.WriteAllText(Path.Combine(dir, "one.txt"), "");
            try
            {
                Host h = new Host();
                h.Run("setdir " + dir);
                Assert.True(h.Printed("Current directory is " + dir));
                h.Con.Entries.Clear();
                // getdir -n returns the path without printing it, in contrast to setdir, which
                // printed the new directory.
                Assert.Equal(dir, h.Run("getdir -n"));
                Assert.Empty(h.Con.Entries);
                h.Run("getfiles *.txt");
                Assert.True(h.Printed("one.txt"));
                h.Run("setdir " + Path.Combine(dir, "missing"));
                Assert.True(h.Printed("The specified path was not found."));
                // With no argument setdir prints a message whose expected text ends in a space.
                h.Run("setdir");
                Assert.True(h.Printed("No path was specified. "));
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Scripting_LoadsAndRunsAScriptWhoseLoopExitloopLeaves()
        {
            string dir = Host.TempDir(), file = Path.Combine(dir, "count.txt");
            // A comment line and a blank line sit among the commands. The loop adds 1 to n until
            // the bracketed equals sees 3, then exitloop leaves the loop. The line after endloop
            // still runs, as the checks of n and after show.
            File.WriteAllLines(file, new[] {
                "// counts to three", "createvar n 0", "beginloop", "addvar n 1",
                "iftrue [ equals [ getvar n ] 3 ] then exitloop", "", "endloop", "createvar after yes" });
            Host h = new Host();
            h.Run("loadscript count " + file);
            h.Run("listscripts");
            Assert.True(h.Printed("count"));
            Assert.True(h.Printed("1 script."));
            h.Run("executescript count");
            Assert.Equal("3", h.Run("getvar n"));
            Assert.Equal("yes", h.Run("getvar after"));
            // removescript returns True when it removed the script and False when no script by
            // that name was left.
            Assert.Equal("True", h.Run("removescript count"));
            Assert.Equal("False", h.Run("removescript count"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Scripting_NestedScriptsAndLoopsKeepTheirPlace()
        {
            string dir = Host.TempDir();
            File.WriteAllLines(Path.Combine(dir, "inner.txt"), new[] { "echo inner" });
            File.WriteAllLines(Path.Combine(dir, "middle.txt"), new[] { "executescript inner" });
            // Each outer pass adds 1 to o, enters an inner loop that adds 1 to n and leaves at
            // once, then runs middle, which runs inner. Both counters reach 3 together only if
            // exitloop leaves just the innermost loop and outer carries on from its next line
            // after both nested scripts return.
            File.WriteAllLines(Path.Combine(dir, "outer.txt"), new[] {
                "createvar o 0", "createvar n 0", "beginloop", "addvar o 1", "beginloop", "addvar n 1", "exitloop", "endloop",
                "executescript middle", "iftrue [ equals [ getvar n ] 3 ] then exitloop", "endloop", "removescript inner" });
            Host h = new Host();
            foreach (string name in new[] { "inner", "middle", "outer" })
                h.Run("loadscript " + name + " " + Path.Combine(dir, name + ".txt"));
            h.Run("executescript outer");
            Assert.Equal("3", h.Run("getvar o"));
            Assert.Equal("3", h.Run("getvar n"));
            // False shows that outer's last line ran after its loop and had already removed inner.
            Assert.Equal("False", h.Run("removescript inner"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Logger_WritesEachCommandWithArgumentsWhileRecording()
        {
            string dir = Host.TempDir(), file = Path.Combine(dir, "log.txt");
            Host h = new Host();
            // Before a log file is set, starting the logger returns False.
            Assert.Equal("False", h.Run("startloggingcommands"));
            Assert.Equal(file, h.Run("setlogfile " + file));
            Assert.Equal("True", h.Run("startloggingcommands"));
            h.Run("echo hello world");
            h.Run("createvar v 1");
            h.Run("clear");
            h.Run("stoploggingcommands");
            h.Run("echo unseen");
            // Each logged line is the command name, a space and the arguments, so commands given
            // no arguments end with a space. The start command itself is logged;
            // stoploggingcommands and anything after it are not.
            Assert.Equal(new[] { "startloggingcommands ", "echo hello world", "createvar v 1", "clear " }, File.ReadAllLines(file));
            h.Run("startloggingcommands /d");
            h.Run("echo again");
            // After this restart the file holds only the new lines, and the earlier four are gone.
            Assert.Equal(new[] { "startloggingcommands /d", "echo again" }, File.ReadAllLines(file));
            h.Run("stoploggingcommands");
            Directory.Delete(dir, true);
        }
    }
}
