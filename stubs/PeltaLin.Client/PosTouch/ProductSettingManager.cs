// Stand-in for the POS client (PosTouch): the timing settings of products billed by time.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class ProductSettingManager
    {
        /// <summary>Product uid to its timing setting.</summary>
        public static Dictionary<long, TimingProduct> TimingProducts { get; } = new Dictionary<long, TimingProduct>();

        public static TimingProduct GetTimingProduct(long productUid, object setting)
        {
            return TimingProducts.TryGetValue(productUid, out var timing) ? timing : null;
        }
    }
}
