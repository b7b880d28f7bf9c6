using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 供应商
    /// </summary>
    public class SyncSupplier:Entity
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 供应商编号
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// 所属用户
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 供应商名字
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string linkman { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string gender { get; set; }

        /// <summary>
        /// 电话号码
        /// </summary>
        public string tel { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        public int enable { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime? createdDatetime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public System.DateTime? updatedDatetime { get; set; }
    }
}
