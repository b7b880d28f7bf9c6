/*
 * Links a product reminder to one product. All three properties are tagged UniqueField, so only
 * the whole triple marks the row.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品复购提醒-商品关联表
    /// </summary>
    public class SyncProductReminderProduct : Entity
    {
        [UniqueField]
		public int productReminderUserId { get; set; }

        [UniqueField]
		public long productReminderUid { get; set; }

        
        [UniqueField]
		public long productUid { get; set; }
	}
}
