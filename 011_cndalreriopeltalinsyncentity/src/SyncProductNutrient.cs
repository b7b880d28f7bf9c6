/*
 * Records one nutrient amount for a product: productUid, nutrientUid and a required quantity.
 * Alongside them it keeps a per-unit name, NRV rate, nutrient name, level and standard quantity.
 * It sits under a userId, with uid as the UniqueField member.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductNutrient : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField()]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _productUid;
        public virtual long productUid { get { return _productUid; } set { _productUid = value; } }

        private long _nutrientUid;
        public virtual long nutrientUid { get { return _nutrientUid; } set { _nutrientUid = value; } }

        /// <summary>
        /// quantity is a non-nullable decimal that reads 0 when unset, while the later numeric
        /// members are nullable.
        /// </summary>
        private decimal _quantity;
        public virtual decimal quantity { get { return _quantity; } set { _quantity = value; } }

        /// <summary>
        /// These five trailing members are virtual auto-properties, so they stay overridable like
        /// the wrapped ones.
        /// </summary>
        public virtual string perUnitName { get; set; }

        public virtual decimal? nrvRate { get; set; }

        public virtual string nutrientName { get; set; }

        public virtual int? level { get; set; }

        public virtual decimal? standardQuantity { get; set; }
    }
}
