/*
 * Base for the view models, raising PropertyChanged by name and carrying the IsActive flag the
 * views set on navigation.
 */
using System.ComponentModel;

namespace MyFirstLetters.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the handler first avoids a null call if the last subscriber leaves between
            // check and call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsActive { get; set; }
    }
}
