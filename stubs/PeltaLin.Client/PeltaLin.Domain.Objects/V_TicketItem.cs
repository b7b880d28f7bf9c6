// Stand-in for the POS client (PosTouch): a line of the ticket being sold.
using System;
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class V_TicketItem
    {
        public Product BelongProduct { get; set; }
        public decimal Quantity { get; set; }
        public List<ProductAttribute> Attributes { get; set; }
        public long? GroupUId { get; set; }
        public long? GroupBatchUId { get; set; }
        public List<SaleGuider> GuiderList { get; set; }
    }
}
