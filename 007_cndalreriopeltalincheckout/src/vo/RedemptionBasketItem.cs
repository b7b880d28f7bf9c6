/*
 * Adds one value to NormalBasketItem: a promotion rule uid, stored and returned unchanged through
 * a virtual property.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class RedemptionBasketItem : NormalBasketItem
    {
        private long promotionRuleUid;

        public virtual long PromotionRuleUid
        {
            get
            {
                return promotionRuleUid;
            }
            set
            {
                promotionRuleUid = value;
            }
        }
    }
}
