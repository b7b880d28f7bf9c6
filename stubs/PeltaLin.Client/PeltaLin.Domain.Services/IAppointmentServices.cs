// Stand-in for the POS client (PosTouch): the appointment service (the server's appointments).
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface IAppointmentServices
    {
        /// <summary>Adds (isAdd) or updates an appointment on the server.</summary>
        bool EditAppomient(AppointmentModel appointment, bool isAdd, ref string msg);

        /// <summary>Checks a boarding stay in (its room's table is opened).</summary>
        bool OpenTable(long appointmentUid, out string msg);

        /// <summary>One page of the appointments matching the request's condition; null on failure.</summary>
        List<AppointmentModel> QueryAppointmentByPage(QueryAppointmentRequestModel request, ref int totalCount, ref string msg);

        AppointmentModel QueryAppointmentDetail(long appointmentUid);

        bool DeleteAppomient(long appointmentUid, out string msg);
    }
}
