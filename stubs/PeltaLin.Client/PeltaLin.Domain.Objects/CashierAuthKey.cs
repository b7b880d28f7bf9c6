// Stand-in for the POS client (PosTouch): the cashier permissions.
namespace PeltaLin.Domain.Objects
{
    public enum CashierAuthKey
    {
        CustomerCardMaintenance,
        CreativeVirtualCardSwip,
        正常商品销售_增加会员,
        OpPrivilegeCardValidity,
        RefundPrivilegeCard
    }
}
