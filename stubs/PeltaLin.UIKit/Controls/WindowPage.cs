// Stand-in for the POS client's WPF kit: a page shown inside the client's navigation window.
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class WindowPage : Page
    {
        public WindowPage()
        {
            Loaded += (s, e) => OnLoaded();
        }

        /// <summary>The window service showing this page; set before the page is shown.</summary>
        public INavigationWindowService NavigationWindowService { get; set; }

        public Window CurrentWindow
        {
            get { return NavigationWindowService?.CurrentWindow; }
        }

        protected virtual void OnLoaded()
        {
        }
    }
}
