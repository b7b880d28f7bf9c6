// Stand-in for the POS client (PosTouch): a shop guide or technician, and a guide put on a ticket line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class Guider
    {
        public long UId { get; set; }
        public string Name { get; set; }
        public string JobNumber { get; set; }
    }

    public enum SaleGuiderType
    {
        主导购 = 0,
        Assistant = 1
    }

    public enum CommissionRuleSourceType
    {
        导购提成规则 = 0,
        技师提成规则 = 1
    }

    public class NewSchemeCommission
    {
        public CommissionRuleSourceType CommissionRuleSourceType { get; set; }
    }

    public class SaleGuider
    {
        public long GuiderUid { get; set; }
        public string GuiderName { get; set; }
        public string GuiderJobNumber { get; set; }
        public SaleGuiderType GuiderType { get; set; }
        public List<NewSchemeCommission> NewSchemeCommissions { get; set; }
    }
}
