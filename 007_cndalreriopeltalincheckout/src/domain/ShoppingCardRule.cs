using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 购物卡规则
    /// </summary>
    [Serializable]
    public class ShoppingCardRule
    {
        public virtual long Uid { get; set; }
        public virtual long UserId { get; set; }
        public virtual string Name { get; set; }
        public virtual long? ShoppingCardProductSelectionRuleUid { get; set; }
        /// <summary>单笔支付上限</summary>
        public virtual decimal? PayLimit { get; set; }
        public virtual int Enable { get; set; }
    }
}
