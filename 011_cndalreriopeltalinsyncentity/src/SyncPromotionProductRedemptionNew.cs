/*
 * Ties one product to a redemption group of a promotion rule. It carries promotionRuleUid,
 * promotionProductRedemptionGroupUid, productUid and promotionOptionPackageUid, with its own uid
 * as the UniqueField member.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionProductRedemptionNew : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _promotionRuleUid;
        public virtual long promotionRuleUid { get { return _promotionRuleUid; } set { _promotionRuleUid = value; } }

        /// <summary>
        /// All four reference ids are non-nullable longs, so a missing one reads as 0 rather than
        /// null, and nothing here checks that it refers to an existing row.
        /// </summary>
        private long _promotionProductRedemptionGroupUid;
        public virtual long promotionProductRedemptionGroupUid { get { return _promotionProductRedemptionGroupUid; } set { _promotionProductRedemptionGroupUid = value; } }

        private long _productUid;
        public virtual long productUid { get { return _productUid; } set { _productUid = value; } }

        private long _promotionOptionPackageUid;
        public virtual long promotionOptionPackageUid { get { return _promotionOptionPackageUid; } set { _promotionOptionPackageUid = value; } }
    }
}
