// Stand-in for the POS client (PosTouch): its appointment service over an in-memory list instead of the server. Like
// the server it keeps and hands out copies, so the client's objects and the server's stay apart.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class AppointmentServices : IAppointmentServices
    {
        /// <summary>The server's appointments.</summary>
        public static List<AppointmentModel> Appointments { get; } = new List<AppointmentModel>();

        public bool EditAppomient(AppointmentModel appointment, bool isAdd, ref string msg)
        {
            if (appointment == null || !appointment.uid.HasValue)
            {
                msg = "预约单据不存在";
                return false;
            }
            lock (Appointments)
            {
                var index = Appointments.FindIndex(o => o.uid == appointment.uid);
                if (isAdd == (index >= 0))
                {
                    msg = isAdd ? "预约单已存在" : "预约单不存在";
                    return false;
                }
                if (isAdd)
                {
                    Appointments.Add(Copy(appointment));
                }
                else
                {
                    Appointments[index] = Copy(appointment);
                }
            }
            msg = string.Empty;
            return true;
        }

        public bool OpenTable(long appointmentUid, out string msg)
        {
            lock (Appointments)
            {
                var appointment = Appointments.FirstOrDefault(o => o.uid == appointmentUid);
                if (appointment == null)
                {
                    msg = "预约单不存在";
                    return false;
                }
                appointment.tableState = 10;
                appointment.openTableTime = DateTime.Now;
            }
            msg = string.Empty;
            return true;
        }

        public List<AppointmentModel> QueryAppointmentByPage(QueryAppointmentRequestModel request, ref int totalCount, ref string msg)
        {
            List<AppointmentModel> matching;
            lock (Appointments)
            {
                matching = Appointments.Where(o => IsMatch(o, request.condition)).OrderBy(o => o.beginDateTime).ToList();
            }
            totalCount = matching.Count;
            return matching.Skip((request.currentPage - 1) * request.pageSize).Take(request.pageSize).Select(Copy).ToList();
        }

        public AppointmentModel QueryAppointmentDetail(long appointmentUid)
        {
            lock (Appointments)
            {
                var appointment = Appointments.FirstOrDefault(o => o.uid == appointmentUid);
                return appointment == null ? null : Copy(appointment);
            }
        }

        public bool DeleteAppomient(long appointmentUid, out string msg)
        {
            lock (Appointments)
            {
                var appointment = Appointments.FirstOrDefault(o => o.uid == appointmentUid);
                if (appointment == null)
                {
                    msg = "预约单不存在";
                    return false;
                }
                if (appointment.status == -1)
                {
                    msg = "预约单处于删除状态，不能重复删除";
                    return false;
                }
                appointment.status = -1;
            }
            msg = string.Empty;
            return true;
        }

        private static AppointmentModel Copy(AppointmentModel appointment)
        {
            return JsonConvert.DeserializeObject<AppointmentModel>(JsonConvert.SerializeObject(appointment));
        }

        /// <summary>The server's condition: type, overlap with [begin, end), area, table state and search text;
        /// deleted appointments are left out.</summary>
        private static bool IsMatch(AppointmentModel appointment, AppointmentModel condition)
        {
            if (appointment.status == -1)
            {
                return false;
            }
            if (condition == null)
            {
                return true;
            }
            if (condition.appointmentType.HasValue && appointment.appointmentType != condition.appointmentType)
            {
                return false;
            }
            if (condition.endDateTime.HasValue && (appointment.beginDateTime ?? DateTime.MinValue) >= condition.endDateTime.Value)
            {
                return false;
            }
            if (condition.beginDateTime.HasValue && (appointment.endDateTime ?? DateTime.MaxValue) <= condition.beginDateTime.Value)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(condition.areaNumber) && appointment.areaNumber != condition.areaNumber)
            {
                return false;
            }
            if (condition.tableState.HasValue && (appointment.tableState ?? 0) != condition.tableState.Value)
            {
                return false;
            }
            var key = condition.munalInputStr;
            return string.IsNullOrEmpty(key)
                || (appointment.customerName ?? "").Contains(key)
                || (appointment.customerTel ?? "").Contains(key)
                || (appointment.serviceObjectName ?? "").Contains(key);
        }
    }
}
