// Stand-in for the POS client (PosTouch): the held orders on the till, in memory.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class HangOrderRepository : IHangOrderRepository
    {
        /// <summary>Held orders: appointment uid to the room (table) name it is held on.</summary>
        public static Dictionary<long, string> HeldAppointments { get; } = new Dictionary<long, string>();

        public string GetHangOrderTableNameByAppointmentUid(long appointmentUid)
        {
            lock (HeldAppointments)
            {
                return HeldAppointments.TryGetValue(appointmentUid, out var name) ? name : null;
            }
        }

        public bool IsExistHangOrderByAppointmentUid(long? appointmentUid)
        {
            lock (HeldAppointments)
            {
                return appointmentUid.HasValue && HeldAppointments.ContainsKey(appointmentUid.Value);
            }
        }
    }
}
