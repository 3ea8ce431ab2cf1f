/*
 * Drives the letter-learning page: it builds the letter list from the current settings, tracks the
 * letter on screen, and records, plays and deletes one voice recording per letter and language. A
 * recording starts through a command, a five-second DispatcherTimer stops it, and the recorder's
 * completion event saves it through App.DataHandler. Setting CurrentLearnItem while auto-slide is
 * on and the view model is active starts a thread that plays the recording, waits, then moves to
 * the next letter on the UI thread, chaining through the same setter. CreateLearnItems must run
 * before the current item or commands are used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MyFirstLetters.Model;
using MyFirstLetters.Utilities;
using WindowsPhone.Foundation.Commanding;

namespace MyFirstLetters.ViewModels
{
    public class LearnItemsViewModel : ViewModelBase
    {
        /// <summary>
        /// Letters shown in the trial version, in place of the NumberOfLettersToDisplay setting.
        /// </summary>
        private const int NUMBER_OF_LEARNITEMS_TRIAL = 5;
        /// <summary>
        /// Upper bound on one recording; the timer stops the recorder after this many seconds.
        /// </summary>
        private const int RECORDING_LENGTH_IN_SECONDS = 5;
        /// <summary>
        /// Folder prefix of a recording's SourceFileName, used when matching saved recordings to
        /// letters.
        /// </summary>
        private const string DATA_CATALOG = "data/";

        private readonly Recorder _recorder;
        private readonly DispatcherTimer _dispatcherTimer;
        /// <summary>
        /// True while an auto-slide chain runs; CanRedoAutoSlide offers a restart only when this is
        /// false and auto-slide is on.
        /// </summary>
        private bool _isAutoSliding;
        private readonly DelegateCommand _playRecordingCommand;
        private readonly DelegateCommand _startRecordingCommand;
        private readonly DelegateCommand _stopRecordingCommand;
        private readonly DelegateCommand _deleteRecordingCommand;
        private readonly DelegateCommand _redoAutoSlideCommand;
        private IEnumerable<LearnItem> _learnItems;
        private LearnItem _currentLearnItem;

        public LearnItemsViewModel()
        {
            _recorder = new Recorder();
            _recorder.RecordingComplete += RecorderOnRecordingComplete;

            // Each can-execute check reads live state, so NotifyRecordingCommands must raise
            // CanExecuteChanged whenever that state moves.
            _startRecordingCommand = new DelegateCommand(OnStartRecordingCommand, x => CanRecord);
            _stopRecordingCommand = new DelegateCommand(OnStopRecordingCommand, x => IsRecording);
            _playRecordingCommand = new DelegateCommand(OnPlayRecordingCommand, x => CanPlayRecording);
            _deleteRecordingCommand = new DelegateCommand(OnDeleteRecordingCommand, x => CanDeleteRecording);
            _redoAutoSlideCommand = new DelegateCommand(OnRedoAutoSlideCommand, x => true);

            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Tick += dispatcherTimer_Tick;
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, RECORDING_LENGTH_IN_SECONDS);
        }

        /// <summary>
        /// Fires a fixed time after a recording starts and stops it through the same path as the
        /// stop button.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            OnStopRecordingCommand(null);
            _dispatcherTimer.Stop();
        }

        public ICommand PlayRecordingCommand
        {
            get { return _playRecordingCommand; }
        }

        public ICommand StartRecordingCommand
        {
            get { return _startRecordingCommand; }
        }

        public ICommand StopRecordingCommand
        {
            get { return _stopRecordingCommand; }
        }

        public ICommand DeleteRecordingCommand
        {
            get { return _deleteRecordingCommand; }
        }

        public ICommand RedoAutoSlidingCommand
        {
            get { return _redoAutoSlideCommand; }
        }

        #region Recording handling

        public bool CanRecord
        {
            get { return !App.Settings.LockRecordings; }
        }

        public bool CanDeleteRecording
        {
            get { return (!IsRecording && CurrentLearnItem != null && !App.Settings.LockRecordings) && CurrentLearnItem.HasRecording; }
        }

        public bool CanSwipe
        {
            // Swiping is blocked while recording and while auto-slide controls the current letter.
            get { return (!App.Settings.AutoSlide && !IsRecording); }
        }

        public bool CanPlayRecording
        {
            get { return (!IsRecording && CurrentLearnItem != null && CurrentLearnItem.HasRecording); }
        }

        public bool IsRecording
        {
            get { return _recorder.IsRecording; }
        }

        public bool CanRedoAutoSlide
        {
            get { return !_isAutoSliding && App.Settings.AutoSlide; }
        }

        public bool IsRecordingFeaturesAllowed
        {
            get { return !App.Settings.AutoSlide; }
        }

        /// <summary>
        /// Asks before replacing an existing recording; the new one is keyed by letter and
        /// language, e.g. "A_English", the same key used to save it once recording completes.
        /// </summary>
        private void OnStartRecordingCommand(object obj)
        {
            if (CurrentLearnItem.HasRecording)
            {
                var result = MessageBox.Show("This will overwrite existing recording. Are you sure you want to proceed?", "Warning",
                                             MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                    return;
            }

            CurrentLearnItem.Recording = _recorder.Start(CurrentLearnItem.Text + "_" + LanguageInFileNames);
            NotifyPropertyChanged("CanSwipe");
            _dispatcherTimer.Start();
            NotifyRecordingCommands();
        }

        private void OnStopRecordingCommand(object obj)
        {
            // The timer is stopped first so a manual stop leaves no pending tick that would cut
            // short a later recording.
            _dispatcherTimer.Stop();
            _recorder.Stop();
        }

        private void OnPlayRecordingCommand(object obj)
        {
            // Ignored in auto-slide mode, where the slide thread already plays each recording.
            if (App.Settings.AutoSlide)
                return;

            _recorder.Play(CurrentLearnItem.Recording);
            NotifyRecordingCommands();
        }

        private void OnDeleteRecordingCommand(object obj)
        {
            var result = MessageBox.Show("This will delete existing recording. Are you sure you want to proceed?", "Warning",
                                         MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.Cancel)
                return;

            // Both the source file and the file path are removed before the item drops its
            // recording.
            App.DataHandler.DeleteFile(CurrentLearnItem.Recording.SourceFileName);
            App.DataHandler.DeleteFile(CurrentLearnItem.Recording.FilePath);

            CurrentLearnItem.Recording = null;
            NotifyRecordingCommands();
        }

        /// <summary>
        /// Restarts auto-slide from the first letter; the CurrentLearnItem setter starts the chain
        /// again.
        /// </summary>
        private void OnRedoAutoSlideCommand(object obj)
        {
            CurrentLearnItem = LearnItems.First();
        }

        private void RecorderOnRecordingComplete(object sender, EventArgs eventArgs)
        {
            // Saves under the same key that OnStartRecordingCommand passed to the recorder.
            App.DataHandler.SaveRecording(CurrentLearnItem.Recording, CurrentLearnItem.Text + "_" + LanguageInFileNames);
            NotifyPropertyChanged("CanSwipe");
            NotifyRecordingCommands();
        }

        /// <summary>
        /// Bound buttons re-query their commands and the flags recompute, since all depend on the
        /// recorder and the current item.
        /// </summary>
        private void NotifyRecordingCommands()
        {
            _playRecordingCommand.RaiseCanExecuteChanged();
            _stopRecordingCommand.RaiseCanExecuteChanged();
            _deleteRecordingCommand.RaiseCanExecuteChanged();
            NotifyPropertyChanged("IsRecording");
            NotifyPropertyChanged("CanDeleteRecording");
        }

        #endregion

        #region LearningItems handling

        public IEnumerable<LearnItem> LearnItems
        {
            get { return _learnItems; }
            private set
            {
                _learnItems = value;
                NotifyPropertyChanged("LearnItems");
            }
        }

        public LearnItem CurrentLearnItem
        {
            get { return _currentLearnItem; }
            set
            {
                _currentLearnItem = value;
                NotifyPropertyChanged("CurrentLearnItem");
                NotifyRecordingCommands();

                // Auto-slide runs only when enabled and while the page is shown; once IsActive is
                // false, the next item set by a pending slide ends the chain here.
                if (!App.Settings.AutoSlide || !IsActive)
                {
                    _isAutoSliding = false;
                    NotifyPropertyChanged("CanRedoAutoSlide");
                    return;
                }

                _isAutoSliding = true;
                NotifyPropertyChanged("CanRedoAutoSlide");

                // The wait runs off the UI thread so the page stays responsive; e.g. a SlideDelay
                // of 3 sleeps 3000 ms after playback starts.
                var thread = new Thread(() =>
                                            {
                                                _recorder.Play(CurrentLearnItem.Recording);
                                                Thread.Sleep(App.Settings.SlideDelay * 1000);
                                                Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                    {
                                                        // Index equals position in LearnItems, so Index + 1
                                                        // is the next letter; with 5 letters, indexes 0 to
                                                        // 4, the chain ends after index 4 and clears
                                                        // _isAutoSliding so redo becomes available. Setting
                                                        // CurrentLearnItem here re-enters the setter and
                                                        // schedules the next slide.
                                                        if (CurrentLearnItem.Index < LearnItems.Max(x => x.Index))
                                                            CurrentLearnItem = LearnItems.ElementAt(CurrentLearnItem.Index + 1);
                                                        else
                                                        {
                                                            _isAutoSliding = false;
                                                        }

                                                        NotifyPropertyChanged("CanRedoAutoSlide");
                                                    }
                                                    );
                                            });
                thread.Start();

            }
        }

        public void CreateLearnItems()
        {
            var learnItems = new List<LearnItem>();
            // Takes the first N letters of the alphabet: 5 in trial, otherwise the configured
            // count, which the settings page caps at the alphabet length.
            for (int i = 0; i < (App.IsTrial ? NUMBER_OF_LEARNITEMS_TRIAL : App.Settings.NumberOfLettersToDisplay); i++)
            {
                learnItems.Add(
                    new LearnItem
                        {
                            Text = App.Settings.Language.Alphabet.ElementAt(i).ToString(CultureInfo.InvariantCulture),
                            Recording =
                                GetLearnItemRecording(App.Settings.Language.Alphabet.ElementAt(i).ToString(
                                    CultureInfo.InvariantCulture) + "_" + LanguageInFileNames)
                        });
            }

            // Ordering by a fresh Guid per item shuffles the list; ToList fixes that order so
            // later enumerations agree.
            LearnItems = App.Settings.Randomize ? learnItems.OrderBy(x => Guid.NewGuid()).ToList() : learnItems;
            for (int i = 0; i < learnItems.Count; i++)
            {
                // Index is assigned after shuffling so it matches each item's position, which
                // auto-slide relies on.
                LearnItems.ElementAt(i).Index = i;
            }

            CurrentLearnItem = LearnItems.First();
        }

        // A '/' in the language's name would point into a folder that doesn't exist.
        private static string LanguageInFileNames
        {
            // For example "Danish/Norwegian" becomes "Danish-Norwegian" in every recording key.
            get { return App.Settings.Language.Name.Replace('/', '-'); }
        }

        private static RecordingDetails GetLearnItemRecording(string partOfFileName)
        {
            if (App.Recordings == null)
                return null;

            // Builds the stored name, e.g. "data/A_English.dat"; gives null when no recordings are
            // loaded or none matches, while more than one match makes SingleOrDefault throw.
            return
                App.Recordings.SingleOrDefault(x => x.SourceFileName == DATA_CATALOG + partOfFileName + ".dat");
        }

        #endregion
    }
}
