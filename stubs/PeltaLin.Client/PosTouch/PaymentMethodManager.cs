// Stand-in for the POS client (PosTouch): the payment methods the store accepts (plain: the list set in PaymentMethods).
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class PaymentMethodManager
    {
        public static List<PaymentMethod> PaymentMethods { get; set; } = new List<PaymentMethod>
        {
            new PaymentMethod { Code = "cash", Name = "现金" },
            new PaymentMethod { Code = "bankcard", Name = "银行卡" }
        };

        public static List<PaymentMethod> GetPaymentMethods()
        {
            return PaymentMethods.ToList();
        }
    }
}
