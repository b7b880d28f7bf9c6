// Stand-in for the POS client (PosTouch): a row of the till's table linking an appointment to the ticket it became.
using System.Collections.Generic;
using System.Linq;

namespace PosTouch.DAL
{
    public class AppointmentStatus
    {
        public int Id { get; set; }
        public long? AppointmentUId { get; set; }
        public long AppointmentTicketUId { get; set; }
        public int Status { get; set; }
    }
}
