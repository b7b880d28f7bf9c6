// Stand-in for the POS client (PosTouch): a pay method of the store as switched on, with its channel and mode.
namespace PeltaLin.Domain.Objects
{
    public class PayMethodSwitch : PayMethod
    {
        public PayChannel PayChannel { get; set; }

        public ThirdPayMode ThirdPayMode { get; set; }

        public ThirdPayMode GetThirdPayMode()
        {
            return ThirdPayMode;
        }
    }

    public enum PayChannel
    {
        微信 = 1,
        支付宝 = 2,
        通联 = 3
    }

    public enum ThirdPayMode
    {
        整单模式 = 0,
        单品模式 = 1
    }
}
