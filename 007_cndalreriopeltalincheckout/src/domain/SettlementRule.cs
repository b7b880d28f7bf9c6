using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 结算规则
    /// </summary>
    [Serializable]
    public class SettlementRule
    {
        public virtual long Uid { get; set; }
        public virtual string DiscountName { get; set; }
        public virtual string DiscountType { get; set; }
    }
}
