// Stand-in for the POS client (PosTouch): a payment taken on an appointment (deposit or top-up).
namespace PeltaLin.Domain.Objects
{
    public class AppointmentPayment
    {
        public decimal amount { get; set; }
        /// <summary>The pay method's uid, matched against the client's third-party pay methods.</summary>
        public long? payMethod { get; set; }
        /// <summary>The pay method's code: e.g. -5000/-5009 group-buy coupons.</summary>
        public int payMethodCode { get; set; }
        public int appointmentType { get; set; }
        public string localOrderNo { get; set; }
    }
}
