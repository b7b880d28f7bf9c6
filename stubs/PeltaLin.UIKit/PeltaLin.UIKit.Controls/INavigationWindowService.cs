// Stand-in for the POS client's WPF kit: the window a page is shown in, as the page sees it.
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public interface INavigationWindowService
    {
        Window CurrentWindow { get; }

        void CloseWindow();

        bool IsWindowClosed();

        /// <summary>Shows a page in a child window of this one (modal when isDialog).</summary>
        void ShowChildWindow(Page page, bool isDialog);
    }
}
