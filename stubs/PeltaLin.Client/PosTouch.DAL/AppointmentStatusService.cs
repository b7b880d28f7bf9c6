// Stand-in for the POS client (PosTouch): the till's local table linking appointments to the tickets they became.
using System.Collections.Generic;
using System.Linq;

namespace PosTouch.DAL
{
    public static class AppointmentStatusService
    {
        public static List<AppointmentStatus> Rows { get; } = new List<AppointmentStatus>();
        private static int lastId;

        public static AppointmentStatus GetByAppointmentUId(long? appointmentUid)
        {
            lock (Rows)
            {
                return Rows.FirstOrDefault(o => o.AppointmentUId == appointmentUid);
            }
        }

        public static void AddAppointmentStatus(AppointmentStatus status)
        {
            lock (Rows)
            {
                status.Id = ++lastId;
                Rows.Add(status);
            }
        }

        public static void ModifyAppointmentStatus(AppointmentStatus status)
        {
            lock (Rows)
            {
                var index = Rows.FindIndex(o => o.Id == status.Id);
                if (index >= 0)
                {
                    Rows[index] = status;
                }
            }
        }

        public static void DeleteAppointmentStatusById(int id)
        {
            lock (Rows)
            {
                Rows.RemoveAll(o => o.Id == id);
            }
        }
    }
}
