// Stand-in for the POS client (PosTouch): the cashier permissions a part asks for.
namespace PeltaLin.Domain.Objects
{
    public enum CashierAuthKey
    {
        CustomerCardMaintenance,
        CreativeVirtualCardSwip,
        OpPrivilegeCardValidity,
        RefundPrivilegeCard
    }
}
