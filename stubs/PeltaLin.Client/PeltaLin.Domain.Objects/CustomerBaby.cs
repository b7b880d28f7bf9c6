// Stand-in for the POS client (PosTouch): a member's baby and the brands (baby tags) chosen for it.
using System;
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CustomerBaby
    {
        public long CustomerUid { get; set; }
        /// <summary>1 boy, 0 girl.</summary>
        public int? Sex { get; set; }
        public DateTime? Birthday { get; set; }
        /// <summary>The expected date of birth, for a baby not born yet.</summary>
        public DateTime? ExpectedDate { get; set; }
        public List<long> TagUids { get; set; } = new List<long>();
    }
}
