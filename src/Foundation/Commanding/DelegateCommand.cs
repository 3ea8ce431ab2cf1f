/*
 * Implements ICommand by passing each CanExecute and Execute call, with its parameter, to the two
 * delegates given to the constructor. Bindings learn that CanExecute may have changed only when
 * RaiseCanExecuteChanged is called; nothing else raises the event.
 */
using System;
using System.Windows.Input;

namespace WindowsPhone.Foundation.Commanding
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            // The handler is read into a local so the null check and the call use the same value.
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
