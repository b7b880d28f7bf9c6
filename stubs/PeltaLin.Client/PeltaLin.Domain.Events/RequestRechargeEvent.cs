// Stand-in for the POS client (PosTouch): asks the client to open its recharge screen for a member.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class RequestRechargeArgs
    {
        public Customer Customer { get; set; }
    }

    public class RequestRechargeEvent : PeltaLinEvent<RequestRechargeArgs>
    {
    }
}
