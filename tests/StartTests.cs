/*
 * Starts the built updater in a temporary install with http_proxy removed, then checks through the
 * X display what it shows. The checks cover window colours taken from Owner.cfg or its backup, the
 * version of the installed Go.exe, the language file chosen by Lang, and the exit when a required
 * library is missing. Colours are read with ColorAt, which polls for the expected value and
 * returns the last one seen, so a failing assertion shows the actual colour.
 */
using System.IO;
using MetroFramework.Demo;
using Xunit;

namespace Update.Tests
{
    /// <summary>Start, settings, language and library check: the updater run with no update server.</summary>
    public class StartTests
    {
        /// <summary>
        /// The pattern is anchored, so only the main form matches, not another window whose name
        /// merely contains the text.
        /// </summary>
        static readonly string FormTitle = "^" + MainForm.go + " Update$";

        [Fact]
        public void OwnerCfgThemeAndStyleColourTheWindowAndGoExesVersionIsShown()
        {
            using (var install = new Install())
            {
                install.Write("Owner.cfg", "[Setting]", "Theme=Dark", "Style=Blue");
                install.Start();
                string form = Screen.Window(FormTitle);

                Screen.Window("^1\\.0\\.0\\.0$");
                // With the dark theme the style manager sets the background to RGB 17,17,17, which
                // is #111111. The point at x 5, y 100 lies on the form below the top bar.
                Assert.Equal("#111111", Screen.ColorAt(form, 5, 100, "#111111"));
                // The form paints a 5-pixel bar in Color.FromName of its style, so y 2 falls
                // inside it. Blue gives #0000FF.
                Assert.Equal("#0000FF", Screen.ColorAt(form, 100, 2, "#0000FF"));
            }
        }

        [Fact]
        public void AMissingOwnerCfgIsCopiedBackFromTheBackup()
        {
            using (var install = new Install())
            {
                // config is the XDG_CONFIG_HOME that Install.Start passes to the updater, so this
                // file sits in the updater's backup location while the install has no Owner.cfg.
                install.Write("config/Go/owner.cfg", "[Setting]", "Theme=Dark", "Style=Red");
                install.Start();
                string form = Screen.Window(FormTitle);

                Assert.Equal("#FF0000", Screen.ColorAt(form, 100, 2, "#FF0000"));
                // The restored Owner.cfg carries the backup's Style=Red line.
                Assert.Contains("Style=Red", File.ReadAllLines(install.PathOf("Owner.cfg")));
            }
        }

        [Fact]
        public void WithoutOwnerCfgOrBackupTheWindowIsLightAndGreen()
        {
            using (var install = new Install())
            {
                install.Start();
                string form = Screen.Window(FormTitle);

                Assert.Equal("#FFFFFF", Screen.ColorAt(form, 5, 100, "#FFFFFF"));
                // The named colour Green is #008000, not #00FF00 (that is Lime), so this shows the
                // default style is Green.
                Assert.Equal("#008000", Screen.ColorAt(form, 100, 2, "#008000"));
            }
        }

        [Fact]
        public void TheChosenLanguageFilesTextsReplaceTheBuiltInOnes()
        {
            using (var install = new Install())
            {
                install.Write("Owner.cfg", "[Setting]", "Lang=Test");
                // other.ini gives HeaderLabel a different text, so seeing Kopf shows the file for
                // Lang=Test is the one applied.
                install.Write("Languages/other.ini", "[Setting]", "Lang_Name=Other", "[FormUpdate]", "HeaderLabel=Falsch");
                install.Write("Languages/test.ini", "[Setting]", "Lang_Name=Test", "[FormUpdate]", "HeaderLabel=Kopf", "DLmanuallyButton=Laden", "[FormMain]", "Update_Ttile_MSG=Meldung");
                install.Start();

                Screen.Window("^Kopf$");
                Screen.Window("^Laden$");
                // Current_ver_Label has no entry in test.ini, so its built-in text remains.
                Screen.Window("^Current ver :$");
                // The message title from [FormMain] is awaited for up to 60 s instead of the
                // default 30.
                Screen.Window("^Meldung$", 60);
            }
        }

        [Fact]
        public void AMissingLibraryIsReportedAndTheUpdaterExits()
        {
            using (var install = new Install())
            {
                // The Install constructor writes an empty file of this name; deleting it leaves
                // the library missing.
                File.Delete(install.PathOf("System.Data.SQLite.dll"));
                install.Start();

                // The report is a message box captioned with MainForm.go, and Return dismisses it.
                Screen.Answer(MainForm.go, "Return");
                Assert.True(install.Exited());
                // Once the process has ended, no main form window may be left.
                Assert.Empty(Screen.Windows(FormTitle));
            }
        }
    }
}
