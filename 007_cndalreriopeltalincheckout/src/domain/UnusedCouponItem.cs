using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 未使用的优惠券及原因
    /// </summary>
    [Serializable]
    public class UnusedCouponItem
    {
        public virtual string Code { get; set; }
        public virtual string Reason { get; set; }
        public virtual string RuleName { get; set; }
    }
}
