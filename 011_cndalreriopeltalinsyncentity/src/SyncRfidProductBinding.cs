using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// The tag id is the only unique field, so one tag binds to one product.
    /// </summary>
    public class SyncRfidProductBinding : Entity
    {
        /// <summary>
        /// ID
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 商户账号ID
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 商品UID
        /// </summary>
        public long productUid { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        [UniqueField]
        public string rfidCardId { get; set; }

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
