// Stand-in for the POS client (PosTouch): a permission to verify for the signed-in cashier.
namespace PeltaLin.Domain.Objects
{
    public class CashierAuthVerify
    {
        public CashierAuthVerify(CashierAuthKey authKey, bool showMessage = true, int authType = 0)
        {
            AuthKey = authKey;
            ShowMessage = showMessage;
            AuthType = authType;
        }

        public CashierAuthKey AuthKey { get; private set; }
        public bool ShowMessage { get; private set; }
        public int AuthType { get; private set; }
    }
}
