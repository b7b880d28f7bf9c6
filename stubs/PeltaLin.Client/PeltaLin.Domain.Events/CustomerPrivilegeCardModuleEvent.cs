// Stand-in for the POS client (PosTouch): the client asks the privilege-card module to show a member's cards.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class CustomerPrivilegeCardModuleArgs
    {
        /// <summary>The client's window to show over (a WPF Window; typed object so that nothing here needs WPF).</summary>
        public object OwnerWindow { get; set; }

        public Customer CurrentCustomer { get; set; }
    }

    public class CustomerPrivilegeCardModuleEvent : PeltaLinEvent<CustomerPrivilegeCardModuleArgs>
    {
        public static CustomerPrivilegeCardModuleEvent Current { get; } = new CustomerPrivilegeCardModuleEvent();
    }
}
