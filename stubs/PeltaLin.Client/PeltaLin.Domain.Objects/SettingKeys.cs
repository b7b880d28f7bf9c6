// Stand-in for the POS client (PosTouch): the keys of its local settings, the store's user configuration,
// the cashier permissions and a few codes the modules compare against.
namespace PeltaLin.Domain.Objects
{
    public enum SystemSettingKey
    {
        打印预约单
    }

    public enum UserConfigKeys
    {
        隐私信息加密开关,
        允许新增会员,
        Appointment_Hide_Custom_Info
    }

    public enum CashierAuthKey
    {
        正常商品销售_增加会员
    }

    public enum CustomerOperationType
    {
        结账 = 0
    }

    public enum ProduceStauts
    {
        UnProduce = 0,
        Producing = 1,
        ProduceFn = 2
    }
}
