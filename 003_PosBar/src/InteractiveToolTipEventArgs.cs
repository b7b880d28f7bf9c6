/*
 * Event data carrying the IWin32Window that a tool-tip related event refers to, fixed at
 * construction.
 */
using System;
using System.Windows.Forms;
using PeltaLin.Persistence;

namespace PosBar {
    public class InteractiveToolTipEventArgs : EventArgs {
        public IWin32Window Window { get; private set; }

        public InteractiveToolTipEventArgs(IWin32Window window) {
            Window = window;
        }
    }
}
