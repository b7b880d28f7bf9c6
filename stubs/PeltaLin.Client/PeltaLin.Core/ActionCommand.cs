// Stand-in for the POS client (PosTouch): a command that runs an action, always executable.
using System;

namespace PeltaLin.Core
{
    public class ActionCommand : IViewCommand
    {
        private readonly Action<object> action;

        public ActionCommand(Action action)
        {
            this.action = parameter => action();
        }

        public ActionCommand(Action<object> action)
        {
            this.action = action;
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
            action(parameter);
        }
    }
}
