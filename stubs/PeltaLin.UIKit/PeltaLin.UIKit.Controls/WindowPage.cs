// Stand-in for the POS client's WPF kit: a page shown inside the client's navigation window.
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    /// <summary>A page that NavigationWindowService shows in a window of its own; OnLoaded/OnUnloaded follow the page's Loaded/Unloaded.</summary>
    public class WindowPage : Page
    {
        private Window currentWindow;

        public WindowPage()
        {
            Loaded += (sender, e) => OnLoaded();
            Unloaded += (sender, e) => OnUnloaded();
        }

        /// <summary>The service of the window this page is shown in; set before the window opens.</summary>
        public INavigationWindowService NavigationWindowService { get; set; }

        /// <summary>The window this page is shown in.</summary>
        public Window CurrentWindow
        {
            get { return currentWindow ?? NavigationWindowService?.CurrentWindow ?? Window.GetWindow(this); }
            set { currentWindow = value; }
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnUnloaded()
        {
        }
    }
}
