// Stand-in for the POS client (PosTouch): which commission rules a guide's line follows.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public enum CommissionRuleSourceType
    {
        导购提成规则 = 0,
        技师提成规则 = 1
    }
}
