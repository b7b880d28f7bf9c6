/*
 * Describes a redemption promotion group: a required total amount and type, a redemption price, a
 * times limit, two bool switches, an optional product-selection rule given by Uid and as an
 * object, and the option packages that make up the offer. It extends PromotionRuleConfiguration,
 * and its only logic is couponToTimes, which always returns int.MaxValue.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionProductRedemptionGroup : PromotionRuleConfiguration
    {
        /// <summary>
        /// RequireTotalAmount, RequireType, RedemptionPrice and LimitTimes are nullable, so null
        /// reads as unset rather than zero, and callers must check HasValue before reading Value.
        /// </summary>
        private decimal? requireTotalAmount;
        private int? requireType;
        private decimal? redemptionPrice;
        private long uid;
        /// <summary>
        /// The Uid and the PromotionProductSelectionRule object are set separately and never kept
        /// in step here.
        /// </summary>
        private long? promotionProductSelectionRuleUid;
        private int? limitTimes;
        private PromotionProductSelectionRule promotionProductSelectionRule;

        // 需要的金额满足套餐中所有的赠品的价格
        private IList<PromotionOptionPackage> promotionOptionPackages = new List<PromotionOptionPackage>();


        /// <summary>
        /// Both switches default to false. LimitSameProduct here is a bool, while
        /// PromotionGradientDiscount has an int? property of the same name, so code handling both
        /// cannot share one type.
        /// </summary>
        bool isWholeMulti = false;

        bool limitSameProduct = false;


        public virtual PromotionProductSelectionRule PromotionProductSelectionRule
        {
            get => promotionProductSelectionRule;
            set => promotionProductSelectionRule = value;
        }


        public virtual decimal? RequireTotalAmount
        {
            set
            {
                this.requireTotalAmount = value;
            }
            get
            {
                return this.requireTotalAmount;
            }
        }


        public virtual int? RequireType
        {
            set
            {
                this.requireType = value;
            }
            get
            {
                return this.requireType;
            }
        }



        public virtual decimal? RedemptionPrice
        {
            set
            {
                this.redemptionPrice = value;
            }
            get
            {
                return this.redemptionPrice;
            }
        }
        /// <summary>
        /// The package list starts empty; its setter accepts any list, including null.
        /// </summary>
        public virtual IList<PromotionOptionPackage> PromotionOptionPackages
        {
            set
            {
                this.promotionOptionPackages = value;
            }
            get
            {
                return this.promotionOptionPackages;
            }
        }


        public virtual long Uid
        {
            set
            {
                this.uid = value;
            }
            get
            {
                return this.uid;
            }
        }




        public virtual long? PromotionProductSelectionRuleUid
        {
            set
            {
                this.promotionProductSelectionRuleUid = value;
            }
            get
            {
                return this.promotionProductSelectionRuleUid;
            }
        }


        public virtual int? LimitTimes
        {
            set
            {
                this.limitTimes = value;
            }
            get
            {
                return this.limitTimes;
            }
        }





        public virtual bool IsWholeMulti
        {
            set
            {
                this.isWholeMulti = value;
            }
            get
            {
                return this.isWholeMulti;
            }
        }

        public virtual bool LimitSameProduct
        {
            set
            {
                this.limitSameProduct = value;
            }
            get
            {
                return this.limitSameProduct;
            }
        }

        /// <summary>
        /// Returns int.MaxValue whatever LimitTimes or any other field holds.
        /// </summary>
        public override int couponToTimes()
        {
            return int.MaxValue;
        }
    }
}
