// Stand-in for the POS client's WPF kit: its message box (the system message box, with the kit's button texts as
// the message's choices).
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2
    }

    public static class MessageBox
    {
        public static MessageBoxResult OKCancelShow(Window owner, string message, string title, string okText, string cancelText)
        {
            var text = message + "\n\n" + okText + " / " + cancelText;
            var result = owner == null
                ? System.Windows.MessageBox.Show(text, title, MessageBoxButton.OKCancel)
                : System.Windows.MessageBox.Show(owner, text, title, MessageBoxButton.OKCancel);
            return result == System.Windows.MessageBoxResult.OK ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }

        public static MessageBoxResult OKShow(Window owner, string message, string title)
        {
            if (owner == null)
            {
                System.Windows.MessageBox.Show(message, title);
            }
            else
            {
                System.Windows.MessageBox.Show(owner, message, title);
            }
            return MessageBoxResult.OK;
        }
    }
}
