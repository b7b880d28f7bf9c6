// Stand-in for the POS client's WPF kit: the client's window with a load hook and a native owner.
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

        /// <summary>Makes the native window handle the owner of this window.</summary>
        public void SetOwner(IntPtr ownerHandle)
        {
            new WindowInteropHelper(this).Owner = ownerHandle;
        }
    }
}
