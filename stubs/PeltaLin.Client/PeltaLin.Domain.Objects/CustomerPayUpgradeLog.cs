// Stand-in for the POS client (PosTouch): one paid upgrade of a member's level (category).
using System;

namespace PeltaLin.Domain.Objects
{
    public class CustomerPayUpgradeLog
    {
        public long UId { get; set; }
        public long CustomerUid { get; set; }
        public DateTime DateTime { get; set; }
        public string OldCategoryName { get; set; }
        public string NewCategoryName { get; set; }
        public decimal PayAmount { get; set; }
        public string PayMethod { get; set; }
        public string CashierName { get; set; }
    }
}
