using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Zider.Tests
{
    /// <summary>
    /// Runs the built Zider program on a game file "g.zg" written to a new temp folder (with
    /// tiles.png and the given files beside it), feeding the input lines on standard input.
    /// </summary>
    public sealed class Host
    {
        public string Out, Err, Dir;
        public int Code;

        /// <summary>The screens the program printed, in order.</summary>
        public string[] Screens { get { return Out.Split("screen frame ").Skip(1).ToArray(); } }

        public string File(string name) { return System.IO.File.ReadAllText(Path.Combine(Dir, name)); }

        /// <summary>Input lines are separated by " / ".</summary>
        public static Host Run(string script, string input, params (string Name, string Text)[] files)
        {
            return Run(script, input, null, files);
        }

        /// <summary>As Run, in the culture named by lang (LC_ALL) when it is not null; a null script passes no game file.</summary>
        public static Host Run(string script, string input, string lang, params (string Name, string Text)[] files)
        {
            Host h = new Host { Dir = Directory.CreateTempSubdirectory("zider").FullName };
            string root = AppContext.BaseDirectory;
            while (!System.IO.File.Exists(Path.Combine(root, "examples", "tiles.png")))
                root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            System.IO.File.Copy(Path.Combine(root, "examples", "tiles.png"), Path.Combine(h.Dir, "tiles.png"));
            System.IO.File.WriteAllText(Path.Combine(h.Dir, "g.zg"), "<game><title>Zider Test</title><description>A test game.</description><script>"
                + script?.Replace(" / ", "\n") + "</script></game>");
            foreach ((string name, string text) in files)
                System.IO.File.WriteAllText(Path.Combine(h.Dir, name), text);

            ProcessStartInfo psi = new ProcessStartInfo("dotnet") { WorkingDirectory = h.Dir,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Zider.dll"));
            if (script != null) psi.ArgumentList.Add("g.zg");
            if (lang != null) psi.Environment["LC_ALL"] = lang;
            using (Process p = Process.Start(psi))
            {
                var stdout = p.StandardOutput.ReadToEndAsync();
                var stderr = p.StandardError.ReadToEndAsync();
                try
                {
                    p.StandardInput.Write(input.Replace(" / ", "\n") + "\n");
                    p.StandardInput.Close();
                }
                catch (IOException) { }
                if (!p.WaitForExit(30000))
                {
                    p.Kill();
                    Assert.Fail("Zider did not end: " + input);
                }
                p.WaitForExit();
                h.Out = stdout.Result;
                h.Err = stderr.Result;
                h.Code = p.ExitCode;
            }
            return h;
        }

        /// <summary>Input lines that type a console command and run it.</summary>
        public static string Cmd(string line) { return "type " + line + " / keys Enter / "; }

        /// <summary>A map file of w x h blocks of size b, colour 10,20,30, texture "tiles".</summary>
        public static string Map(int w, int h, int b, params string[] blocks)
        {
            return "<map><title>M" + w + "</title><backgroundcolor r=\"10\" g=\"20\" b=\"30\" /><mapwidth>" + w + "</mapwidth><mapheight>" + h
                + "</mapheight><blockwidth>" + b + "</blockwidth><blockheight>" + b + "</blockheight><textures><texture><name>tiles</name>"
                + "<file>tiles.png</file></texture></textures><blocks>" + string.Concat(blocks) + "</blocks></map>";
        }

        public static string Block(int x, int y, int left, int top, string texture = "tiles")
        {
            return "<block><type>Platform</type><x>" + x + "</x><y>" + y + "</y><sourceleft>" + left + "</sourceleft><sourcetop>" + top
                + "</sourcetop><sourcewidth>32</sourcewidth><sourceheight>32</sourceheight><texture>" + texture + "</texture></block>";
        }
    }
}
