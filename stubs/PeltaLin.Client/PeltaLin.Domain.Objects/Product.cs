// Stand-in for the POS client (PosTouch): a product of the store's catalogue.
namespace PeltaLin.Domain.Objects
{
    public class Product
    {
        public long uId { get; set; }
        public string name { get; set; }
        public string barcode { get; set; }
        public string pinyin { get; set; }
        public string attribute6 { get; set; }
        public decimal sellPrice { get; set; }
        /// <summary>1 = a service (no stock).</summary>
        public int noStock { get; set; }
        public decimal? optionQuantity { get; set; }
        /// <summary>For a combo: the promotion rule it belongs to.</summary>
        public long? supplierUId { get; set; }
        public long? CustomerPassProductUid { get; set; }
    }
}
