// Stand-in for the POS client's WPF kit: the client asks the customer-history module to show a member's history.
using System.Windows;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class CustomerHistoryModuleArgs : ModuleArgs
    {
        /// <summary>0 or null: purchases and recharges; 1: the paid level upgrades.</summary>
        public int? SelectorStyle { get; set; }
        public Customer CurrentCustomer { get; set; }
        /// <summary>Whether the history opens on the recharges rather than the purchases.</summary>
        public bool IsRecharge { get; set; }
        public WindowState? WindowState { get; set; }
        public Size? WindowSize { get; set; }
    }

    public class CustomerHistoryModuleEvent : PeltaLinEvent<CustomerHistoryModuleArgs>
    {
        public static CustomerHistoryModuleEvent Current { get; } = new CustomerHistoryModuleEvent();
    }
}
