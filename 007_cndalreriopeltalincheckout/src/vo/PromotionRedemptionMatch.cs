using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// 换购活动匹配: a redemption the basket has earned and not yet taken: from the option package,
    /// Quantity more units of its products may be redeemed, OptionQuantity of them per
    /// redemption.
    /// </summary>
    public class PromotionRedemptionMatch : PromotionMatch
    {
        /// <summary>按数量挑选</summary>
        public const int OPTION_TYPE_QUANTITY = 2;

        public PromotionRedemptionMatch(PromotionProductRedemptionGroup promotion, PromotionOptionPackage package, decimal quantity)
        {
            Promotion = promotion;
            Package = package;
            Quantity = quantity;
        }

        public PromotionProductRedemptionGroup Promotion { get; private set; }

        public PromotionOptionPackage Package { get; private set; }

        /// <summary>
        /// 还可换购的数量
        /// </summary>
        public decimal Quantity { get; private set; }

        /// <summary>
        /// The products that may be redeemed.
        /// </summary>
        public List<long> ProductUids
        {
            get { return Package.PromotionProductRedemptions.Select(i => i.ProductUid).Distinct().ToList(); }
        }

        public override string GetTitle()
        {
            return Promotion.PromotionRule.Name;
        }

        public override bool IsDisplay()
        {
            return Quantity > 0;
        }

        public override int OptionType()
        {
            return OPTION_TYPE_QUANTITY;
        }

        public override decimal? GetOptionQuantity()
        {
            return Quantity;
        }

        public override decimal GetOnceRedemptionQuantity()
        {
            return Package.OptionQuantity.GetValueOrDefault(1);
        }
    }
}
