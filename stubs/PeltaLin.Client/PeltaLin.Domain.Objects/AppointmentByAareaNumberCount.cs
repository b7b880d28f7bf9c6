// Stand-in for the POS client (PosTouch): the PeltaLin API's count of open stays of an area.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class AppointmentByAareaNumberCount
    {
        public string areaNumber { get; set; }
        public int count { get; set; }
    }
}
