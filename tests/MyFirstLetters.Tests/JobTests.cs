/*
 * Drives the running app through the steps its pages take and checks the results end to end. It
 * covers launch defaults and settings that survive a restart, the letters the learning page shows,
 * recording from a microphone input file into a wave file, playing and deleting recordings, the
 * auto-slide show and the settings page. Each test gets a fresh app on cleared isolated storage
 * from PhoneAppTest and calls view-model members on the UI thread, as the pages' code-behind
 * would. It answers message boxes by queuing lines on standard input with Answer before the
 * command that asks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MyFirstLetters.Converters;
using MyFirstLetters.Model;
using Xunit;

namespace MyFirstLetters.Tests
{
    public class JobTests : PhoneAppTest
    {
        [Fact]
        public void LaunchGivesTheFirstStartDefaultsAndBringsBackSavedSettings()
        {
            Assert.Contains("Navigated to /Views/MainView.xaml", Output.ToString());
            Assert.Same(RunningApp.RootFrame, RunningApp.RootVisual);
            Assert.True(App.MainViewModel.IsTrial);
            Assert.Equal("English", App.Settings.Language.Name);
            Assert.Equal(5, App.Settings.NumberOfLettersToDisplay);
            Assert.Equal(2, App.Settings.SlideDelay);

            // Restart closes the app and starts it again, so the values checked after it must come
            // back from storage rather than from memory.
            App.DataHandler.SaveSettings(new Settings { SlideDelay = 4, NumberOfLettersToDisplay = 7, AutoSlide = true, Language = new Language("German") });
            Restart();

            Assert.Equal("German", App.Settings.Language.Name);
            Assert.Equal(7, App.Settings.NumberOfLettersToDisplay);
            Assert.Equal(4, App.Settings.SlideDelay);
            Assert.True(App.Settings.AutoSlide);
        }

        [Fact]
        public void LearnLettersShowsTheFirstFiveLettersInOrderWithTheirRecordings()
        {
            // Only B gets a recording, so the test can check that exactly that letter is marked
            // while A, C, D and E are not.
            SaveRecordingOf("B");

            var viewModel = ArriveAtLearnItems();

            // Under the trial defaults (English, five letters), the first five letters appear in
            // alphabet order.
            Assert.Equal("ABCDE", string.Concat(viewModel.LearnItems.Select(x => x.Text)));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, viewModel.LearnItems.Select(x => x.Index));
            Assert.Equal(new[] { "B" }, viewModel.LearnItems.Where(x => x.HasRecording).Select(x => x.Text));
            Assert.Same(viewModel.LearnItems.First(), viewModel.CurrentLearnItem);
        }

        [Fact]
        public void LearnLettersShufflesWithRandomizeAndShowsTheChosenNumberWhenPurchased()
        {
            // The settings ask for 29 German letters, but while the app is still a trial only five
            // appear, shuffled.
            App.Settings.Randomize = true;
            App.Settings.Language = new Language("German");
            App.Settings.NumberOfLettersToDisplay = 29;

            var viewModel = ArriveAtLearnItems();
            // The texts are sorted before comparing because Randomize shuffles them, while Index
            // still counts positions 0 to 4.
            Assert.Equal("ABCDE", string.Concat(viewModel.LearnItems.Select(x => x.Text).OrderBy(x => x)));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, viewModel.LearnItems.Select(x => x.Index));

            // This clears the app's private static trial flag by reflection, so the next arrival
            // uses the full chosen count.
            SetPurchased();
            viewModel = ArriveAtLearnItems();
            // Ordinal sorting on both sides shows the same 29 letters came through, and the next
            // assertion shows their order differs from the alphabet's.
            Assert.Equal(Alphabets.German.Take(29).Select(x => x.ToString()).OrderBy(x => x, StringComparer.Ordinal),
                         viewModel.LearnItems.Select(x => x.Text).OrderBy(x => x, StringComparer.Ordinal));
            Assert.NotEqual(Alphabets.German.Take(29).Select(x => x.ToString()), viewModel.LearnItems.Select(x => x.Text));
            Assert.Equal(Enumerable.Range(0, 29), viewModel.LearnItems.Select(x => x.Index));
        }

        [Fact]
        public void RecordingALetterSavesTheMicrophoneSamplesAsAWaveFileWithItsDetails()
        {
            // This builds 4000 16-bit samples of x*7, two bytes each, 8000 bytes in all.
            // MICROPHONE_INPUT points the microphone at the file, and Dispose clears the variable.
            var samples = Enumerable.Range(0, 4000).SelectMany(x => BitConverter.GetBytes((short)(x * 7))).ToArray();
            var input = Path.GetTempFileName();
            File.WriteAllBytes(input, samples);
            Environment.SetEnvironmentVariable("MICROPHONE_INPUT", input);
            var viewModel = ArriveAtLearnItems();

            OnUiThread(() => viewModel.StartRecordingCommand.Execute(null));
            // IsRecording is already true when Execute returns, so recording runs on past it and
            // WaitFor polls until it ends.
            Assert.True(viewModel.IsRecording);
            WaitFor(() => !viewModel.IsRecording, 15);

            var wave = ReadFile("recordings/A_English.wav");
            var header = new BinaryReader(new MemoryStream(wave));
            Assert.Equal("RIFF", new string(header.ReadChars(4)));
            // The RIFF size counts everything after its own 8-byte prefix.
            Assert.Equal(wave.Length - 8, header.ReadInt32());
            Assert.Equal("WAVEfmt ", new string(header.ReadChars(8)));
            // This skips the fmt chunk size.
            header.ReadInt32();
            // Format tag 1 and one channel.
            Assert.Equal(new[] { 1, 1 }, new[] { header.ReadInt16(), header.ReadInt16() }.Select(x => (int)x));
            Assert.Equal(16000, header.ReadInt32());
            // Byte rate 32000 = 16000 samples per second × 1 channel × 2 bytes.
            Assert.Equal(32000, header.ReadInt32());
            Assert.Equal(new[] { 2, 16 }, new[] { header.ReadInt16(), header.ReadInt16() }.Select(x => (int)x));
            Assert.Equal("data", new string(header.ReadChars(4)));
            // The data size is the file length minus the 44-byte header.
            Assert.Equal(wave.Length - 44, header.ReadInt32());
            // At least five seconds × 32000 bytes = 160000 bytes, far more than the 8000 input
            // bytes, which must open the data unchanged.
            Assert.True(wave.Length - 44 >= 5 * 32000);
            Assert.Equal(samples, wave.Skip(44).Take(samples.Length));

            // LoadRecordings reads the stored details back: one .dat file under data/ naming the
            // .wav under recordings/.
            App.LoadRecordings();
            var saved = App.Recordings.Single();
            Assert.Equal("data/A_English.dat", saved.SourceFileName);
            Assert.Equal("recordings/A_English.wav", saved.FilePath);

            App.Settings.LockRecordings = true;
            Assert.False(viewModel.StartRecordingCommand.CanExecute(null));
            App.Settings.LockRecordings = false;

            // Answering Cancel to the question asked over an existing recording keeps recording
            // from starting and leaves the file byte for byte the same.
            Answer("Cancel\n");
            OnUiThread(() => viewModel.StartRecordingCommand.Execute(null));
            Assert.False(viewModel.IsRecording);
            Assert.Equal("recordings/A_English.wav", viewModel.CurrentLearnItem.Recording.FilePath);
            Assert.Equal(wave, ReadFile("recordings/A_English.wav"));

            // A recording stopped early leaves the next one its full five seconds.
            Answer("OK\nOK\n");
            // Two OK lines, one for each start below, since both replace an existing recording.
            OnUiThread(() =>
                {
                    viewModel.StartRecordingCommand.Execute(null);
                    viewModel.StopRecordingCommand.Execute(null);
                });
            WaitFor(() => !viewModel.IsRecording, 5);
            Thread.Sleep(2000);
            OnUiThread(() => viewModel.StartRecordingCommand.Execute(null));
            WaitFor(() => !viewModel.IsRecording, 15);
            Assert.True(ReadFile("recordings/A_English.wav").Length - 44 >= 5 * 32000);

            // The '/' in this language's name is kept out of the file names.
            App.Settings.Language = new Language("Danish/Norwegian");
            viewModel = ArriveAtLearnItems();
            OnUiThread(() =>
                {
                    viewModel.StartRecordingCommand.Execute(null);
                    viewModel.StopRecordingCommand.Execute(null);
                });
            WaitFor(() => !viewModel.IsRecording, 5);
            // A fresh arrival reloads recordings from storage, so HasRecording shows the file was
            // saved and found for this language.
            Assert.True(ArriveAtLearnItems().CurrentLearnItem.HasRecording);
            File.Delete(input);
        }

        [Fact]
        public void TappingALetterPlaysItsRecordingExceptInAutoSlide()
        {
            SaveRecordingOf("A");
            ArriveAtLearnItems();

            // Tap plays because nothing is recording. The 3200 data bytes at 32000 bytes per
            // second give the 0.10 seconds in the output.
            Tap();
            Assert.Contains("Playing 16000 Hz, 1 channel(s), 0.10 seconds", Output.ToString());

            App.Settings.AutoSlide = true;
            Tap();
            // With AutoSlide on, the second tap adds no Playing line, so exactly one remains.
            Assert.Single(Output.ToString().Split('\n'), x => x.StartsWith("Playing"));
        }

        [Fact]
        public void DeletingALetterRecordingAsksFirst()
        {
            SaveRecordingOf("A");
            var viewModel = ArriveAtLearnItems();

            // Cancel leaves both the .dat details and the .wav file in place, and OK removes both.
            Answer("Cancel\n");
            OnUiThread(() => viewModel.DeleteRecordingCommand.Execute(null));
            Assert.True(viewModel.CurrentLearnItem.HasRecording);
            Assert.True(Store.FileExists("data/A_English.dat") && Store.FileExists("recordings/A_English.wav"));

            Answer("OK\n");
            OnUiThread(() => viewModel.DeleteRecordingCommand.Execute(null));
            Assert.False(viewModel.CurrentLearnItem.HasRecording);
            Assert.False(Store.FileExists("data/A_English.dat") || Store.FileExists("recordings/A_English.wav"));
        }

        [Fact]
        public void AutoSlideStepsToTheLastLetterAndCanStartAgain()
        {
            // With a one-second delay over five letters, the show reaches the last one well inside
            // the 15-second wait. CanRedoAutoSlide stays false while it runs.
            App.Settings.AutoSlide = true;
            App.Settings.SlideDelay = 1;
            var viewModel = ArriveAtLearnItems();
            Assert.False(viewModel.CanRedoAutoSlide);

            WaitFor(() => viewModel.CanRedoAutoSlide, 15);
            Assert.Same(viewModel.LearnItems.Last(), viewModel.CurrentLearnItem);

            // Redo jumps back to the first letter and runs the show again, so redo is unavailable
            // once more.
            OnUiThread(() => viewModel.RedoAutoSlidingCommand.Execute(null));
            Assert.Same(viewModel.LearnItems.First(), viewModel.CurrentLearnItem);
            Assert.False(viewModel.CanRedoAutoSlide);

            // Leaving the page, as LearnItemsView.OnNavigatedFrom does, stops the slide show at its next step.
            OnUiThread(() => viewModel.IsActive = false);
            // The show still takes the one step to the second letter after the page goes inactive.
            WaitFor(() => viewModel.CurrentLearnItem == viewModel.LearnItems.ElementAt(1), 5);
        }

        [Fact]
        public void SettingsKeepTheLettersWithinTheLanguageAndComeBackAfterLeaving()
        {
            var viewModel = App.SettingsViewModel;
            OnUiThread(() =>
                {
                    viewModel.IsActive = true;
                    // Swedish allows 29 letters, and switching back to English lowers the count to
                    // English's 26.
                    viewModel.SelectedLanguage = viewModel.Languages.Single(x => x.Name == "Swedish");
                    viewModel.NumberOfSelectedLettersToDisplay = 29;
                    viewModel.SelectedAutoSlideDelay = 3;
                    viewModel.SelectedLanguage = viewModel.Languages.Single(x => x.Name == "English");
                });
            Assert.Equal(26, viewModel.NumberOfSelectedLettersToDisplay);

            // What SettingsView.OnNavigatedFrom does.
            OnUiThread(() =>
                {
                    viewModel.IsActive = false;
                    // The settings are saved before Restart, so the values read afterwards come
                    // from storage.
                    App.DataHandler.SaveSettings(App.Settings);
                });
            Restart();

            Assert.Equal("English", viewModel.SelectedLanguage.Name);
            Assert.Equal(26, viewModel.NumberOfSelectedLettersToDisplay);
            Assert.Equal(3, viewModel.SelectedAutoSlideDelay);
        }

        [Fact]
        public void DeletingAllRecordingsAsksFirst()
        {
            SaveRecordingOf("A");
            SaveRecordingOf("B");

            Answer("Cancel\n");
            OnUiThread(() => App.SettingsViewModel.DeleteAllRecordingsCommand.Execute(null));
            Assert.Equal(2, Store.GetFileNames("data/*.dat").Length);
            Assert.Equal(2, Store.GetFileNames("recordings/*.wav").Length);

            Answer("OK\n");
            OnUiThread(() => App.SettingsViewModel.DeleteAllRecordingsCommand.Execute(null));
            Assert.Empty(Store.GetFileNames("data/*"));
            Assert.Empty(Store.GetFileNames("recordings/*"));
        }

        [Fact]
        public void TheLettersSliderLabelShowsThatLetterOfTheSelectedLanguage()
        {
            App.SettingsViewModel.SelectedLanguage = App.SettingsViewModel.Languages.Single(x => x.Name == "Swedish");

            // The converter reads the selected language, so slider value 27.0 gives Swedish's 27th
            // letter, Å, the first after its 26 shared with English.
            Assert.Equal('Å', new NumberToLetterConverter().Convert(27.0, typeof(string), null, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// What LearnItemsView's tap on a letter does.
        /// </summary>
        private static void Tap()
        {
            OnUiThread(() =>
                {
                    // A tap plays only when no recording is running.
                    if (App.LearnItemsViewModel.IsRecording == false)
                        App.LearnItemsViewModel.PlayRecordingCommand.Execute(null);
                });
        }

        private static byte[] ReadFile(string path)
        {
            // The whole stored file is read into an array sized to its length. ReadExactly throws
            // if the stream ends early.
            using (var file = Store.OpenFile(path, FileMode.Open))
            {
                var bytes = new byte[file.Length];
                file.ReadExactly(bytes);
                return bytes;
            }
        }
    }
}
