/*
 * Declares a view model with no members of its own, only what ViewModelBase provides.
 */
namespace MyFirstLetters.ViewModels
{
    public class HelpViewModel : ViewModelBase
    {
    }
}
