// Stand-in for the POS client (PosTouch): the store's pay methods, in memory.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class PaymentRepository : IPaymentRepository
    {
        public static List<PayMethodSwitch> ThirdPayments { get; } = new List<PayMethodSwitch>
        {
            new PayMethodSwitch { PayMethodCode = 13, Name = "微信", PayChannel = PayChannel.微信, ThirdPayMode = ThirdPayMode.整单模式 },
            new PayMethodSwitch { PayMethodCode = 14, Name = "支付宝", PayChannel = PayChannel.支付宝, ThirdPayMode = ThirdPayMode.整单模式 }
        };

        public static List<PayMethod> OwnPayments { get; } = new List<PayMethod>
        {
            new PayMethod { PayMethodCode = 1, Name = "现金" },
            new PayMethod { PayMethodCode = 3, Name = "银行卡" }
        };

        public IEnumerable<PayMethodSwitch> GetThirdPayments(bool enabledOnly)
        {
            return ThirdPayments.ToList();
        }

        public IEnumerable<PayMethod> GetPayMethods(bool enabledOnly)
        {
            return OwnPayments.Concat<PayMethod>(ThirdPayments).ToList();
        }
    }
}
