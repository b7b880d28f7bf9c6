using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Assigns a product to a kitchen display category through categoryUid.
    /// </summary>
    public class SyncKdsProcessCustomProduct : Entity
    {
        /// <summary>
        /// 是	账号
        /// </summary>
        public long userId { get; set; }


        public long uid { get; set; }

        /// <summary>
        /// 是	出单机类型
        /// </summary>
        public short processType { get; set; }

        /// <summary>
        /// 是	加工分类uid
        /// </summary>
        public long categoryUid { get; set; }

        /// <summary>
        /// 是	商品UID
        /// </summary>
        public long productUid { get; set; }

        /// <summary>
        /// 是	创建时间
        /// </summary>
        public DateTime createDatetime { get; set; }

        /// <summary>
        /// 否	放单超时时间
        /// </summary>
        public int? plateDishOverTime { get; set; }

        /// <summary>
        /// 否	制作超时时间
        /// </summary>
        public int? cookDishOverTime { get; set; }
    }
}
