// Stand-in for the POS client (PosTouch): the till's local appointment table, in memory.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch.DAL
{
    public static class AppointmentService
    {
        public static Dictionary<long, AppointmentModel> Appointments { get; } = new Dictionary<long, AppointmentModel>();

        public static void AddAppointment(AppointmentModel appointment)
        {
            lock (Appointments)
            {
                Appointments[appointment.uid ?? 0] = appointment;
            }
        }

        public static void ModifyAppointment(AppointmentModel appointment)
        {
            AddAppointment(appointment);
        }

        public static bool IsExist(long uid)
        {
            lock (Appointments)
            {
                return Appointments.ContainsKey(uid);
            }
        }

        public static void DeleteAppointmentByUId(long uid)
        {
            lock (Appointments)
            {
                Appointments.Remove(uid);
            }
        }

        public static void AddAppointmentPayment(long appointmentUid, AppointmentPayment payment)
        {
            lock (Appointments)
            {
                if (Appointments.TryGetValue(appointmentUid, out var appointment))
                {
                    (appointment.payments ?? (appointment.payments = new List<AppointmentPayment>())).Add(payment);
                }
            }
        }
    }
}
