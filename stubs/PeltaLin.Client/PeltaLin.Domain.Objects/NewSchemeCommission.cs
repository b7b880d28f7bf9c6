// Stand-in for the POS client (PosTouch): a guide's commission scheme on a ticket line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class NewSchemeCommission
    {
        public CommissionRuleSourceType CommissionRuleSourceType { get; set; }
    }
}
