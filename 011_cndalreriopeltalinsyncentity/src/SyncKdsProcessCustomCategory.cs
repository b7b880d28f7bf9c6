using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Custom kitchen display category. No UniqueField mark is set.
    /// </summary>
    public class SyncKdsProcessCustomCategory : Entity
    {
        /// <summary>
        /// 是	账号
        /// </summary>
        public long userId { get; set; }


        public long uid { get; set; }

        /// <summary>
        /// 是	加工分类名称
        /// </summary>
        public string categoryName { get; set; }

        /// <summary>
        /// 是	出单机类型
        /// </summary>
        public short processType { get; set; }

        /// <summary>
        /// 是	排序
        /// </summary>
        public int? orderIndex { get; set; }

        /// <summary>
        /// 是	启用状态
        /// </summary>
        public short enable { get; set; }

        /// <summary>
        /// 是	创建时间
        /// </summary>
        public DateTime createDatetime { get; set; }

        /// <summary>
        /// 是	显示字段
        /// </summary>
        public int? showProductColumns { get; set; }
    }
}
