using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 属性包参与规则(按包汇总): which promotions (Act*) and coupons (Coupon*) an attribute package
    /// takes part in.
    /// </summary>
    [Serializable]
    public class ProductAttrPackPartRule
    {
        public virtual long PackageUid { get; set; }
        public virtual bool ActIncludeAll { get; set; }
        public virtual bool ActExcludeAll { get; set; }
        public virtual List<long> ActIncludeRuleUids { get; set; } = new List<long>();
        public virtual List<long> ActExcludeRuleUids { get; set; } = new List<long>();
        public virtual bool CouponIncludeAll { get; set; }
        public virtual bool CouponExcludeAll { get; set; }
        public virtual List<long> CouponIncludeRuleUids { get; set; } = new List<long>();
        public virtual List<long> CouponExcludeRuleUids { get; set; } = new List<long>();
    }
}
