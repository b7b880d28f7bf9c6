using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 批次售卖成本: how much of a line is sold from one batch.
    /// </summary>
    [Serializable]
    public class ProductBatchCostVo
    {
        public virtual string BatchNo { get; set; }
        public virtual decimal Quantity { get; set; }
        public virtual decimal? BuyPrice { get; set; }
    }
}
