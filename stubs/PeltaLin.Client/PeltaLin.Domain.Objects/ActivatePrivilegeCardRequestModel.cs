// Stand-in for the POS client (PosTouch): the request that activates a member's privilege card.
namespace PeltaLin.Domain.Objects
{
    public class ActivatePrivilegeCardRequestModel
    {
        public long privilegeCardUid { get; set; }
        public long cashierUid { get; set; }
    }
}
