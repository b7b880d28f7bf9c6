// Stand-in for the POS client (PosTouch): the PeltaLin API request for the open boarding stays of an area.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class QueryUnCompleteAppointmentByAreaNumber : ApiRequestModel
    {
        public QueryUnCompleteAppointmentByAreaNumber(Owner owner) : base(owner)
        {
        }

        public string areaNumber { get; set; }
        public int? tableState { get; set; }
    }
}
