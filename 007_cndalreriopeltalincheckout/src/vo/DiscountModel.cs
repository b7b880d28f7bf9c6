/*
 * Describes one kind of discount that can apply to a basket: a type, an optional third-party
 * discount, a promotion rule configuration, a match type and an optional key. getModelKey supplies
 * a key when none was set, and isMatch decides whether two models count as the same.
 */
using System;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class DiscountModel
    {
        private string modelKey;

        private DiscountModelType discountModelType;

        public ThirdDiscount ThirdDiscount { get; set; }

        /// <summary>
        /// 1 by default; a value of 2 on either side of isMatch also requires the same promotion
        /// rule uid.
        /// </summary>
        private int matchType = 1;

        /// <summary>
        /// The one-argument constructor keeps this fresh configuration; the two-argument one
        /// replaces it.
        /// </summary>
        private PromotionRuleConfiguration promotionRuleConfiguration = new PromotionRuleConfiguration();

        public DiscountModel(DiscountModelType discountModelType)
        {
            this.discountModelType = discountModelType;
        }

        public DiscountModel(DiscountModelType discountModelType, PromotionRuleConfiguration promotionRuleConfiguration)
        {
            this.discountModelType = discountModelType;
            this.promotionRuleConfiguration = promotionRuleConfiguration;
        }

        public virtual DiscountModelType DiscountModelType
        {
            get
            {
                return discountModelType;
            }
            set
            {
                this.discountModelType = value;
            }
        }

        public virtual PromotionRuleConfiguration PromotionRuleConfiguration
        {
            get
            {
                return promotionRuleConfiguration;
            }
            set
            {
                this.promotionRuleConfiguration = value;
            }
        }

        /// <summary>
        /// Returns the stored field as is, null when unset; getModelKey supplies the fallback.
        /// </summary>
        public virtual string ModelKey
        {
            get
            {
                return modelKey;
            }
            set
            {
                this.modelKey = value;
            }
        }

        public virtual int MatchType
        {
            get
            {
                return matchType;
            }
            set
            {
                this.matchType = value;
            }
        }


        /// <summary>
        /// With no explicit key, uses the customer pass product uid when the configuration has that
        /// option open, otherwise the promotion rule uid, both as text.
        /// </summary>
        public virtual string getModelKey()
        {
            if (modelKey == null)
            {
                if (this.promotionRuleConfiguration.isOpenCustomerPassProduct())
                {
                    return this.promotionRuleConfiguration.CustomerPassProduct.Uid.ToString();
                }
                return this.promotionRuleConfiguration.PromotionRule.Uid.ToString();
            }
            else
            {
                return modelKey;
            }
        }

        /// <summary>
        /// Models of different types never match. With both match types at 1, any two models of one
        /// type match; if either is 2, their promotion rule uids must also be equal.
        /// </summary>
        public virtual bool isMatch(DiscountModel model)
        {
            if (model == null)
            {
                return false;
            }
            if (this.discountModelType != model.discountModelType)
            {
                return false;
            }
            if (this.matchType == 2 || model.matchType == 2)
            {
                if (this.PromotionRuleConfiguration.PromotionRule.Uid != model.PromotionRuleConfiguration.PromotionRule.Uid)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
