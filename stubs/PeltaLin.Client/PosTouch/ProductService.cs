// Stand-in for the POS client (PosTouch): product lookups: the products of a combo, and timed (per-minute) products.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class ProductService
    {
        /// <summary>Combo uid to its products.</summary>
        public static Dictionary<long, List<Product>> ComboProducts { get; } = new Dictionary<long, List<Product>>();

        public static List<Product> GetProductListByCombos(long comboUid, out Dictionary<long, string> productInfos)
        {
            productInfos = new Dictionary<long, string>();
            return ComboProducts.TryGetValue(comboUid, out var products) ? new List<Product>(products) : new List<Product>();
        }
    }
}
