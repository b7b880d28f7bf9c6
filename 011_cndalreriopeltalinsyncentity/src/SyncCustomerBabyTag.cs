using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Member tag. uid carries the UniqueField mark and is the key used when syncing records.
    /// </summary>
    public class SyncCustomerBabyTag:Entity
    {
        /// <summary>
        /// 是	所属商户ID
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 是	标签Uid
        /// </summary>
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 否	标签组Uid
        /// </summary>
        public long? groupUid { get; set; }

        /// <summary>
        /// 是	标签名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 否	排序
        /// </summary>
        public short? orderIndex { get; set; }

        /// <summary>
        /// 否	创建人ID
        /// </summary>
        public long? createdUserId { get; set; }

        /// <summary>
        /// 是	启用状态：0 停用 1 启用
        /// </summary>
        public int enable { get; set; }

        /// <summary>
        /// 是	创建时间
        /// </summary>
        public DateTime createDateTime { get; set; }

        /// <summary>
        /// 是	更新时间
        /// </summary>
        public DateTime updateDateTime { get; set; }
    }
}
