// Stand-in for the POS client's WPF kit: the command that empties a text box and gives it the focus.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLin.UIKit.Commands
{
    public class ClearTextBoxCommand : ICommand
    {
        private readonly TextBox textBox;

        public ClearTextBoxCommand(TextBox textBox)
        {
            this.textBox = textBox;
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
            textBox.Text = "";
            Keyboard.Focus(textBox);
        }
    }
}
