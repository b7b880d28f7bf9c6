// Stand-in for the POS client (PosTouch): the client's event for the pet boarding module: open its boards, or
// delete (void) an appointment.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public enum PetFosterageModuleAction
    {
        Open = 0,
        Delete = 1
    }

    public class PetFosterageModuleArgs
    {
        public PetFosterageModuleAction Action { get; set; }
        /// <summary>The window the boards open over (Open).</summary>
        public object OwnerWindow { get; set; }
        public long AppointmentUid { get; set; }
        public List<AppointmentPayment> TicketPayments { get; set; }
        public string LocalOrderNo { get; set; }
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }

    public class PetFosterageModuleEvent : PeltaLinEvent<PetFosterageModuleArgs>
    {
    }
}
