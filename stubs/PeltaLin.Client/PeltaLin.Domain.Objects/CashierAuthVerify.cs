// Stand-in for the POS client (PosTouch): a permission to check for the cashier.
namespace PeltaLin.Domain.Objects
{
    public class CashierAuthVerify
    {
        public CashierAuthVerify(CashierAuthKey authKey, bool isShowMessage = true)
        {
            AuthKey = authKey;
            IsShowMessage = isShowMessage;
        }

        public CashierAuthVerify(CashierAuthKey authKey, bool isShowMessage, int authType) : this(authKey, isShowMessage)
        {
            AuthType = authType;
        }

        public CashierAuthKey AuthKey { get; }
        public int AuthType { get; }
        public bool IsShowMessage { get; }
    }
}
