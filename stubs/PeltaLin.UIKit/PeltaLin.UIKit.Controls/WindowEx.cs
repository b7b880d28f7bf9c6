// Stand-in for the POS client's WPF kit: the client's window.
using System;
using System.Windows;
using System.Windows.Interop;

namespace PeltaLin.UIKit.Controls
{
    public class WindowEx : Window
    {
        public WindowEx()
        {
            Loaded += (sender, e) => OnLoaded();
        }

        protected virtual void OnLoaded()
        {
        }

        /// <summary>Makes the window with this handle (e.g. the client's main window) the owner.</summary>
        public void SetOwner(IntPtr ownerHandle)
        {
            if (ownerHandle != IntPtr.Zero)
            {
                new WindowInteropHelper(this).Owner = ownerHandle;
            }
        }
    }
}
