/*
 * ICommand adapter that forwards Execute and CanExecute to delegates. Without a
 * CanExecuteDelegate, the command is always enabled.
 */
using System;
using System.Windows.Input;

namespace ReportGetterApp
{
    public class RelayCommand : ICommand
    {
        public Predicate<object> CanExecuteDelegate { get; set; }
        public Action<object> ExecuteDelegate { get; set; }
        public RelayCommand(Action<object> action)
        {
            this.ExecuteDelegate = action;
        }

        /// <summary>
        /// Subscribes through CommandManager.RequerySuggested, so WPF re-queries CanExecute on its
        /// own input events.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (CanExecuteDelegate != null)
                return CanExecuteDelegate(parameter);
            return true;
        }

        public void Execute(object parameter)
        {
            ExecuteDelegate?.Invoke(parameter);
        }
    }
}
