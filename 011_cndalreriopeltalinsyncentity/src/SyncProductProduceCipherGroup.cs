using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品/菜品制作口令组
	/// </summary>
    public class SyncProductProduceCipherGroup : Entity
	{
        /// <summary>
        /// 制作口令组唯一标识
        /// </summary>
        [UniqueField(true)]
        public long uid { get; set; }

        public long userId { get; set; }

        /// <summary>
        /// 制作口令
        /// </summary>
        public string cipher { get; set; }

        /// <summary>
        /// Orders groups within the same groupUid.
        /// </summary>
        public int sortNo { get; set; }

        /// <summary>
        /// 组uid
        /// </summary>
        public long groupUid { get; set; }


	}
}
