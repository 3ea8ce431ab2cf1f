/*
 * Backs the settings page by reading and writing the shared App.Settings object directly, so
 * changes reach other view models at once and are persisted when the settings page is left. It
 * adds derived values for bindings: the auto-slide delay choices, the selected language resolved
 * against SupportedLanguages, and the alphabet size. Changing the language also caps the letter
 * count at the new alphabet's size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MyFirstLetters.Model;
using WindowsPhone.Foundation.Commanding;

namespace MyFirstLetters.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        private readonly DelegateCommand _deleteAllRecordingsCommand;
        private IEnumerable<int> _autoSlideDelaySeconds;

        public SettingsViewModel()
        {
            CreateAutoSlideDelaySeconds();
            _deleteAllRecordingsCommand = new DelegateCommand(OnDeleteAllRecordingsCommand, x => true);
        }

        public ICommand DeleteAllRecordingsCommand
        {
            get { return _deleteAllRecordingsCommand; }
        }

        /// <summary>
        /// Returns the live shared instance, so edits through this view model change it in place.
        /// </summary>
        public Model.Settings Settings
        {
            get { return App.Settings; }
        }

        public IEnumerable<int> AutoSlideDelaySeconds
        {
            get { return _autoSlideDelaySeconds; }
            private set
            {
                _autoSlideDelaySeconds = value;
                NotifyPropertyChanged("AutoSlideDelaySeconds");
            }
        }

        /// <summary>
        /// Wraps the settings property to add change notification, which the plain Settings model
        /// does not raise.
        /// </summary>
        public int SelectedAutoSlideDelay
        {
            get { return Settings.SlideDelay; }
            set
            {
                Settings.SlideDelay = value;
                NotifyPropertyChanged("SelectedAutoSlideDelay");
            }
        }

        public int NumberOfSelectedLettersToDisplay
        {
            get { return Settings.NumberOfLettersToDisplay; }
            set
            {
                Settings.NumberOfLettersToDisplay = value;
                NotifyPropertyChanged("NumberOfSelectedLettersToDisplay");
            }
        }

        public IEnumerable<Language> Languages
        {
            get { return SupportedLanguages.Languages; }
        }

        public Language SelectedLanguage
        {
            get
            {
                // With no saved language, the first supported entry is shown.
                if (Settings.Language == null)
                    return SupportedLanguages.Languages.ElementAt(0);

                // Matching by Name returns the instance from Languages, so a deserialized Language
                // selects the right list item; a name absent from the list makes Single throw.
                return SupportedLanguages.Languages.Single(x => x.Name == Settings.Language.Name);
            }
            set
            {
                // The cap below, e.g. a count of 30 with a 26-letter alphabet becomes 26 while 10
                // stays 10, keeps CreateLearnItems from reading past the alphabet.
                Settings.Language = value;
                //If increased numbers of letters needed reset to maximum
                NumberOfSelectedLettersToDisplay = NumberOfSelectedLettersToDisplay > value.Alphabet.Count()
                                                       ? value.Alphabet.Count()
                                                       : NumberOfSelectedLettersToDisplay;
                NotifyPropertyChanged("SelectedLanguage");
                // Notified because its getter reads SelectedLanguage, which just changed.
                NotifyPropertyChanged("NumberOfLettersInAlphabet");
            }
        }

        public int NumberOfLettersInAlphabet
        {
            get { return SelectedLanguage.Alphabet.Count(); }
        }

        public bool IsPurchasedVersion
        {
            get { return !App.IsTrial; }
        }

        private void CreateAutoSlideDelaySeconds()
        {
            // Choices in whole seconds for SlideDelay.
            AutoSlideDelaySeconds = new List<int> {1, 2, 3, 4, 5};
        }

        private void OnDeleteAllRecordingsCommand(object obj)
        {
            var result = MessageBox.Show("This will delete all stored recordings. Are you sure you want to proceed?",
                                         "Warning", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.Cancel)
                return;

            // Runs only after the user confirms with OK.
            App.DataHandler.DeleteAllData();
        }
    }
}
