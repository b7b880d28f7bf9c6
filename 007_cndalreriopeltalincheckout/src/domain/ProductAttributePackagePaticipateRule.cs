using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 属性包参与规则
    /// </summary>
    [Serializable]
    public class ProductAttributePackagePaticipateRule
    {
        public virtual long Uid { get; set; }
        public virtual long PackageUid { get; set; }
        /// <summary>1 促销 2 优惠券</summary>
        public virtual int PromotionType { get; set; }
        /// <summary>1 全部参与 2 全部不参与 3 指定参与 4 指定不参与</summary>
        public virtual int IncludeType { get; set; }
        public virtual List<long> PromotionRuleUids { get; set; } = new List<long>();
    }
}
