using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 预付卡规则: the products it pays for, and whether the customer discount still applies.
    /// </summary>
    [Serializable]
    public class PrepaidCardRule : ProductSelectRule
    {
        public virtual long UserId { get; set; }
        public virtual string Name { get; set; }
        public virtual bool EnjoyCustomerDiscount { get; set; }
        public virtual long? ShoppingCardRuleUid { get; set; }
    }
}
