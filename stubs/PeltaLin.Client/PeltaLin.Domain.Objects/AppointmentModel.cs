// Stand-in for the POS client (PosTouch): an appointment (a booking or a pet's boarding stay) as the server keeps it.
using System;
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class AppointmentModel
    {
        public long? uid { get; set; }
        public string appointmentNo { get; set; }
        public string localOrderNo { get; set; }
        public long? ticketUid { get; set; }
        /// <summary>1 = pet boarding stay.</summary>
        public long? appointmentType { get; set; }
        /// <summary>-1 deleted, 1 done; anything else is open.</summary>
        public int? status { get; set; }
        public int? produceStatus { get; set; }
        public DateTime? createdDatetime { get; set; }
        public long? cashierUid { get; set; }
        public DateTime? beginDateTime { get; set; }
        public DateTime? endDateTime { get; set; }
        public long? customerUid { get; set; }
        public string customerName { get; set; }
        public string customerTel { get; set; }
        public string customerAddress { get; set; }
        public int? serviceMethod { get; set; }
        public string remarks { get; set; }
        public int? pickupType { get; set; }
        public long? pickupStoreId { get; set; }
        public long? produceStoreId { get; set; }
        public string pickerName { get; set; }
        public string pickerTel { get; set; }
        public long? appointmentplanUid { get; set; }
        public long? beReservedorUid { get; set; }
        public string ProductName { get; set; }
        public decimal? appointAmount { get; set; }
        public decimal? prepayAount { get; set; }
        public List<AppointmentProduct> products { get; set; }
        public List<AppointmentPayment> payments { get; set; }
        public List<PromotionCouponCodeUseByAppointmentLog> promotionCouponCodeUseByAppointmentLogs { get; set; }
        public string serviceObjectEntityKey { get; set; }
        public string serviceObjectName { get; set; }
        public string serviceObjectTypeName { get; set; }
        /// <summary>"1" male, "2" female.</summary>
        public string serviceObjectSex { get; set; }
        /// <summary>The room's area uid, as text.</summary>
        public string areaNumber { get; set; }
        /// <summary>The room (table) uid, as text.</summary>
        public string markNumber { get; set; }
        /// <summary>0 or null not checked in, 10 checked in.</summary>
        public int? tableState { get; set; }
        public DateTime? openTableTime { get; set; }
        public DateTime? clearTableTime { get; set; }
        /// <summary>Query conditions: sort order and free search text.</summary>
        public int? orderByType { get; set; }
        public string munalInputStr { get; set; }
    }
}
