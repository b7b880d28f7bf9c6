using System;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 分类积分规则: type 1 gives FixedPoint per unit; type 2 SellPricePercent percent of the money.
    /// </summary>
    [Serializable]
    public class CategoryPointRule
    {
        public virtual long CategoryUid { get; set; }
        public virtual int RuleType { get; set; }
        public virtual decimal? FixedPoint { get; set; }
        public virtual decimal? SellPricePercent { get; set; }

        public virtual decimal? calculatePoint(decimal quantity, decimal money)
        {
            if (RuleType == 1)
            {
                return FixedPoint == null ? (decimal?)null : NumberUtil.getPointAfterRound(FixedPoint.Value * quantity);
            }
            if (RuleType == 2)
            {
                return SellPricePercent == null ? (decimal?)null : NumberUtil.getPointAfterRound(money * SellPricePercent.Value / 100);
            }
            return null;
        }
    }
}
