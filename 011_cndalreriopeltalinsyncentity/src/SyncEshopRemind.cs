using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Reminder shown to e-shop and retail customers during a time window.
    /// </summary>
    public class SyncEshopRemind : Entity
    {


        /// <summary>
        /// 是	ID
        /// </summary>
        public long id  { get; set; }

        /// <summary>
        /// 是	UserId
        /// </summary>
        public int userId  { get; set; }

        /// <summary>
        /// 否	开始时间
        /// </summary>
        public DateTime beginTime  { get; set; }

        /// <summary>
        /// 否	结束时间
        /// </summary>
        public DateTime endTime  { get; set; }

        /// <summary>
        /// 是	启用状态
        /// </summary>
        public int enable  { get; set; }

        /// <summary>
        /// 否	提示内容
        /// </summary>
        public string message  { get; set; }

        /// <summary>
        /// 否	D麦
        /// </summary>
        public int forEshop  { get; set; }

        /// <summary>
        /// 否	零售
        /// </summary>
        public int forRshop  { get; set; }
    }
}
