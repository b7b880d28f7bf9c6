// Stand-in for the POS client's WPF kit: the client's message box (here WPF's own), with its buttons and results.
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel,
        YesNo
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button = MessageBoxButton.OK)
        {
            var wpfButton = button == MessageBoxButton.OKCancel ? System.Windows.MessageBoxButton.OKCancel
                          : button == MessageBoxButton.YesNo ? System.Windows.MessageBoxButton.YesNo
                          : System.Windows.MessageBoxButton.OK;
            var result = owner != null ? System.Windows.MessageBox.Show(owner, messageText, caption, wpfButton)
                                       : System.Windows.MessageBox.Show(messageText, caption, wpfButton);
            switch (result)
            {
                case System.Windows.MessageBoxResult.OK: return MessageBoxResult.OK;
                case System.Windows.MessageBoxResult.Cancel: return MessageBoxResult.Cancel;
                case System.Windows.MessageBoxResult.Yes: return MessageBoxResult.Yes;
                case System.Windows.MessageBoxResult.No: return MessageBoxResult.No;
                default: return MessageBoxResult.None;
            }
        }

        /// <summary>OK and Cancel, with the client's texts for the two buttons (WPF's box shows its own).</summary>
        public static MessageBoxResult OKCancelShow(Window owner, string messageText, string caption, string okText, string cancelText)
        {
            return Show(owner, messageText, caption, MessageBoxButton.OKCancel);
        }

        public static MessageBoxResult OKShow(Window owner, string messageText, string caption)
        {
            return Show(owner, messageText, caption, MessageBoxButton.OK);
        }
    }
}
