using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 次卡商品明细: a product of a pass, how many times the pass gives it and how many are left.
    /// </summary>
    [Serializable]
    public class PassProductItem
    {
        public virtual long Uid { get; set; }
        public virtual long PassProductUid { get; set; }
        public virtual long ProductUid { get; set; }
        public virtual decimal ProductPrice { get; set; }
        public virtual int Times { get; set; }
        public virtual int AvailableTimes { get; set; }
    }
}
