// Stand-in for the POS client's WPF kit: shows a page in a window of its own (plain: a WindowEx sized to the page).
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public class NavigationWindowService : INavigationWindowService
    {
        private bool closed;

        private NavigationWindowService(Window window)
        {
            CurrentWindow = window;
            window.Closed += (sender, e) => closed = true;
        }

        public Window CurrentWindow { get; }

        public void CloseWindow()
        {
            if (!closed)
            {
                CurrentWindow.Close();
            }
        }

        public bool IsWindowClosed()
        {
            return closed;
        }

        /// <summary>Shows the page as a modal window over owner; returns the window's DialogResult once it has closed.</summary>
        public static bool? ShowDialogWindow(WindowPage page, Window owner, out INavigationWindowService navigationWindowService)
        {
            var window = new WindowEx
            {
                Title = page.Title,
                Content = page,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            if (owner != null && owner.IsLoaded)
            {
                window.Owner = owner;
            }
            var service = new NavigationWindowService(window);
            navigationWindowService = service;
            page.NavigationWindowService = service;
            page.CurrentWindow = window;
            return window.ShowDialog();
        }
    }
}
