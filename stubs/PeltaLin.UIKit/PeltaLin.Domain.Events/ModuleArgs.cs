// Stand-in for the POS client's WPF kit: what every module event carries: the window the module's dialog belongs to.
using System;
using System.Windows;

namespace PeltaLin.Domain.Events
{
    public class ModuleArgs
    {
        public Window OwnerWindow { get; set; }

        /// <summary>The owner's handle, for an owner that is no WPF window.</summary>
        public IntPtr OwnerHandle { get; set; }
    }
}
