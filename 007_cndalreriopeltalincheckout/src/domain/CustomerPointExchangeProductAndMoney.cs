using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 积分加钱兑换商品: a product given for RequirePoint points plus RequireMoney money.
    /// </summary>
    [Serializable]
    public class CustomerPointExchangeProductAndMoney
    {
        public virtual long Uid { get; set; }
        public virtual long PointExchangeRuleUid { get; set; }
        public virtual long ProductUid { get; set; }
        public virtual decimal? RequirePoint { get; set; }
        public virtual decimal? RequireMoney { get; set; }
        public virtual DateTime? BeginDateTime { get; set; }
        public virtual DateTime? EndDateTime { get; set; }
        public virtual List<long?> CustomerCategoryUids { get; set; } = new List<long?>();
    }
}
