/*
 * Exposes App.IsTrial to the main page's bindings and holds no state.
 */
namespace MyFirstLetters.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {
        }

        public bool IsTrial
        {
            get { return App.IsTrial; }
        }
    }
}
