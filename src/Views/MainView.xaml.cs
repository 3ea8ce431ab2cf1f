/*
 * Code-behind for the start page: buttons navigate to the learning, settings and help pages under
 * /Views, and a purchase button shows the marketplace details. Each button's image switches
 * between focused and unfocused icons as focus changes. The settings button opens on a single tap
 * or on a double tap depending on DoubleTapForSettings, and the other gesture is ignored.
 * Navigating in and out toggles the shared main view model's IsActive flag, and arriving binds it
 * as DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using MyFirstLetters.ViewModels;

namespace MyFirstLetters.Views
{
    public partial class MainView : PhoneApplicationPage
    {
        /// <summary>
        /// Page paths join this folder with a page name, e.g. "/Views/SettingsView.xaml".
        /// </summary>
        private const string VIEWS_FOLDER_NAME = "/Views";
        private const string LEARNING_ITEM_PAGE = "/LearnItemsView.xaml";
        private const string SETTINGS_PAGE = "/SettingsView.xaml";
        private const string HELP_PAGE = "/HelpView.xaml";

        private readonly MarketplaceDetailTask _marketPlaceDetailTask;

        public MainView()
        {
            _marketPlaceDetailTask = new MarketplaceDetailTask();
            InitializeComponent();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri(VIEWS_FOLDER_NAME + LEARNING_ITEM_PAGE, UriKind.Relative));
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // In double-tap mode a single tap does nothing, so only btnSettings_DoubleTap
            // navigates.
            if (App.Settings.DoubleTapForSettings)
                return;

            NavigationService.Navigate(new Uri(VIEWS_FOLDER_NAME + SETTINGS_PAGE, UriKind.Relative));
        }

        /// <summary>
        /// Sets the focused icon itself because btnSettings_GotFocus skips it in double-tap mode.
        /// </summary>
        private void btnSettings_DoubleTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            if (!App.Settings.DoubleTapForSettings)
                return;

            ((Image)btnSettings.Content).Source = new BitmapImage(new Uri("/Icons/settingsbutton_focused.png", UriKind.Relative));
            NavigationService.Navigate(new Uri(VIEWS_FOLDER_NAME + SETTINGS_PAGE, UriKind.Relative));
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri(VIEWS_FOLDER_NAME + HELP_PAGE, UriKind.Relative));
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // The view model is shared through App and marked active while this page is shown.
            App.MainViewModel.IsActive = true;
            DataContext = App.MainViewModel;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Cleared on leaving so the shared view model knows the page is no longer shown.
            App.MainViewModel.IsActive = false;
            base.OnNavigatingFrom(e);
        }

        private void btnStart_LostFocus(object sender, RoutedEventArgs e)
        {
            ((Image)btnStart.Content).Source = new BitmapImage(new Uri("/Icons/startbutton_unfocused_green.png", UriKind.Relative));
        }

        private void btnStart_GotFocus(object sender, RoutedEventArgs e)
        {
            ((Image)btnStart.Content).Source = new BitmapImage(new Uri("/Icons/startbutton_focused_green.png", UriKind.Relative));
        }

        private void btnSettings_GotFocus(object sender, RoutedEventArgs e)
        {
            // In double-tap mode focus alone does not highlight the button; the double-tap handler
            // sets the icon.
            if (App.Settings.DoubleTapForSettings)
                return;

            ((Image)btnSettings.Content).Source = new BitmapImage(new Uri("/Icons/settingsbutton_focused.png", UriKind.Relative));
        }

        private void btnSettings_LostFocus(object sender, RoutedEventArgs e)
        {
            ((Image)btnSettings.Content).Source = new BitmapImage(new Uri("/Icons/settingsbutton_unfocused.png", UriKind.Relative));
        }

        private void btnHelp_GotFocus(object sender, RoutedEventArgs e)
        {
            ((Image)btnHelp.Content).Source = new BitmapImage(new Uri("/Icons/helpbutton_focused.png", UriKind.Relative));
        }

        private void btnHelp_LostFocus(object sender, RoutedEventArgs e)
        {
            ((Image)btnHelp.Content).Source = new BitmapImage(new Uri("/Icons/helpbutton_unfocused.png", UriKind.Relative));
        }

        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            // Shows the marketplace details through the task created in the constructor.
            _marketPlaceDetailTask.Show();
        }
    }
}
