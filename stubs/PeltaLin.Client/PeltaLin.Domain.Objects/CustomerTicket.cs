// Stand-in for the POS client (PosTouch): a member's purchase ticket, with its items.
using System;
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CustomerTicket
    {
        public long UId { get; set; }
        public long CustomerUid { get; set; }
        public string Sn { get; set; }
        public DateTime DateTime { get; set; }
        public decimal TotalAmount { get; set; }
        public string PayMethod { get; set; }
        public string CashierName { get; set; }
        public List<CustomerTicketItem> Items { get; set; } = new List<CustomerTicketItem>();
    }
}
