// Stand-in for the POS client (PosTouch): a command that runs a delegate, always executable.
using System;

namespace PeltaLin.Core
{
    public class ActionCommand : IViewCommand
    {
        private readonly Action<object> action;

        public ActionCommand(Action<object> action)
        {
            this.action = action;
        }

        public ActionCommand(Action action)
        {
            this.action = o => action();
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action(parameter);
        }
    }
}
