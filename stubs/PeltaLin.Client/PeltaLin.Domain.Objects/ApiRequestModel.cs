// Stand-in for the POS client (PosTouch): the base of the PeltaLin API requests (the signed-in account) and the
// appointment requests and answers the boarding boards send.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class ApiRequestModel
    {
        public ApiRequestModel(Owner owner)
        {
            account = owner?.Account;
            userId = owner?.UserId;
        }

        public string account { get; set; }
        public string userId { get; set; }
        public string password { get; set; }
    }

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

    public class CountUnCompleteAppointmentByAreaNumberReqeust : ApiRequestModel
    {
        public CountUnCompleteAppointmentByAreaNumberReqeust(Owner owner) : base(owner)
        {
        }

        public int? tableState { get; set; }
    }

    public class QueryUnCompleteAppointmentByAreaNumber : ApiRequestModel
    {
        public QueryUnCompleteAppointmentByAreaNumber(Owner owner) : base(owner)
        {
        }

        public string areaNumber { get; set; }
        public int? tableState { get; set; }
    }

    public class AppointmentByAareaNumberCount
    {
        public string areaNumber { get; set; }
        public int count { get; set; }
    }
}
