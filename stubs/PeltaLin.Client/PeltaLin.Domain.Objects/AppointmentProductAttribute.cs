// Stand-in for the POS client (PosTouch): an attribute of an appointment's product line.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class AppointmentProductAttribute
    {
        public long? productAttributeUid { get; set; }
        public string attributeGroup { get; set; }
        public string attributeName { get; set; }
        public string attributeValue { get; set; }
        public decimal? discountPrice { get; set; }
        public long? packageUid { get; set; }
        public int? enjoyDiscount { get; set; }
    }
}
