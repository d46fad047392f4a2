using System;
using System.IO;
using xGameConsoleXNA.GenericCommands;
using Xunit;

// FileCommands changes the process's current directory, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace xGameConsoleXNA.Tests
{
    /// <summary>
    /// A console joined to its command manager with the six command sets, as a host sets it up.
    /// </summary>
    public sealed class Host
    {
        public readonly Console Con = new Console();
        public readonly CommandExtenderManager Ext;
        public readonly BaseCommands[] Sets;

        public Host()
        {
            Ext = new CommandExtenderManager(Con.CommandManager);
            Sets = new BaseCommands[] { new GenericCommands.GenericCommands(Con), new LogicCommands(Con), new VaribleCommands(Con),
                new FileCommands(Con), new SimpleScripting(Con), new CommandLogger(Con) };
            foreach (BaseCommands set in Sets)
                Assert.True(Ext.Add(set, true) >= 0);
        }

        public CommandManager Manager { get { return Con.CommandManager; } }

        public string Run(string line) { return Con.CommandManager.Execute(line); }

        public bool Printed(string text) { return Con.Entries.Contains(text); }

        /// <summary>A new empty folder under the temp folder.</summary>
        public static string TempDir() { return Directory.CreateTempSubdirectory("xgc").FullName; }
    }
}
