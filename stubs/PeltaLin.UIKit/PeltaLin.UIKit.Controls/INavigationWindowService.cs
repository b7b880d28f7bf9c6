// Stand-in for the POS client's WPF kit: the handle a page gets on the window it is shown in.
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public interface INavigationWindowService
    {
        /// <summary>The window the page is shown in.</summary>
        Window CurrentWindow { get; }

        /// <summary>Closes the window; does nothing when it has closed already.</summary>
        void CloseWindow();

        bool IsWindowClosed();
    }
}
