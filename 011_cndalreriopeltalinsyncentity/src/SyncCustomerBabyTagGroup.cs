using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Tag group, keyed by uid through UniqueField. Member tags point here through their groupUid.
    /// </summary>
    public class SyncCustomerBabyTagGroup:Entity
    {
        /// <summary>
        /// 所属商户ID
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 标签组Uid
        /// </summary>
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 标签组名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 标签组类型
        /// 0表示单选， 1表示多选
        /// </summary>
        public short? groupType { get; set; }

        /// <summary>
        /// 是否必选
        /// 1表示必选， 0表示非必选
        /// </summary>
        public short? isRequired { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public short? orderIndex { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public short enable { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createDateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime updateDateTime { get; set; }
    }
}
