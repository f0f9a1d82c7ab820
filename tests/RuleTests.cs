/*
 * Runs the updater's rules inside the test process, with no window shown: reading a profile file,
 * translating control texts from a language file, and judging the list an update server sends. The
 * translation test sets the static MainForm.Langs_File and resets it to null at the end. The test
 * collection runs without parallelism, so no other test reads that field while it is set. The
 * update-check test starts the local server but calls UpdateCheck directly with its address, with
 * no proxy in between.
 */
using System.Collections.Generic;
using System.IO;
using MetroFramework.Controls;
using MetroFramework.Demo;
using Xunit;

namespace Update.Tests
{
    public class RuleTests
    {
        [Fact]
        public void IniReadsTrimmedValuesWithoutRegardToCaseAndGivesEmptyForWhatIsMissing()
        {
            string file = Path.GetTempFileName();
            // Style appears only under [Other], so reading it from [Setting] must give "". This
            // shows a key counts only inside its own section. The spaces around "Theme = Dark"
            // check that both the name and the value are trimmed.
            File.WriteAllLines(file, new[] { "[Setting]", "  Theme = Dark  ", "[Other]", "Style=Blue" });
            var ini = new INI();

            // The section and key differ from the file only in case.
            Assert.Equal("Dark", ini.IniReadValue("setting", "THEME", file));
            Assert.Equal("", ini.IniReadValue("Setting", "Style", file));
            Assert.Equal("", ini.IniReadValue("Missing", "Theme", file));
            // A path that does not exist gives "" rather than an exception.
            Assert.Equal("", ini.IniReadValue("Setting", "Theme", file + ".missing"));
            File.Delete(file);
        }

        [Fact]
        public void TranslationTakesTheLanguageFilesTextsAndKeepsTheBuiltInOnesItLacks()
        {
            string file = Path.GetTempFileName();
            // Current_ver_Label has no entry here, and Last_MSG sits only under [FormMain]. These
            // two check the fallback to the built-in texts.
            File.WriteAllLines(file, new[] { "[FormUpdate]", "HeaderLabel=Kopf", "DLmanuallyButton=Laden", "SearchBox=Suche", "[FormMain]", "Last_MSG=Aktuell" });
            var header = new MetroLabel { Name = "HeaderLabel", Text = "Header" };
            var other = new MetroLabel { Name = "Current_ver_Label", Text = "Current ver :" };
            var button = new MetroButton { Name = "DLmanuallyButton", Text = "Download manually" };
            // A text box is translated through its PromptText, not its Text, as the first
            // assertion checks.
            var box = new MetroTextBox { Name = "SearchBox" };
            var controls = new MainForm.MetroObjects
            {
                MetroCheckBox = new List<MetroCheckBox>(), MetroRadioButton = new List<MetroRadioButton>(), MetroComboBox = new List<MetroComboBox>(),
                Button = new List<System.Windows.Forms.Button>(), MetroButton = new List<MetroButton> { button },
                MetroLabel = new List<MetroLabel> { header, other }, MetroTextBox = new List<MetroTextBox> { box },
            };
            MainForm.Langs_File = file;

            MainForm.DoTranslate(controls, "FormUpdate");

            // The label with no entry keeps its built-in text "Current ver :".
            Assert.Equal(new[] { "Kopf", "Current ver :", "Laden", "Suche" }, new[] { header.Text, other.Text, button.Text, box.PromptText });
            Assert.Equal("Aktuell", MainForm.DoTranslateMSG("Last_MSG", "You have the last version", "FormMain"));
            // Update_Find_MSG is absent from the file, so the default passed in comes back
            // unchanged.
            Assert.Equal("Update found", MainForm.DoTranslateMSG("Update_Find_MSG", "Update found", "FormMain"));
            // Last_MSG is looked up in [FormUpdate], where it is absent, so the default is
            // returned even though [FormMain] has a translation.
            Assert.Equal("You have the last version", MainForm.DoTranslateMSG("Last_MSG", "You have the last version", "FormUpdate"));
            // Langs_File is static, so clearing it keeps this temporary file from reaching later
            // tests.
            MainForm.Langs_File = null;
            File.Delete(file);
        }

        [Fact]
        public void UpdateCheckCountsTwoLinesOrMoreReadsGzipAndReportsAnUnreachableServer()
        {
            using (var server = new UpdateServer())
            {
                // The first list has two lines and the second has one. Their statuses, 1 and -1,
                // show that a list needs at least two lines to count.
                server.Write("update/last", "2.0.0.0", "1.0.0.0");
                server.Write("update/short", "2.0.0.0");

                UpdateResult list = update.UpdateCheck(server.Url + "/update/last", 0);
                UpdateResult cropped = update.UpdateCheck(server.Url + "/update/short", 0);

                // updatelinks holds the served lines in their order.
                Assert.Equal(1, list.status);
                Assert.Equal(new[] { "2.0.0.0", "1.0.0.0" }, list.updatelinks);
                Assert.Equal(-1, cropped.status);
            }

            // Nothing is expected to listen on port 1 of the loopback address, so the request
            // fails. Status 0 with a non-empty message marks the unreachable case.
            UpdateResult unreachable = update.UpdateCheck("http://127.0.0.1:1/update/last", 1);
            Assert.Equal(0, unreachable.status);
            Assert.False(string.IsNullOrEmpty(unreachable.message));
        }
    }
}
