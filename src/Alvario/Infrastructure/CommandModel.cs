using System;
using System.Windows.Input;

namespace Alvario.Infrastructure
{
    /// <summary>
    /// A command that can always run and hands its parameter to the action.
    /// </summary>
    public class CommandModel : ICommand
    {
        private readonly Action<object> _execute;

        public CommandModel(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
