// Stand-in for the POS client (PosTouch): a permission to verify for the cashier.
namespace PeltaLin.Domain.Objects
{
    public class CashierAuthVerify
    {
        public CashierAuthVerify(CashierAuthKey authKey, bool showMessage = true)
        {
            AuthKey = authKey;
            ShowMessage = showMessage;
        }

        public CashierAuthKey AuthKey { get; }

        /// <summary>Whether the verifier tells the cashier of a refusal itself.</summary>
        public bool ShowMessage { get; }
    }
}
