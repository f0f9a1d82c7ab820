using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MetroFramework.Demo;
using Xunit;

namespace Update.Tests
{
    /// <summary>The update jobs: the updater run against the stand-in update server with data written here.</summary>
    public class UpdateJobTests
    {
        /// <summary>
        /// This is the caption of the message box that closes each job in these tests, matched
        /// exactly when waiting for it and answering it.
        /// </summary>
        const string Caption = "Check Update System Message";

        /// <summary>Offers Go.exe and O_Pluss.dll at 2.0.0.0 and three languages: changed, the same and new.</summary>
        static void Offer(UpdateServer server, string host, string latest, string oldest)
        {
            // The list's lines, in order, are the latest version, the oldest version, a manual
            // page, Go.exe's address, the plug-in's version and the plug-in's address. The latest
            // and oldest values are judged against the installed Go.exe at 1.0.0.0.
            server.Write(host + "/update/last", latest, oldest, server.Url + "/manual.html", server.Url + "/files/Go.exe", "2.0.0.0", server.Url + "/files/O_Pluss.dll");
            // Each line is name|version|address. Changed is at 1.1 against an installed 1.0, Same
            // matches its installed version, and New is not installed.
            server.Write(host + "/update/last_lang", "Changed|1.1|" + server.Url + "/files/Changed.ini", "Same|1.0|" + server.Url + "/files/Same.ini", "New|1.0|" + server.Url + "/files/New.ini");
            server.Write(host + "/update/changeLog", "Fixed a thing");
            foreach (string name in new[] { "Changed", "Same", "New" })
                server.Write("files/" + name + ".ini", "[Setting]", "Version=" + (name == "Changed" ? "1.1" : "1.0"), "; served");
            foreach (string file in new[] { "Go.exe", "O_Pluss.dll" })
                File.Copy(Path.Combine(Install.Built, "served", file), Path.Combine(server.Root, "files", file));
        }

        /// <summary>
        /// Reads the version from the file's version resource without loading the assembly into
        /// this process.
        /// </summary>
        static string VersionOf(string file) => FileVersionInfo.GetVersionInfo(file).FileVersion;

        [Fact]
        public void TheCheckFallsBackToTheMirrorAndACurrentVersionRefreshesTheLanguages()
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                Offer(server, "mirror.example", "1.0.0.0", "0.5.0.0");
                install.Write("Languages/Changed.ini", "[Setting]", "Version=1.0");
                install.Write("Languages/Same.ini", "[Setting]", "Version=1.0");
                install.Start(server);

                string form = Screen.Window("^" + MainForm.go + " Update$");
                Screen.Window("^" + Caption + "$", 60);
                Assert.Equal(2, Screen.Windows("^1\\.0\\.0\\.0$").Length);
                // At least one pixel in this 300 by 16 strip must have the Green style's colour,
                // #008000.
                Assert.Contains("#008000", Screen.Colors(form, 25, 180, 300, 16));
                Screen.Answer(Caption, "Return");
                Assert.True(install.Exited());

