// Stand-in for the POS client's WPF kit: shows a page in a window of its own (a plain window holding the page).
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class NavigationWindowService : INavigationWindowService
    {
        private bool isClosed;

        private NavigationWindowService(Page page, Window owner)
        {
            CurrentWindow = new Window
            {
                Content = page,
                Title = page.Title,
                Owner = owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            CurrentWindow.Closed += (s, e) => isClosed = true;
            if (page is WindowPage windowPage)
            {
                windowPage.NavigationWindowService = this;
            }
        }

        public Window CurrentWindow { get; private set; }

        /// <summary>Shows the page in a modal window over the owner; returns the window's DialogResult.</summary>
        public static bool? ShowDialogWindow(Page page, Window owner, out INavigationWindowService navigationWindowService)
        {
            var service = new NavigationWindowService(page, owner);
            navigationWindowService = service;
            return service.CurrentWindow.ShowDialog();
        }

        /// <summary>Shows the page in a window that does not block.</summary>
        public static INavigationWindowService ShowWindow(Page page, Window owner)
        {
            var service = new NavigationWindowService(page, owner);
            service.CurrentWindow.Show();
            return service;
        }

        public void CloseWindow()
        {
            if (!isClosed)
            {
                CurrentWindow.Close();
            }
        }

        public bool IsWindowClosed()
        {
            return isClosed;
        }

        public void ShowChildWindow(Page page, bool isDialog)
        {
            var child = new NavigationWindowService(page, CurrentWindow);
            if (isDialog)
            {
                child.CurrentWindow.ShowDialog();
            }
            else
            {
                child.CurrentWindow.Show();
            }
        }
    }
}
