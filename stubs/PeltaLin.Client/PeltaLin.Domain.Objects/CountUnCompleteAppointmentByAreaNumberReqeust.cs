// Stand-in for the POS client (PosTouch): the PeltaLin API request counting the open boarding stays per area.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CountUnCompleteAppointmentByAreaNumberReqeust : ApiRequestModel
    {
        public CountUnCompleteAppointmentByAreaNumberReqeust(Owner owner) : base(owner)
        {
        }

        public int? tableState { get; set; }
    }
}
