// Stand-in for the POS client (PosTouch): what the cart bridge is asked to put on the cart.
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public class PetAppointmentShoppingcartRequest
    {
        public List<AppointmentModel> Appointments { get; set; }
        public long AppointmentTicketUId { get; set; }
        public PetAppointmentShoppingcartMode Mode { get; set; }
        public DateTime SettlementTime { get; set; }
        /// <summary>Keep what is already on the cart and check it out with the stays.</summary>
        public bool MergeCurrentShoppingcartItems { get; set; }
    }
}
