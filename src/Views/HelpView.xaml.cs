/*
 * Help page whose two buttons either open the phone's e-mail composer with a preset recipient and
 * subject or move to the credits page.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace MyFirstLetters.Views
{
    public partial class HelpView : PhoneApplicationPage
    {
        private const string VIEWS_FOLDER_NAME = "/Views";
        private const string CREDITS_PAGE = "/CreditsView.xaml";

        public HelpView()
        {
            InitializeComponent();
        }

        private void btnMail_Click(object sender, RoutedEventArgs e)
        {
            var emailComposeTask = new EmailComposeTask
            {
                To = "contact@letters.example",
                Subject = "MyFirstLetters Windows Phone Application"
            };

            // Show only opens the composer; the user still writes and sends the message.
            emailComposeTask.Show();
        }

        private void btnCredits_Click(object sender, RoutedEventArgs e)
        {
            // The two constants join into the relative path /Views/CreditsView.xaml.
            NavigationService.Navigate(new Uri(VIEWS_FOLDER_NAME + CREDITS_PAGE, UriKind.Relative));
        }
    }
}
