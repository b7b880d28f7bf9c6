// Stand-in for the POS client (PosTouch): the request that refunds a member's privilege card.
namespace PeltaLin.Domain.Objects
{
    public class RefundPrivilegeCardRequestModel
    {
        public long privilegeCardUid { get; set; }
        public long customerUid { get; set; }
        public decimal refundAmount { get; set; }
        public long refundMethodCode { get; set; }
        public long cashierUid { get; set; }
    }
}
