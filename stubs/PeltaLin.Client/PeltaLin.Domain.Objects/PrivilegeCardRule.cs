// Stand-in for the POS client (PosTouch): a privilege card product (rule) on sale (fields as the synced rule).
using System;

namespace PeltaLin.Domain.Objects
{
    public class PrivilegeCardRule
    {
        public long uid { get; set; }
        public string name { get; set; }
        /// <summary>Days a card stays valid.</summary>
        public int? avaliableDays { get; set; }
        public DateTime? sellStartTime { get; set; }
        public DateTime? sellEndTime { get; set; }
        public decimal sellPrice { get; set; }
        public int enable { get; set; }
        public string description { get; set; }
    }
}
