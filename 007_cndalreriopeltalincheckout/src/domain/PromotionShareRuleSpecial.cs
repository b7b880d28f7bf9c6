using System;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 特殊互斥: two promotion types that never stack on one product.
    /// </summary>
    [Serializable]
    public class PromotionShareRuleSpecial
    {
        public virtual DiscountModelType ModelType1 { get; set; }
        public virtual DiscountModelType ModelType2 { get; set; }

        public PromotionShareRuleSpecial(DiscountModelType modelType1, DiscountModelType modelType2)
        {
            ModelType1 = modelType1;
            ModelType2 = modelType2;
        }
    }
}
