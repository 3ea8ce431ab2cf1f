/*
 * Binds the shared settings view model while the page is shown and writes App.Settings to storage
 * when the page is left.
 */
using Microsoft.Phone.Controls;

namespace MyFirstLetters.Views
{
    public partial class SettingsView : PhoneApplicationPage
    {
        public SettingsView()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            App.SettingsViewModel.IsActive = true;
            DataContext = App.SettingsViewModel;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            App.SettingsViewModel.IsActive = false;
            // The view model edits App.Settings in place, so leaving this page is where those
            // edits are persisted.
            App.DataHandler.SaveSettings(App.Settings);
            base.OnNavigatedFrom(e);
        }
    }
}
