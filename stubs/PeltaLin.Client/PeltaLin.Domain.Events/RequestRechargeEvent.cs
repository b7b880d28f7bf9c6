// Stand-in for the POS client (PosTouch): asks the client to open its recharge screen for a member (or to upgrade a member's privilege card).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class RequestRechargeArgs
    {
        public Customer Customer { get; set; }

        /// <summary>The privilege card to upgrade, when the recharge is one.</summary>
        public CustomerPrivilegeCard customerPirvilegeCard { get; set; }
    }

    public class RequestRechargeEvent : PeltaLinEvent<RequestRechargeArgs>
    {
    }
}
