using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品/菜品制作口令关联
	/// </summary>
    public class SyncProductProduceCipher : Entity
	{
        /// <summary>
        /// 数据唯一标识
        /// </summary>
        [UniqueField(true)]
        public long uid { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public long productUid { get; set; }

        /// <summary>
        /// 商品属性组ID
        /// </summary>
        public long productAttributeUid { get; set; }

        /// <summary>
        /// No comment marks the owning account; the unique field is uid.
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 制作口令类型：0商品1加料组（制作口令类型值=加料组类型+1）
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 制作口令组ID
        /// </summary>
        public long cipherGroupUid { get; set; }
	}
}
