// Stand-in for the POS client (PosTouch): the request that sells a privilege card of a rule to a member.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class BuyPrivilegeCardRequestModel
    {
        public long customerUid { get; set; }
        public long privilegeCardRuleUid { get; set; }
        public decimal payAmount { get; set; }
        public long payMethodCode { get; set; }
        public List<long> guiderUids { get; set; }
        public long cashierUid { get; set; }
    }
}
