// Stand-in for the POS client's WPF kit: shows a page in a window of its own.
using System;
using System.Windows;
using System.Windows.Interop;
using PeltaLin.Domain.Events;

namespace PeltaLin.UIKit.Controls
{
    public class NavigationWindowService : INavigationWindowService
    {
        private bool isClosed;

        private NavigationWindowService(Window window)
        {
            CurrentWindow = window;
            window.Closed += (sender, e) => isClosed = true;
        }

        public Window CurrentWindow { get; }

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

        /// <summary>Shows the page in a window owned by this one (modal here either way).</summary>
        public void ShowChildWindow(WindowPage page, bool isModal)
        {
            INavigationWindowService child;
            ShowDialogWindow(page, CurrentWindow, out child);
        }

        /// <summary>Shows the page in a modal window owned by the owner window; returns the window's result.</summary>
        public static bool? ShowDialogWindow(WindowPage page, Window owner, out INavigationWindowService navigationWindowService)
        {
            return ShowDialogWindow(page, owner, IntPtr.Zero, out navigationWindowService);
        }

        /// <summary>Shows the page in a modal window owned by the window the module's event names.</summary>
        public static bool? ShowDialogWindow(WindowPage page, ModuleArgs moduleArgs, out INavigationWindowService navigationWindowService)
        {
            return ShowDialogWindow(page, moduleArgs?.OwnerWindow, moduleArgs?.OwnerHandle ?? IntPtr.Zero, out navigationWindowService);
        }

        private static bool? ShowDialogWindow(WindowPage page, Window owner, IntPtr ownerHandle, out INavigationWindowService navigationWindowService)
        {
            var window = new Window
            {
                Content = page,
                Title = page.Title,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner != null || ownerHandle != IntPtr.Zero ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            if (owner != null)
            {
                window.Owner = owner;
            }
            else if (ownerHandle != IntPtr.Zero)
            {
                new WindowInteropHelper(window).Owner = ownerHandle;
            }
            var service = new NavigationWindowService(window);
            page.NavigationWindowService = service;
            navigationWindowService = service;
            return window.ShowDialog();
        }
    }
}
