/*
 * Holds one synced link between a case product with its unit and an item product with its unit and
 * the quantity of that item. The row is scoped by userId and identified by uid. Every member is
 * nullable, so a field the sync data leaves out stays null rather than becoming zero.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCaseProductItem : Entity
    {
        private int? _userId;
        public virtual int? userId { get { return _userId; } set { _userId = value; } }

        private long? _uid;
        /// <summary>
        /// uid is the member marked UniqueField, and here it is given the argument true.
        /// </summary>
        [UniqueField(true)]
        public virtual long? uid { get { return _uid; } set { _uid = value; } }

        private long? _caseProductUid;
        public virtual long? caseProductUid { get { return _caseProductUid; } set { _caseProductUid = value; } }

        private long? _caseProductUnitUid;
        public virtual long? caseProductUnitUid { get { return _caseProductUnitUid; } set { _caseProductUnitUid = value; } }

        private long? _caseItemProductUid;
        public virtual long? caseItemProductUid { get { return _caseItemProductUid; } set { _caseItemProductUid = value; } }

        private long? _caseItemProductUnitUid;
        public virtual long? caseItemProductUnitUid { get { return _caseItemProductUnitUid; } set { _caseItemProductUnitUid = value; } }

        private decimal? _caseItemProductQuantity;
        public virtual decimal? caseItemProductQuantity { get { return _caseItemProductQuantity; } set { _caseItemProductQuantity = value; } }

        /// <summary>
        /// ingredientType and areaUid are plain auto-properties rather than virtual wrappers, so a
        /// derived class cannot override them.
        /// </summary>
        public short? ingredientType { get; set; }

        public long? areaUid { get; set; }

        public short? _diningMode;
        public virtual short? diningMode { get { return _diningMode; } set { _diningMode = value; } }
    }
}
