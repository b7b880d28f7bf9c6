using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Links an attribute to a product. The two uids together form the unique key.
    /// </summary>
    public class SyncFlavorProduct:Entity
    {

        public int userId { get; set; }
        /// <summary>
        /// 是    属性UID
        /// </summary>
        [UniqueField]
        public long productattributeUid { get; set; }

       /// <summary>
        /// 是    商品UID
        /// </summary>
        [UniqueField]
        public long productUid { get; set; }

         /// <summary>
        /// 否    商品单位UID
        /// </summary>
        public long? productUnitUid { get; set; }

         /// <summary>
        /// 否    商品数量
        /// </summary>
        public decimal productQuantity { get; set; }

    }
}
