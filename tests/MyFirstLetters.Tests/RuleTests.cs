/*
 * Checks how the model handles bad input. An unknown language name raises an exception that names
 * it, and truncated XML in the settings file or a recording's detail file is read as if the file
 * were missing. Without any saved recording, Recordings stays null and no letter shows one.
 */
using System;
using System.IO;
using System.Linq;
using MyFirstLetters.Model;
using Xunit;

namespace MyFirstLetters.Tests
{
    public class RuleTests : PhoneAppTest
    {
        [Fact]
        public void AnUnknownLanguageNameFailsWithTheName()
        {
            var error = Assert.Throws<Exception>(() => new Language("Klingon").Alphabet);

            Assert.Contains("Klingon", error.Message);
        }

        [Fact]
        public void DamagedSettingsAndRecordingFilesReadAsNone()
        {
            // The XML is cut off mid-element, so it cannot be parsed.
            using (var file = new StreamWriter(Store.CreateFile("settings/settings.xml")))
            {
                file.Write("<Settings><Language>");
            }
            SaveRecordingOf("A");
            using (var file = new StreamWriter(Store.CreateFile("data/B_English.dat")))
            {
                file.Write("<RecordingDetails>");
            }
            Restart();

            // The damaged settings fall back to the first-start defaults.
            Assert.Equal("English", App.Settings.Language.Name);
            Assert.Equal(5, App.Settings.NumberOfLettersToDisplay);
            Assert.Equal(2, App.Settings.SlideDelay);
            // Only A's intact details count, and B's damaged file gives no recording.
            Assert.Equal(new[] { "A" }, ArriveAtLearnItems().LearnItems.Where(x => x.HasRecording).Select(x => x.Text));
        }

        [Fact]
        public void NoSavedRecordingsLeaveEveryLetterWithoutOne()
        {
            var viewModel = ArriveAtLearnItems();

            // Recordings stays null rather than an empty list when nothing has been saved.
            Assert.Null(App.Recordings);
            Assert.DoesNotContain(viewModel.LearnItems, x => x.HasRecording);
        }
    }
}
