// Stand-in for the POS client's WPF kit: the window that shows a page, as the page sees it.
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public interface INavigationWindowService
    {
        Window CurrentWindow { get; }

        void CloseWindow();

        bool IsWindowClosed();

        /// <summary>Shows a page in a child window of this one.</summary>
        void ShowChildWindow(WindowPage page, bool isModal);
    }
}
