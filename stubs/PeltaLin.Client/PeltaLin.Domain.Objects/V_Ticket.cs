// Stand-in for the POS client (PosTouch): the ticket (shopping cart) being sold, and its lines.
using System;
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class V_Ticket
    {
        public long AppointmentUid { get; set; }
        public decimal? Deposit { get; set; }
        public string Remark { get; set; }
        public string pickerName { get; set; }
        public string pickerTel { get; set; }
        public string pickupStoreName { get; set; }
        public DateTime? ReservationBeginTime { get; set; }
        public DateTime? ReservationEndTime { get; set; }
        public int? ReservationDeliveryType { get; set; }
        public List<V_TicketItem> Items { get; set; }
        /// <summary>The member's privilege cards applied to this sale.</summary>
        public List<CustomerPrivilegeCard> SelectedCustomerPirvilegeCards { get; set; } = new List<CustomerPrivilegeCard>();
    }
}
