/*
 * Ties a product to an add-on package for one merchant, with short flags for whether the package
 * is required and what kind it is.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品加料组映射关系
    /// </summary>
    public class SyncProductAttributePackageMapping : Entity
    {
        /// <summary>
        /// userId is an int here, while both uids are long.
        /// </summary>
        public int userId { get; set; }

        //加料组商品ID
        public long productUid { get; set; }

        public long productAttributePackageUid { get; set; }

        //是否是必须添加的加料组
        public short isRequired { get; set; }

        //菜品加料商品类型,1辅料菜品2附带商品3专属商品
        public short packageType { get; set; }

        /// <summary>
        /// 加料可多次选择限制次数
        /// </summary>
        public int? selectedNumLimit { get; set; }
    }
}
