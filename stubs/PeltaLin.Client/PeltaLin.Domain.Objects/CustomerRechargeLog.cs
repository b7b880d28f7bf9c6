// Stand-in for the POS client (PosTouch): one recharge of a member's stored value.
using System;

namespace PeltaLin.Domain.Objects
{
    public class CustomerRechargeLog
    {
        public long UId { get; set; }
        public long CustomerUid { get; set; }
        public DateTime DateTime { get; set; }
        public decimal RechargeMoney { get; set; }
        public decimal GiftMoney { get; set; }
        /// <summary>The member's balance after the recharge.</summary>
        public decimal Balance { get; set; }
        public string PayMethod { get; set; }
        public string CashierName { get; set; }
        public string Remarks { get; set; }
    }
}
