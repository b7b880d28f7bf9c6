/*
 * Holds one promotion stacking rule, pairing a promotion type with a super promotion type and a
 * list of rule items. Assigning either type string also derives its coupon flag and discount model
 * type, so those derived values stay in step with the last type assigned.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionSuperRule
    {
        private long uid;
        private String promotionType;
        private long promotionRuleUid;
        private String superPromotionType;
        private int levelType = 0;
        private int superType = 0;

        //优惠券相关
        private Boolean isCouponType = false;
        private Boolean isSuperCouponType = false;
        private DiscountModelType modelType;
        private DiscountModelType superModelType;

        /// <summary>
        /// These flags and model types are recomputed by the PromotionType and SuperPromotionType
        /// setters, so a value set here is overwritten by any later type assignment.
        /// </summary>
        public virtual Boolean IsCouponType
        {
            get { return isCouponType; }
            set { isCouponType = value; }
        }
        public virtual Boolean IsSuperCouponType
        {
            get { return isSuperCouponType; }
            set { isSuperCouponType = value; }
        }

        public virtual DiscountModelType SuperModelType
        {
            get { return superModelType; }
            set { superModelType = value; }
        }

        public virtual DiscountModelType ModelType
        {
            get { return modelType; }
            set { modelType = value; }
        }

        //优惠详情
        private List<PromotionSuperRuleItem> items = new List<PromotionSuperRuleItem>();

        /// <summary>
        /// Starts as an empty list, so items can be added without a null check unless this setter
        /// replaces it.
        /// </summary>
        public virtual List<PromotionSuperRuleItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        public virtual int SuperType
        {
            get { return superType; }
            set { superType = value; }
        }

        public virtual int LevelType
        {
            get { return levelType; }
            set { levelType = value; }
        }



        public virtual String SuperPromotionType
        {
            get { return superPromotionType; }
            // Same parsing as PromotionType, applied to the super side.
            set { 
                superPromotionType = value;
                isSuperCouponType = value.EndsWith("Coupon");
                superModelType = DiscountModelTypeUtil.getDiscountModelType(value.Replace("Coupon",""));
            }
        }

        /// <summary>
        /// 优惠策略Uid
        /// </summary>
        public virtual long PromotionRuleUid
        {
            get { return promotionRuleUid; }
            set { promotionRuleUid = value; }
        }

        public virtual String PromotionType
        {
            get { return promotionType; }
            set { 
                // For "CashCoupon", the coupon flag becomes true and the model type is looked up
                // for "Cash". Replace removes every occurrence of "Coupon", not only the suffix.
                promotionType = value;
                // A null value throws here, after promotionType has already been assigned.
                isCouponType = value.EndsWith("Coupon");
                modelType = DiscountModelTypeUtil.getDiscountModelType(value.Replace("Coupon",""));
            }
        }

        /// <summary>
        /// 优惠规则叠加支持Uid
        /// </summary>
        public virtual long Uid
        {
            get { return uid; }
            set { uid = value; }
        }
    }
}
