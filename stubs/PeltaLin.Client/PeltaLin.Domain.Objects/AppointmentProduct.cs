// Stand-in for the POS client (PosTouch): one product line of an appointment, with its attributes.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class AppointmentProduct
    {
        public AppointmentProduct()
        {
        }

        public AppointmentProduct(long productUid, decimal quantity)
        {
            this.productUid = productUid;
            this.quantity = quantity;
        }

        public long productUid { get; set; }
        public string ProductName { get; set; }
        /// <summary>0 or 1 service item, 2 sale item.</summary>
        public int productType { get; set; }
        public decimal quantity { get; set; }
        public decimal sellPrice { get; set; }
        public decimal? appointAmount { get; set; }
        public long? customerPassProductUid { get; set; }
        public long? promotionComboGroupUid { get; set; }
        public long? groupBatchUid { get; set; }
        public List<AppointmentProductAttribute> attributes { get; set; }
    }
}
