using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading;
using MyFirstLetters.Model;
using MyFirstLetters.Utilities;
using MyFirstLetters.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyFirstLetters.Tests
{
    /// <summary>
    /// Starts the app as the host in stubs/ does, on clean isolated storage, with standard output
    /// captured, and runs the steps of the pages' code-behind on the UI thread.
    /// </summary>
    public abstract class PhoneAppTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        private App _app;

        protected PhoneAppTest()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
            Console.SetOut(Output);
            Answer("");
            _app = Program.Start();
        }

        public void Dispose()
        {
            Program.Close(_app);
            Environment.SetEnvironmentVariable("MICROPHONE_INPUT", null);
        }

        protected App RunningApp
        {
            get { return _app; }
        }

        protected static IsolatedStorageFile Store
        {
            get { return IsolatedStorageFile.GetUserStoreForApplication(); }
        }

        protected void Restart()
        {
            Program.Close(_app);
            _app = Program.Start();
        }

        /// <summary>
        /// The lines that the next message boxes read as the user's answers.
        /// </summary>
        protected static void Answer(string lines)
        {
            Console.SetIn(new StringReader(lines));
        }

        protected static void OnUiThread(Action action)
        {
            Program.OnUiThread(action);
        }

        protected static void WaitFor(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "Timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// What LearnItemsView.OnNavigatedTo does.
        /// </summary>
        protected static LearnItemsViewModel ArriveAtLearnItems()
        {
            OnUiThread(() =>
                {
                    App.LearnItemsViewModel.IsActive = true;
                    App.LoadRecordings();
                    App.LearnItemsViewModel.CreateLearnItems();
                });
            return App.LearnItemsViewModel;
        }

        protected static void SetPurchased()
        {
            typeof(App).GetField("_isTrial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// Saves a tenth of a second of silence as the letter's recording, as the recorder and
        /// App.DataHandler store it.
        /// </summary>
        protected static void SaveRecordingOf(string letter)
        {
            var wavePath = "recordings/" + letter + "_English.wav";
            using (var file = Store.CreateFile(wavePath))
            {
                WaveHeaderWriter.WriteHeader(file, 3200, 1, 16000);
                file.Write(new byte[3200], 0, 3200);
            }
            App.DataHandler.SaveRecording(new RecordingDetails { FilePath = wavePath }, letter + "_English");
        }
    }
}
