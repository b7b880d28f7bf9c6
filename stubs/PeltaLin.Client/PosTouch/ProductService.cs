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

    public static class ProductSettingManager
    {
        /// <summary>Product uid to its timing setting.</summary>
        public static Dictionary<long, TimingProduct> TimingProducts { get; } = new Dictionary<long, TimingProduct>();

        public static TimingProduct GetTimingProduct(long productUid, object setting)
        {
            return TimingProducts.TryGetValue(productUid, out var timing) ? timing : null;
        }
    }

    /// <summary>A product billed by time: one copy per started unit of minutes.</summary>
    public class TimingProduct
    {
        public int UnitMinutes { get; set; } = 60;

        public decimal getCopies(int minutes)
        {
            return minutes <= 0 ? 1 : (minutes + UnitMinutes - 1) / UnitMinutes;
        }
    }
}
