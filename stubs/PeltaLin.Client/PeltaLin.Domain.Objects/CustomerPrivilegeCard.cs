// Stand-in for the POS client (PosTouch): a member's privilege card (fields as the checkout's card, plus status).
using System;

namespace PeltaLin.Domain.Objects
{
    public class CustomerPrivilegeCard
    {
        public long uid { get; set; }
        public long cardRuleUid { get; set; }
        public DateTime? avaliableStartTime { get; set; }
        public DateTime? avaliableEndTime { get; set; }
        public decimal? originalPrice { get; set; }
        public decimal? buyPrice { get; set; }
        public int? avaliableTimes { get; set; }
        /// <summary>5 once activated.</summary>
        public int? status { get; set; }
    }
}
