/*
 * Turns one fostering room and its optional appointment into display-ready values for a realtime
 * room board. The constructor works out every display property once, through the static Build
 * helpers, from the table and the appointment. Only IsOperateTable raises a change notification,
 * so changes to the other properties after construction are not announced. A null appointment
 * gives an empty room with blank text and the appointment status icon. OpenCommand passes this
 * instance back to the owner's SelectRoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageRealtimeRoomViewModel : Bindable
    {
        /// <summary>
        /// Truncate keeps maxLength - 1 characters and adds "...", so a product text of 11 or more
        /// characters becomes 9 characters plus "...", 12 in all.
        /// </summary>
        private const int ProductNameMaxLength = 10;
        private const int OpenedTableState = 10;//开台;
        private const int FinishedTableState = 20;//完成服务;
        /// <summary>
        /// BuildStatusIcon picks one of these three strings. The appointment string also covers a
        /// missing, zero or unrecognised table state.
        /// </summary>
        private const string AppointmentStatusIcon = "\ue649";
        private const string OpenedStatusIcon = "\ue6e8";
        private const string FinishedStatusIcon = "\ue652";

        /// <summary>
        /// Used only by OpenCommand, to hand this room back for selection.
        /// </summary>
        private readonly PetFosterageRealtimeViewModel owner;
        private readonly RestaurantTable table;
        /// <summary>
        /// Backing field for IsOperateTable, so its setter can raise the notification.
        /// </summary>
        private bool isOperateTable;

        public PetFosterageRealtimeRoomViewModel(
            PetFosterageRealtimeViewModel owner,
            RestaurantTable table,
            AppointmentModel appointment,
            bool isOperateTable)
        {
            this.owner = owner;
            this.table = table;
            Appointment = appointment;
            RoomName = table.Name;
            RoomUid = table.UId;
            AreaUid = table.RestaurantAreaUId;
            HasAppointment = appointment != null;
            StatusIcon = BuildStatusIcon(appointment);
            // tableState is nullable, so a missing state makes both IsOpenedTable and
            // IsFinishedTable false.
            IsOpenedTable = appointment != null && appointment.tableState == OpenedTableState;
            IsFinishedTable = appointment != null && appointment.tableState == FinishedTableState;
            Tel = appointment == null ? string.Empty : appointment.customerTel;
            PetName = BuildPetName(appointment);
            Date = BuildDateText(appointment);
            ProductName = BuildProductName(appointment);
            // With "#0.##" a prepayment of 12.5 shows "12.5", 3.456 shows "3.46" and 0 shows "0".
            Money = appointment != null && appointment.prepayAount.HasValue
                ? appointment.prepayAount.Value.ToString("#0.##")
                : string.Empty;
            // A zero prepayment still fills Money with "0", but it does not count as paid here.
            IsPayMoney = appointment != null && appointment.prepayAount.HasValue && appointment.prepayAount.Value > 0;
            // Checked once, against the local clock when the room is built; a stay that ends
            // exactly now is already flagged.
            IsWarning = appointment != null && appointment.endDateTime.HasValue && appointment.endDateTime.Value <= DateTime.Now;
            IsOperateTable = isOperateTable;
            // The lambda captures this room, so every click selects this instance whatever the
            // command parameter is.
            OpenCommand = new ActionCommand(obj => owner.SelectRoom(this));
        }

        public long RoomUid { get; set; }

        public long AreaUid { get; set; }

        public string RoomName { get; set; }

        public bool HasAppointment { get; set; }

        public bool IsEmpty => !HasAppointment;

        public string StatusIcon { get; set; }

        public bool IsOpenedTable { get; set; }

        public bool IsFinishedTable { get; set; }

        public string Tel { get; set; }

        public string PetName { get; set; }

        public string Date { get; set; }

        public string ProductName { get; set; }

        public string Money { get; set; }

        public bool IsPayMoney { get; set; }

        public bool IsWarning { get; set; }

        public AppointmentModel Appointment { get; set; }

        public bool IsOperateTable
        {
            get { return isOperateTable; }
            set
            {
                isOperateTable = value;
                RaiseNotifyPropertyChanged("IsOperateTable");
            }
        }

        public IViewCommand OpenCommand { get; private set; }

        private static string BuildPetName(AppointmentModel appointment)
        {
            if (appointment == null)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(appointment.serviceObjectTypeName))
            {
                // Type and name are joined by two spaces, so "Cat" and "Mimi" give "Cat  Mimi".
                return appointment.serviceObjectTypeName + "  " + appointment.serviceObjectName;
            }
            return appointment.serviceObjectName;
        }

        private static string BuildStatusIcon(AppointmentModel appointment)
        {
            // A null appointment, a state with no value and a state of 0 all give the appointment
            // icon.
            if (appointment == null || !appointment.tableState.HasValue || appointment.tableState.Value == 0)
            {
                return AppointmentStatusIcon;
            }
            if (appointment.tableState.Value == OpenedTableState)
            {
                return OpenedStatusIcon;
            }
            if (appointment.tableState.Value == FinishedTableState)
            {
                return FinishedStatusIcon;
            }
            return AppointmentStatusIcon;
        }

        private static string BuildDateText(AppointmentModel appointment)
        {
            if (appointment == null)
            {
                return string.Empty;
            }
            var text = string.Empty;
            if (appointment.beginDateTime.HasValue)
            {
                // A stay from 5 March to 9 March gives "03.05 - 03.09". A missing start gives " -
                // 03.09", and a missing end gives just "03.05".
                text = appointment.beginDateTime.Value.ToString("MM.dd");
            }
            if (appointment.endDateTime.HasValue)
            {
                text = text + " - " + appointment.endDateTime.Value.ToString("MM.dd");
            }
            return text;
        }

        private static string BuildProductName(AppointmentModel appointment)
        {
            if (appointment == null)
            {
                return string.Empty;
            }
            // The appointment's own ProductName wins; product names are looked up only when it is
            // null or empty.
            var productName = appointment.ProductName;
            if (string.IsNullOrEmpty(productName) && appointment.products != null)
            {
                var names = new List<string>();
                var productRepository = ObjectsContainer.GetObject<IProductRepository>(false);
                foreach (var item in appointment.products)
                {
                    // Products that are not found, or that have no name, are skipped without
                    // notice, so the joined list can be shorter than products.
                    var product = productRepository.GetProductByUId(item.productUid);
                    if (product != null && !string.IsNullOrEmpty(product.name))
                    {
                        names.Add(product.name);
                    }
                }
                productName = string.Join(",", names.ToArray());
            }
            // Both sources are cut to the same length. A null ProductName with no products list
            // stays null, because Truncate returns null unchanged.
            return Truncate(productName, ProductNameMaxLength);
        }

        private static string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength - 1) + "...";
        }
    }
}
