/*
 * Wraps an execute delegate and an optional predicate as a bindable ICommand. CanExecuteChanged is
 * forwarded to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own input
 * triggers or after CommandManager.InvalidateRequerySuggested is called.
 */
using System;
using System.Windows.Input;

namespace DraraDor.Utils.Mvvm
{
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
