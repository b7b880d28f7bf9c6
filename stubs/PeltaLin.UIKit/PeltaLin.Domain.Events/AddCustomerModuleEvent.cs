// Stand-in for the POS client's WPF kit: the client asks the add-customer module to add a member (or a member's family relation).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class AddCustomerModuleArgs : ModuleArgs
    {
        /// <summary>1: a family relation of CurrentCustomer; otherwise a new member.</summary>
        public int AddType { get; set; }
        /// <summary>The relation to edit, or null for a new one.</summary>
        public CustomerKinShip customerKinShip { get; set; }
        /// <summary>The member the relation belongs to; after a new member was added, that member.</summary>
        public Customer CurrentCustomer { get; set; }
        /// <summary>Whether to go on to the recharge of the new member.</summary>
        public bool GotoRechargeCustomer { get; set; }
        /// <summary>What the cashier typed in the member search (a card number, phone or name).</summary>
        public string CustomerNumber { get; set; }
    }

    public class AddCustomerModuleEvent : PeltaLinEvent<AddCustomerModuleArgs>
    {
        public static AddCustomerModuleEvent Current { get; } = new AddCustomerModuleEvent();
    }
}
