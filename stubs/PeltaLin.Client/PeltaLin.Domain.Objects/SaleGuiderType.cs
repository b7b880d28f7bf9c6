// Stand-in for the POS client (PosTouch): the role of a guide on a ticket line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public enum SaleGuiderType
    {
        主导购 = 0,
        Assistant = 1
    }
}
