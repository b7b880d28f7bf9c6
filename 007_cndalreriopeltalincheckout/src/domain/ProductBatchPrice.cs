using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 批次价格
    /// </summary>
    [Serializable]
    public class ProductBatchPrice
    {
        public virtual long Uid { get; set; }
        public virtual long UserId { get; set; }
        public virtual long ProductUid { get; set; }
        public virtual string BatchNo { get; set; }
        public virtual decimal? BatchPrice { get; set; }
    }
}
