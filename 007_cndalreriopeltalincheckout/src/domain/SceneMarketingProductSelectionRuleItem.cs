/*
 * Holds one item of a product-selection rule: its own Uid, the owning rule's Uid, an entity type
 * string, an entity key and an include type code. It stores values only and does not extend
 * PromotionRuleConfiguration.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class SceneMarketingProductSelectionRuleItem
    {

        private long uid;
        /// <summary>
        /// The owning rule Uid is non-nullable and reads 0 until set.
        /// </summary>
        private long promotionProductSelectionRuleUid;
        /// <summary>
        /// EntityType is a free string and IncludeType a plain int. Nothing here checks either
        /// against a fixed set, so any value is stored as given, and a null EntityType stays null.
        /// </summary>
        private string entityType;
        private long entityKey;
        private int includeType;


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




        public virtual long PromotionProductSelectionRuleUid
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




        public virtual string EntityType
        {
            set
            {
                this.entityType = value;
            }
            get
            {
                return this.entityType;
            }
        }




        public virtual long EntityKey
        {
            set
            {
                this.entityKey = value;
            }
            get
            {
                return this.entityKey;
            }
        }


        public virtual int IncludeType
        {
            set
            {
                this.includeType = value;
            }
            get
            {
                return this.includeType;
            }
        }

    }
}
