/*
 * Base class that gives models INotifyPropertyChanged support through one protected helper that
 * raises PropertyChanged by property name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MyFirstLetters.Model
{
    [DataContractAttribute]
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Skips raising when no handler is attached, since invoking a null event would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
