using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 积分兑换规则明细: GiftQuantity units for PointToExchange points plus AmountToExchange money.
    /// </summary>
    [Serializable]
    public class CustomerPointExchangeRuleItem
    {
        public virtual long Uid { get; set; }
        public virtual long CustomerPointExchangeRuleUid { get; set; }
        public virtual decimal GiftQuantity { get; set; }
        public virtual decimal? AmountToExchange { get; set; }
        public virtual decimal? PointToExchange { get; set; }
    }
}