                // primary.example has no files, so a request to it shows it is tried before the
                // mirror.
                Assert.NotEqual(0, server.Count("GET http://primary.example/update/last"));
                // Each list on the mirror must be fetched exactly once.
                foreach (string list in new[] { "last", "last_lang", "changeLog" })
                    Assert.Equal(1, server.Count("GET http://mirror.example/update/" + list));
                Assert.Equal(File.ReadAllText(Path.Combine(server.Root, "files", "Changed.ini")), File.ReadAllText(install.PathOf("Languages/Changed.ini")));
                Assert.Equal(File.ReadAllText(Path.Combine(server.Root, "files", "New.ini")), File.ReadAllText(install.PathOf("Languages/New.ini")));
                // Same.ini already matches the offered version 1.0, so it keeps the text written
                // here and lacks the served marker.
                Assert.DoesNotContain("served", File.ReadAllText(install.PathOf("Languages/Same.ini")));
                // With no program update due, Go.exe is never requested.
                Assert.Equal(0, server.Count("GET /files/Go.exe"));
            }
        }

        [Fact]
        public void AFailedConnectionOffersRetryAndCancelEndsTheUpdater()
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                // Nothing is offered on either host, so every check fails.
                install.Start(server);

                // A window named Retry, which is the box's button, marks the failed check.
                Screen.Window("^Retry$", 60);
                int tries = server.Count("GET http://mirror.example/update/last");
                // Return presses Retry and Escape later cancels. The pause gives the retried check
                // time before the box is looked up again, because Answer takes the first window
                // with that caption.
                Screen.Answer(Caption, "Return");
                Thread.Sleep(1000);
                Screen.Answer(Caption, "Escape");

                Assert.True(install.Exited());
                // More mirror requests than before Return show that Retry ran the check again.
                Assert.True(server.Count("GET http://mirror.example/update/last") > tries);
            }
        }

        [Theory]
        [InlineData("3.0.0.0", "2.0.0.0")]
        [InlineData("0.9.0.0", "0.5.0.0")]
        public void ATooOldOrAFakeVersionIsRefusedWithoutDownloading(string latest, string oldest)
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                Offer(server, "primary.example", latest, oldest);
                install.Start(server);

                Screen.Answer(Caption, "Return");

                Assert.True(install.Exited());
                // Neither the new language file nor Go.exe may be fetched.
                Assert.Equal(0, server.Count("GET /files/New.ini") + server.Count("GET /files/Go.exe"));
            }
        }

        [Fact]
        public void InstallingReplacesGoAndThePlugInAndStartsTheNewGo()
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                Offer(server, "primary.example", "2.0.0.0", "0.5.0.0");
                install.Start(server);

                // Return accepts the update; the closing box follows once the files are replaced.
                Screen.Answer("Update found", "Return");
                Screen.Answer(Caption, "Return");

                Assert.True(install.Exited());
                Assert.Equal("2.0.0.0", VersionOf(install.PathOf("Go.exe")));
                Assert.Equal("2.0.0.0", VersionOf(install.PathOf("Libraries/O_Pluss.dll")));
                // The new Go.exe runs as a separate process and writes Go.log itself, so the log
                // is polled for up to 10 s.
                for (DateTime until = DateTime.Now.AddSeconds(10); !File.Exists(install.PathOf("Go.log")) && DateTime.Now < until; )
                    Thread.Sleep(200);
                Assert.Equal("Go 2.0.0.0 started", File.ReadAllText(install.PathOf("Go.log")).Trim());
            }
        }

        [Fact]
        public void DecliningTheUpdateEndsTheUpdaterWithoutDownloading()
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                Offer(server, "primary.example", "2.0.0.0", "0.5.0.0");
                install.Start(server);

                // Tab moves the focus to the box's second button, which Return then presses to
                // decline.
                Screen.Answer("Update found", "Tab Return");

                Assert.True(install.Exited());
                Assert.Equal(0, server.Count("GET /files/New.ini") + server.Count("GET /files/Go.exe"));
            }
        }

        /// <summary>Go.exe missing on the server, or a Go.tmp that can't be written (a folder of that name).</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartedWithGoAFailedDownloadTurnsToTheManualDownloadAndKeepsGo(bool unwritableTemp)
        {
            using (var server = new UpdateServer())
            using (var install = new Install())
            {
                Offer(server, "primary.example", "2.0.0.0", "0.5.0.0");
                // A folder named Go.tmp occupies the path the download would be written to, so
                // writing it fails.
                if (unwritableTemp)
                    Directory.CreateDirectory(install.PathOf("Go.tmp"));
                else
                    File.Delete(Path.Combine(server.Root, "files", "Go.exe"));
                // With the Go argument the updater skips the Update found question, as the
                // assertion below confirms.
                install.Start(server, "Go");

                Screen.Window("^" + Caption + "$", 60);
                Assert.Empty(Screen.Windows("^Update found$"));
                Screen.Answer(Caption, "Return");

                Assert.True(install.Exited());
                // A missing file costs one failed request. An unwritable Go.tmp costs none, so the
                // download stops before the server is asked.
                Assert.Equal(unwritableTemp ? 0 : 1, server.Count("GET /files/Go.exe"));
                Assert.Equal("1.0.0.0", VersionOf(install.PathOf("Go.exe")));
            }
        }

        [Fact]
        public void ClosingTheWindowDuringTheCheckEndsTheUpdater()
        {
            // This test starts its own window manager, and the finally block kills it even when an
            // assertion fails.
            using (var install = new Install())
            using (Process windowManager = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false }))
            {
                try
                {
                    install.Start();
                    Screen.Window("^" + MainForm.go + " Update$");
                    // wmctrl closes only what the window manager lists, so wait until openbox manages the window.
                    for (DateTime until = DateTime.Now.AddSeconds(30); !Screen.Run("wmctrl", "-l").Contains(MainForm.go + " Update") && DateTime.Now < until; Thread.Sleep(200)) { }
                    // wmctrl -c asks the window manager to close the window with that title, as a
                    // user clicking close would.
                    Screen.Run("wmctrl", "-c \"" + MainForm.go + " Update\"");

                    // Closing during the check must end the updater within 10 s, with no closing
                    // message box shown.
                    Assert.True(install.Exited(10));
                    Assert.Empty(Screen.Windows("^" + Caption + "$"));
                }
                finally
                {
                    windowManager.Kill();
                }
            }
        }
    }
}
