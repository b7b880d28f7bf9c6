/*
 * Holds one substitute product for a set-meal item. It points at the item through
 * caseProductItemUid and gives the substitute product, an optional unit, a decimal quantity and a
 * sort value.
 */
using cn.dalrerio.peltalin.sync.mapping;


namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncCaseProductItemExt object for NHibernate mapped table 'caserelation_product_item_ext'.
    /// </summary>
    public class SyncCaseProductItemExt : Entity
    {
        /// <summary>
        /// userId and uid both carry UniqueField; the other members do not.
        /// </summary>
        [UniqueField]
        public long userId { get; set; }
        [UniqueField]
        public long uid { get; set; }
        public long caseProductItemUid { get; set; }
        public long substituteProductUid { get; set; }
        public long? substituteProductUnitUid { get; set; }
        public decimal substituteProductQuantity { get; set; }
        public short sortValue { get; set; }
    }
}
