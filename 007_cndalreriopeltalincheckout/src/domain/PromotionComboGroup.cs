/*
 * Describes a combo promotion group: a name, a price, an optional third-party code, a coupon usage
 * count and switches for coupon price and matching, plus the combo entries and option packages
 * that make it up. The only logic is couponToTimes, which turns the nullable CouponUsageNum into a
 * count and uses int.MaxValue when none is set.
 */
using cn.dalrerio.peltalin.checkout.util;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionComboGroup : PromotionRuleConfiguration
    {
        private long uid;
        private decimal comboPrice;
        private string comboName;
        private string thirdPartySkuCode;
        private int? couponUsageNum;

        /* 开启优惠券组合价 */
        public bool OpenCouponComboPrice { get; set; } = false;
        /* 优惠券组合价 */
        public decimal CouponComboPrice { get; set; } = 0m;

        /* 停用自动匹配 */
        public bool NotAutoMatchCombo { get; set; } = false;

        /*相同商品 */
        public bool IsSameProductMatchCombo { get; set; } = false;

        /// <summary>
        /// AllowPosChangePrice is the only switch that defaults to true; the other switches default
        /// to false and CouponComboPrice to 0.
        /// </summary>
        public bool AllowPosChangePrice { get; set; } = true;

        /// <summary>
        /// Both collections start empty, so a new group can be filled without allocating a list.
        /// Their setters accept any IList, including null or a read-only list, and a read-only list
        /// would make Add throw.
        /// </summary>
        private IList<PromotionCombo> promotionCombos = new List<PromotionCombo>();

        private IList<PromotionOptionPackage> promotionOptionPackages = new List<PromotionOptionPackage>();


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


        public virtual decimal ComboPrice
        {
            set
            {
                this.comboPrice = value;
            }
            get
            {
                return this.comboPrice;
            }
        }






        public virtual string ComboName
        {
            set
            {
                this.comboName = value;
            }
            get
            {
                return this.comboName;
            }
        }




        public virtual string ThirdPartySkuCode
        {
            set
            {
                this.thirdPartySkuCode = value;
            }
            get
            {
                return this.thirdPartySkuCode;
            }
        }


        public virtual int? CouponUsageNum
        {
            set
            {
                this.couponUsageNum = value;
            }
            get
            {
                return this.couponUsageNum;
            }
        }


        public virtual IList<PromotionCombo> PromotionCombos
        {
            set
            {
                this.promotionCombos = value;
            }
            get
            {
                return this.promotionCombos;
            }
        }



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



        /// <summary>
        /// Overrides the base class member: a null CouponUsageNum gives int.MaxValue, otherwise its
        /// value is returned, so CouponUsageNum 3 gives 3 and 0 gives 0.
        /// </summary>
        public override int couponToTimes()
        {
            return couponUsageNum == null ? int.MaxValue : couponUsageNum.Value;
        }

    }
}
