// Stand-in for the POS client (PosTouch): an attribute chosen on a ticket line.
namespace PeltaLin.Domain.Objects
{
    public class ProductAttribute
    {
        public long? uid { get; set; }
        public string attributeGroup { get; set; }
        public string attributeName { get; set; }
        public string attributeValue { get; set; }
        public decimal? discountPrice { get; set; }
        public long? packageUid { get; set; }
        public int? enjoyDiscount { get; set; }
    }
}
