/*
 * Holds a cash-back promotion's required amount, back amount, optional stacking count and optional
 * product-selection rule, given both as a Uid and as an object. It extends
 * PromotionRuleConfiguration and adds no logic.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{

    public class PromotionCashBack : PromotionRuleConfiguration
    {
        private long uid;
        private decimal requireAmount;
        private decimal backAmount;
        /// <summary>
        /// The nullable Uid and the PromotionProductSelectionRule object are set separately and
        /// never synchronized here. Setting one leaves the other unchanged, so a null Uid can sit
        /// beside a non-null rule object.
        /// </summary>
        private long? promotionProductSelectionRuleUid;
        /// <summary>
        /// StackableQuantity is nullable, so null is distinct from 0.
        /// </summary>
        private int? stackableQuantity; // 可满减次数
        private PromotionProductSelectionRule promotionProductSelectionRule;
        public virtual PromotionProductSelectionRule PromotionProductSelectionRule
        {
            get => promotionProductSelectionRule;
            set => promotionProductSelectionRule = value;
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


        public virtual decimal RequireAmount
        {
            set
            {
                this.requireAmount = value;
            }
            get
            {
                return this.requireAmount;
            }
        }

        public virtual decimal BackAmount
        {
            set
            {
                this.backAmount = value;
            }
            get
            {
                return this.backAmount;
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


        public virtual int? StackableQuantity
        {
            set
            {
                this.stackableQuantity = value;
            }
            get
            {
                return this.stackableQuantity;
            }
        }
    }
}
