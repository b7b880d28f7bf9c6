// Stand-in for the POS client's WPF kit: the bar with a window's state buttons; its close button raises a routed
// event that bubbles to the page.
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class WindowStateButtonBar : StackPanel
    {
        public static readonly RoutedEvent CloseButtonClickEvent = EventManager.RegisterRoutedEvent(
            "CloseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowStateButtonBar));

        public WindowStateButtonBar()
        {
            Orientation = Orientation.Horizontal;
            var close = new Button { Content = "×", MinWidth = 32 };
            close.Click += (s, e) =>
            {
                RaiseEvent(new RoutedEventArgs(CloseButtonClickEvent, this));
                Window.GetWindow(this)?.Close();
            };
            Children.Add(close);
        }

        public event RoutedEventHandler CloseButtonClick
        {
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }
    }
}
