// Stand-in for the POS client (PosTouch): a guide put on a ticket line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class SaleGuider
    {
        public long GuiderUid { get; set; }
        public string GuiderName { get; set; }
        public string GuiderJobNumber { get; set; }
        public SaleGuiderType GuiderType { get; set; }
        public List<NewSchemeCommission> NewSchemeCommissions { get; set; }
    }
}
