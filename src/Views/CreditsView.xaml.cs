/*
 * Credits page that only loads its layout from XAML.
 */
using Microsoft.Phone.Controls;

namespace MyFirstLetters.Views
{
    public partial class CreditsView : PhoneApplicationPage
    {
        public CreditsView()
        {
            InitializeComponent();
        }
    }
}
