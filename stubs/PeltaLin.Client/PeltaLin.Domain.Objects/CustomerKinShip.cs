// Stand-in for the POS client (PosTouch): a family relation of a member (a relative who shares the member's card).
using System;

namespace PeltaLin.Domain.Objects
{
    public class CustomerKinShip
    {
        public long Uid { get; set; }
        public long CustomerUid { get; set; }
        public string Name { get; set; }
        /// <summary>The relation to the member, e.g. mother, son.</summary>
        public string Relation { get; set; }
        /// <summary>1 male, 0 female.</summary>
        public int? Sex { get; set; }
        public DateTime? Birthday { get; set; }
        public string Tel { get; set; }
    }
}
