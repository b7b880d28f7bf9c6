// Stand-in for the POS client's WPF kit: its message box (plain: the WPF message box) with its own button and result enums.
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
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
        /// <summary>owner is the window to show over (a Window, or null for none).</summary>
        public static MessageBoxResult Show(object owner, string message, string caption, MessageBoxButton button = MessageBoxButton.OK)
        {
            var window = owner as Window;
            var wpfButton = (System.Windows.MessageBoxButton)(int)button;
            var result = window != null
                ? System.Windows.MessageBox.Show(window, message ?? "", caption ?? "", wpfButton)
                : System.Windows.MessageBox.Show(message ?? "", caption ?? "", wpfButton);
            switch (result)
            {
                case System.Windows.MessageBoxResult.OK:
                    return MessageBoxResult.OK;
                case System.Windows.MessageBoxResult.Cancel:
                    return MessageBoxResult.Cancel;
                case System.Windows.MessageBoxResult.Yes:
                    return MessageBoxResult.Yes;
                case System.Windows.MessageBoxResult.No:
                    return MessageBoxResult.No;
                default:
                    return MessageBoxResult.None;
            }
        }

        public static MessageBoxResult OKShow(object owner, string message, string caption)
        {
            return Show(owner, message, caption, MessageBoxButton.OK);
        }

        /// <summary>The plain box keeps its own OK/Cancel captions; okText and cancelText are not shown.</summary>
        public static MessageBoxResult OKCancelShow(object owner, string message, string caption, string okText = null, string cancelText = null)
        {
            return Show(owner, message, caption, MessageBoxButton.OKCancel);
        }
    }
}
