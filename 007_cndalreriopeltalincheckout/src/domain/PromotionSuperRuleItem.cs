using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 叠加规则明细
    /// </summary>
    [Serializable]
    public class PromotionSuperRuleItem
    {
        public virtual long Uid { get; set; }
        public virtual long PromotionRuleUid { get; set; }
        /// <summary>1 规则 2 类型</summary>
        public virtual int LevelType { get; set; }
        /// <summary>1 可叠加 2 不可叠加</summary>
        public virtual int SuperType { get; set; }
    }
}
