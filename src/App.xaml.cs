/*
 * Starts the application and owns the shared view models, settings, recordings and data handler as
 * static members, along with the trial flag. The constructor creates the license checker and the
 * data handler before loading settings and recordings, because loading goes through the data
 * handler. Launching and activation refresh the trial flag, and activation reloads data only if
 * this instance has not loaded it. The root frame becomes the visual only after its first
 * navigation completes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using MyFirstLetters.Model;
using MyFirstLetters.Utilities;
using MyFirstLetters.ViewModels;

namespace MyFirstLetters
{
    public partial class App : Application
    {
        private bool _isDataLoaded;
        private static LicenseInformation _licenseInfo;

        /// <summary>
        /// Starts as true and changes only when CheckLicense runs on launch or activation.
        /// </summary>
        private static bool _isTrial = true;

        #region Public Properties
        public static bool IsTrial
        {
            get { return _isTrial; }
        }

        /// <summary>
        /// Each view model is created on first access and then shared by every page.
        /// </summary>
        public static MainViewModel MainViewModel { get { return _mainViewModel ?? (_mainViewModel = new MainViewModel()); } }
        private static MainViewModel _mainViewModel;

        public static SettingsViewModel SettingsViewModel { get { return _settingsViewModel ?? (_settingsViewModel = new SettingsViewModel()); } }
        private static SettingsViewModel _settingsViewModel;

        public static LearnItemsViewModel LearnItemsViewModel { get { return _learnItemsViewModel ?? (_learnItemsViewModel = new LearnItemsViewModel()); } }
        private static LearnItemsViewModel _learnItemsViewModel;

        public static HelpViewModel HelpViewModel { get { return _helpViewModel ?? (_helpViewModel = new HelpViewModel()); } }
        private static HelpViewModel _helpViewModel;

        public static Settings Settings { get { return _settings; } }
        private static Settings _settings;

        /// <summary>
        /// Each LoadRecordings call replaces this list rather than adding to it; pages also make
        /// that call.
        /// </summary>
        public static IEnumerable<RecordingDetails> Recordings { get { return _recordings; } }
        private static IEnumerable<RecordingDetails> _recordings;

        public static DataHandler DataHandler { get { return _dataHandler; } }
        private static DataHandler _dataHandler;

        #endregion

        #region Load Data

        public static void LoadRecordings()
        {
            _recordings = DataHandler.LoadRecordings();
        }

        public static void LoadSettings()
        {
            var settings = _dataHandler.LoadSettings();

            // With no saved settings, the defaults are a slide delay of 2, English, and 5 letters
            // for a trial or 10 otherwise. When this runs from the constructor, CheckLicense has
            // not run yet, so IsTrial is still true and the default is 5.
            if (settings == null)
                settings = new Settings { SlideDelay = 2, NumberOfLettersToDisplay = (IsTrial) ? 5 : 10, Language = new Language("English") };

            _settings = settings;
        }

        #endregion

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            // These two objects must exist before LoadData, which reads through _dataHandler.
            _licenseInfo = new LicenseInformation();
            _dataHandler = new DataHandler();
            LoadData();

            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            InitializePhoneApplication();

            // While a debugger is attached, the frame rate counter is off and idle detection is
            // disabled so the phone does not lock mid-session.
            if (Debugger.IsAttached)
            {
                Current.Host.Settings.EnableFrameRateCounter = false;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        #region Load data & License information

        private void LoadData()
        {
            LoadSettings();
            LoadRecordings();

            _isDataLoaded = true;
        }

        #endregion

        #region Application lifecycle

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            CheckLicense();
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            CheckLicense();
            // Data is loaded again only if this instance has not already done so.
            if (!_isDataLoaded)
                LoadData();
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        #endregion

        #region Error-handling

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger attached, this handler and the unhandled-exception handler do
            // nothing.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        #endregion

        #region Misc helper methods

        private bool _phoneApplicationInitialized;
        private void InitializePhoneApplication()
        {
            // This guard makes sure the frame is created and hooked only once.
            if (_phoneApplicationInitialized) return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            _phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {

            // The frame is shown only once the first page has navigated into it.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void CheckLicense()
        {
            // Asks the Marketplace license API whether the app runs as a trial.
            _isTrial = _licenseInfo.IsTrial();
        }

        #endregion
    }
}
