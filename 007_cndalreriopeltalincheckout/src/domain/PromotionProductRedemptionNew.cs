/*
 * Links one product to a redemption group and an option package through three plain long Uids,
 * each reading 0 until set. It extends PromotionRuleConfiguration, overrides nothing in this class
 * and stores values only.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionProductRedemptionNew : PromotionRuleConfiguration
    {
        private long uid;
        private long productUid;
        /// <summary>
        /// None of the Uids is nullable, so an unassigned link cannot be told apart from a Uid of
        /// 0.
        /// </summary>
        private long promotionProductRedemptionGroupUid;
        private long promotionOptionPackageUid;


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


        public virtual long ProductUid
        {
            set
            {
                this.productUid = value;
            }
            get
            {
                return this.productUid;
            }
        }


        public virtual long PromotionProductRedemptionGroupUid
        {
            set
            {
                this.promotionProductRedemptionGroupUid = value;
            }
            get
            {
                return this.promotionProductRedemptionGroupUid;
            }
        }



        public virtual long PromotionOptionPackageUid
        {
            set
            {
                this.promotionOptionPackageUid = value;
            }
            get
            {
                return this.promotionOptionPackageUid;
            }
        }
    }
}
