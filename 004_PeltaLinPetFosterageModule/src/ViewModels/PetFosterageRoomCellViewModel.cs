/*
 * Holds one cell of the room grid: a table, a date and an optional appointment. The constructor
 * computes the customer, pet, time and display texts once, so later changes to Appointment or Date
 * do not refresh them. OpenCommand reads the current Appointment and Date when it runs and passes
 * them, with the table, to the supplied callback.
 */
using System;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageRoomCellViewModel
    {
        private readonly Action<RestaurantTable, AppointmentModel, DateTime> openAppointment;
        private readonly RestaurantTable table;
        private readonly bool hasAppointment;
        private readonly string customerText;
        private readonly string petText;
        private readonly string timeText;
        private readonly string displayText;
        /// <summary>
        /// Shared label for cells without an appointment, used as both the customer text and the
        /// display text.
        /// </summary>
        private static readonly string EmptyRoomText = "空房".Localize();

        public PetFosterageRoomCellViewModel(
            Action<RestaurantTable, AppointmentModel, DateTime> openAppointment,
            RestaurantTable table,
            DateTime date,
            AppointmentModel appointment)
        {
            this.openAppointment = openAppointment;
            this.table = table;
            Date = date;
            Appointment = appointment;
            hasAppointment = Appointment != null;
            // The texts are built in this order because BuildDisplayText joins the customerText
            // and timeText fields already set above.
            customerText = BuildCustomerText();
            petText = Appointment == null ? string.Empty : Appointment.serviceObjectName;
            timeText = BuildTimeText();
            displayText = BuildDisplayText();
            OpenCommand = new ActionCommand(o => this.openAppointment(this.table, Appointment, Date));
        }

        public DateTime Date { get; set; }

        public AppointmentModel Appointment { get; set; }

        public bool HasAppointment { get { return hasAppointment; } }

        public string CustomerText { get { return customerText; } }

        public string PetText { get { return petText; } }

        public string TimeText { get { return timeText; } }

        public string DisplayText { get { return displayText; } }

        public IViewCommand OpenCommand { get; private set; }

        private string BuildCustomerText()
        {
            if (Appointment == null)
            {
                return EmptyRoomText;
            }

            // Falls back to the customer's phone number when the name is null or empty.
            return string.IsNullOrEmpty(Appointment.customerName)
                ? Appointment.customerTel
                : Appointment.customerName;
        }

        private string BuildTimeText()
        {
            if (Appointment == null)
            {
                return string.Empty;
            }

            // E.g. a stay from 3 March to 7 March gives "03.03-03.07"; a missing end date gives
            // "03.03-", and missing both dates gives just "-".
            var begin = Appointment.beginDateTime.HasValue
                ? Appointment.beginDateTime.Value.ToString("MM.dd")
                : "";
            var end = Appointment.endDateTime.HasValue
                ? Appointment.endDateTime.Value.ToString("MM.dd")
                : "";
            return begin + "-" + end;
        }

        private string BuildDisplayText()
        {
            if (Appointment == null)
            {
                return EmptyRoomText;
            }

            // The result has three lines: customer, pet, then the date range.
            return customerText +
                Environment.NewLine +
                petText +
                Environment.NewLine +
                timeText;
        }
    }
}
