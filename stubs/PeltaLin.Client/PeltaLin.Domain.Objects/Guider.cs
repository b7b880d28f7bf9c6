// Stand-in for the POS client (PosTouch): a shop guide or technician, and a guide put on a ticket line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class Guider
    {
        public long UId { get; set; }
        public string Name { get; set; }
        public string JobNumber { get; set; }
    }
}
