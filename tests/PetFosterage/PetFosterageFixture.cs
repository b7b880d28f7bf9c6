using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services.Implementations;
using PeltaLinApi;
using PosTouch;
using PosTouch.DAL;
using Xunit;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>
    /// PosTouch loads the module and starts (ModuleMain.Init, then AppLoaded), and the PeltaLin API
    /// stand-in serves the client stand-in's appointments on 127.0.0.1:18441.
    /// </summary>
    public class PetFosterageFixture : IDisposable
    {
        public PosTouchHost Host { get; } = new PosTouchHost();

        private readonly PeltaLinApiServer api = new PeltaLinApiServer("http://127.0.0.1:18441/", AppointmentServices.Appointments);

        public PetFosterageFixture()
        {
            PosClientContext.IndustryVersion = IndustryVersion.宠物服务;
            SecurityContext.Account = new Owner { UserId = "10001", Account = "demo-store", Company = "爱宠店", Tel = "02088886666" };
            Host.Load(new[] { typeof(PeltaLin.PetFosterageModule.ModuleMain).Assembly.Location });
            Host.Start();
            api.Start();
        }

        /// <summary>Empties the server's and the till's appointments and the current ticket.</summary>
        public static void Reset(params AppointmentModel[] appointments)
        {
            lock (AppointmentServices.Appointments)
            {
                AppointmentServices.Appointments.Clear();
                AppointmentServices.Appointments.AddRange(appointments);
            }
            AppointmentService.Appointments.Clear();
            AppointmentStatusService.Rows.Clear();
            GlobalProperty.CURRENTTICKET = new V_Ticket();
            ViewController.Current.Messages.Clear();
            ViewController.Current.DefaultAnswer = true;
        }

        /// <summary>A boarding stay in a room (null: unassigned) from begin to end (stored 1 ms before the end).</summary>
        public static AppointmentModel Stay(long uid, long? room, long? area, DateTime begin, DateTime end, string customer, long customerUid = 0, string pet = null, int? tableState = null)
        {
            return new AppointmentModel
            {
                uid = uid,
                appointmentType = 1,
                markNumber = room?.ToString(),
                areaNumber = area?.ToString(),
                beginDateTime = begin,
                endDateTime = end.AddMilliseconds(-1),
                customerName = customer,
                customerTel = "138" + uid.ToString("00000000"),
                customerUid = customerUid,
                serviceObjectName = pet,
                tableState = tableState,
                products = new List<AppointmentProduct> { new AppointmentProduct(501, 2) { productType = 1, ProductName = "猫寄养", sellPrice = 60m } }
            };
        }

        public void Dispose()
        {
            api.Dispose();
        }
    }

    /// <summary>The tests that change the client stand-in's services run one after another.</summary>
    [CollectionDefinition("pos client services")]
    public class PosClientServicesCollection : ICollectionFixture<PetFosterageFixture>
    {
    }
}
