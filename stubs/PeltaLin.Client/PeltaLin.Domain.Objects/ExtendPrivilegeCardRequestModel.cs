// Stand-in for the POS client (PosTouch): the request that gives a privilege card a new validity.
using System;

namespace PeltaLin.Domain.Objects
{
    public class ExtendPrivilegeCardRequestModel
    {
        public long privilegeCardUid { get; set; }
        public DateTime? avaliableStartTime { get; set; }
        public DateTime? avaliableEndTime { get; set; }
        public long cashierUid { get; set; }
    }
}
