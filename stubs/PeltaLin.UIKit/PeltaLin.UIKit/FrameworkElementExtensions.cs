// Stand-in for the POS client's WPF kit: helpers on its controls.
using System;
using System.Windows;

namespace PeltaLin.UIKit
{
    public static class FrameworkElementExtensions
    {
        /// <summary>Runs the task once, the next time the control is unloaded.</summary>
        public static void ExecuteOneTimeTaskOnControlUnloaded(this FrameworkElement element, Action task)
        {
            RoutedEventHandler handler = null;
            handler = (sender, e) =>
            {
                element.Unloaded -= handler;
                task();
            };
            element.Unloaded += handler;
        }
    }
}
