// Stand-in for the POS client (PosTouch): asks the client's payment module to refund a third-party payment.
namespace PeltaLin.Domain.Events
{
    public class RequestThirdPaymentRefundArgs
    {
        public string LocalOrderNo { get; set; }
        public decimal TotalAmount { get; set; }
        /// <summary>Set by the payment module; null when nobody handled the request.</summary>
        public bool? IsSuccessful { get; set; }
    }

    public class RequestThirdPaymentRefundEvent : PeltaLinEvent<RequestThirdPaymentRefundArgs>
    {
    }
}
