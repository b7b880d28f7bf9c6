// Stand-in for the POS client (PosTouch): the ticket (sale) being rung up.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class V_Ticket
    {
        /// <summary>The member's privilege cards applied to this sale.</summary>
        public List<CustomerPrivilegeCard> SelectedCustomerPirvilegeCards { get; set; } = new List<CustomerPrivilegeCard>();
    }
}
