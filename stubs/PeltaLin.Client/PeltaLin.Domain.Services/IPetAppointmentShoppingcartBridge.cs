// Stand-in for the POS client (PosTouch): the bridge that puts boarding stays on the cashier's shopping cart.
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface IPetAppointmentShoppingcartBridge
    {
        bool HasCurrentShoppingcartItems();

        bool Apply(PetAppointmentShoppingcartRequest request, out string msg);
    }

    public enum PetAppointmentShoppingcartMode
    {
        /// <summary>One stay to check out.</summary>
        Checkout,
        /// <summary>Several stays of one member checked out together.</summary>
        Merge
    }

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
