// Stand-in for the POS client (PosTouch): a member's privilege card, as the member services hand it out (the fields
// of the checkout's card, plus its status) and as the cashier's payment context hands it around (the deposit
// context refuses cards, so nothing reads them there).
using System;

namespace PeltaLin.Domain.Objects
{
    public class CustomerPrivilegeCard
    {
        public long uid { get; set; }
        public long cardRuleUid { get; set; }
        public DateTime? avaliableStartTime { get; set; }
        public DateTime? avaliableEndTime { get; set; }
        public decimal? buyPrice { get; set; }
        /// <summary>5 once activated.</summary>
        public int? status { get; set; }
    }
}
