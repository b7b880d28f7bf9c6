// Stand-in for the POS client (PosTouch): the PeltaLin API request adding to an appointment's deposit.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class AddPrepayAmountRequestModel : ApiRequestModel
    {
        public AddPrepayAmountRequestModel(Owner owner) : base(owner)
        {
        }

        public long appointMentUid { get; set; }
        public long uid { get; set; }
        public string remark { get; set; }
        public int payMethodCode { get; set; }
        public decimal addAmount { get; set; }
    }
}
