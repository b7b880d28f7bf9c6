using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 电子秤规则
    /// </summary>
    public class SyncScaleRule : Entity
    {
        /// <summary>
        /// 所属者用户编号
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 规则uid
        /// </summary>
        public long uid { get; set; }

        /// <summary>
        /// 电子秤编号
        /// </summary>
        public string scaleNumber { get; set; }

        /// <summary>
        /// 电子秤名称
        /// </summary>
        public string scaleName { get; set; }

        /// <summary>
        /// Free text for the brand and model of the scale.
        /// </summary>
        public string brandName { get; set; }

        public string modelName { get; set; }

        /// <summary>
        /// 联网IP地址
        /// </summary>
        public string ipAddress { get; set; }

        /// <summary>
        /// 端口号
        /// </summary>
        public string portNumber { get; set; }

        /// <summary>
        /// 操作人ID
        /// </summary>
        public long operateUserId { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public short enable { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 秤格式类型1格式HC/2格式MT
        /// </summary>
        public short? scaleFormatType { get; set; }
    }
}
