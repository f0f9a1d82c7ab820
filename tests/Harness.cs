using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Update.Tests
{
    /// <summary>
    /// A temporary folder laid out like an install (the built Update.exe beside the stand-in
    /// program at 1.0.0.0) and the updater run from it as its own process on the Xvfb display.
    /// </summary>
    sealed class Install : IDisposable
    {
        public static readonly string Built = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "update-test-" + Guid.NewGuid().ToString("N"));
        public string Config => Path.Combine(Dir, "config");
        Process updater;

        public Install()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "Libraries"));
            Directory.CreateDirectory(Path.Combine(Dir, "Languages"));
            foreach (string file in Directory.GetFiles(Built, "*.dll").Concat(new[] { Path.Combine(Built, "Update.exe"), Path.Combine(Built, "Go.exe") }))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            File.Move(Path.Combine(Dir, "O_Pluss.dll"), Path.Combine(Dir, "Libraries", "O_Pluss.dll"));
            File.WriteAllText(Path.Combine(Dir, "Ionic.Zip.dll"), "");
            File.WriteAllText(Path.Combine(Dir, "System.Data.SQLite.dll"), "");
        }

        public string PathOf(string relative) => Path.Combine(Dir, relative);

        public void Write(string relative, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(relative)));
            File.WriteAllLines(PathOf(relative), lines);
        }

        /// <summary>Starts the updater; with a server, through it as http_proxy.</summary>
        public void Start(UpdateServer server = null, string arguments = "")
        {
            var info = new ProcessStartInfo("mono", "\"" + PathOf("Update.exe") + "\" " + arguments) { UseShellExecute = false, WorkingDirectory = Dir };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Config;
            info.EnvironmentVariables.Remove("http_proxy");
            if (server != null)
                info.EnvironmentVariables["http_proxy"] = server.Url;
            updater = Process.Start(info);
        }

        public bool Exited(int seconds = 15) => updater.WaitForExit(seconds * 1000);

        public void Dispose()
        {
            if (updater != null && !updater.HasExited)
            {
                updater.Kill();
                updater.WaitForExit(5000);
            }
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>The stand-in update server on 127.0.0.1 over a temporary folder, with the requests it saw.</summary>
    sealed class UpdateServer : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "update-server-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        readonly Process process;
        readonly List<string> requests = new List<string>();

        public UpdateServer()
        {
            Directory.CreateDirectory(Root);
            var info = new ProcessStartInfo("python3", "\"" + Path.Combine(Install.Built, "update-server.py") + "\" \"" + Root + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            process = Process.Start(info);
            process.ErrorDataReceived += (s, e) => { lock (requests) if (e.Data != null && e.Data.Contains("\"GET ")) requests.Add(e.Data); };
            process.BeginErrorReadLine();
            Url = "http://" + process.StandardOutput.ReadLine().Split(' ').Last();
        }

        public void Write(string relative, params string[] lines)
        {
            string path = Path.Combine(Root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        /// <summary>The request lines seen for a path, such as "GET /files/Go.exe".</summary>
        public int Count(string request)
        {
            lock (requests)
                return requests.Count(r => r.Contains("\"" + request + " HTTP"));
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit(5000);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>The X display: windows found by name (Mono names each control's window with its text).</summary>
    static class Screen
    {
        public static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(10000);
                return output.Trim();
            }
        }

        /// <summary>The ids of the windows whose names match the pattern.</summary>
        public static string[] Windows(string pattern) => Run("xdotool", "search --name \"" + pattern + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>Waits for a window whose name matches the pattern and returns its id.</summary>
        public static string Window(string pattern, int seconds = 30)
        {
            for (DateTime until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(200))
            {
                string[] found = Windows(pattern);
                if (found.Length > 0)
                    return found[0];
            }
            throw new TimeoutException("no window named " + pattern);
        }

        /// <summary>import's list of the colours (#RRGGBB) of the pixels in a rectangle of a window.</summary>
        public static string Colors(string window, int x, int y, int width, int height)
        {
            string[] geometry = Run("xdotool", "getwindowgeometry --shell " + window).Split('\n');
            int left = int.Parse(geometry.First(l => l.StartsWith("X=")).Substring(2)) + x;
            int top = int.Parse(geometry.First(l => l.StartsWith("Y=")).Substring(2)) + y;
            return Run("import", "-window root -depth 8 -crop " + width + "x" + height + "+" + left + "+" + top + " txt:-");
        }

        /// <summary>Waits up to 10 s for the colour at a point of a window and returns the last one seen.</summary>
        public static string ColorAt(string window, int x, int y, string expected)
        {
            string seen = "";
            for (DateTime until = DateTime.Now.AddSeconds(10); seen != expected && DateTime.Now < until; Thread.Sleep(200))
                seen = Regex.Match(Colors(window, x, y, 1, 1), "#[0-9A-F]{6}\\b").Value;
            return seen;
        }

        /// <summary>Waits for a message box with this caption and, once it has the focus, answers it with the keys.</summary>
        public static void Answer(string caption, string keys)
        {
            string box = Window("^" + caption + "$");
            Thread.Sleep(300);
            Run("xdotool", "key --window " + box + " " + keys);
        }
    }
}
