// Stand-in for the POS client's WPF kit: a page shown inside the client's navigation window.
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class WindowPage : Page
    {
        public WindowPage()
        {
            Loaded += (sender, e) => OnLoaded();
            Unloaded += (sender, e) => OnUnloaded();
        }

        /// <summary>The window service that shows this page; set when the page is shown.</summary>
        public INavigationWindowService NavigationWindowService { get; set; }

        public Window CurrentWindow
        {
            get { return NavigationWindowService?.CurrentWindow ?? Window.GetWindow(this); }
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnUnloaded()
        {
        }
    }
}
