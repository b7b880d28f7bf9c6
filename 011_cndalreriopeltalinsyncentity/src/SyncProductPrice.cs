/*
 * Stores the last purchase price for a product, with productUid as the UniqueField member and no
 * uid of its own. lastBuyPrice is null when no price is held.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductPrice : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _productUid;
        [UniqueField()]
        public virtual long productUid { get { return _productUid; } set { _productUid = value; } }

        private decimal? _lastBuyPrice;
        public virtual decimal? lastBuyPrice { get { return _lastBuyPrice; } set { _lastBuyPrice = value; } }
    }
}
