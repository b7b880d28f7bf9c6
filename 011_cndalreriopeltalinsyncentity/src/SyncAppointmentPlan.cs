/*
 * Holds one appointment plan: its name, an enable flag, timestamps and date restrictions. Two of
 * those restrictions are JSON strings that this class neither parses nor validates. Only uid is
 * tagged UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>预约方案</summary>
    public class SyncAppointmentPlan : Entity
    {
        /// <summary>
        /// userId is a plain long, so an unset value reads as 0.
        /// </summary>
        public long userId { get; set; }
        [UniqueField]
        public long uid { get; set; }

        /// <summary>方案名称</summary>
        public string planName { get; set; }

        /// <summary>创建用户Id</summary>
        public long? createCashierUid { get; set; }

        /// <summary>启用</summary>
        public short enable { get; set; }

        /// <summary>系统创建时间</summary>
        public DateTime createdDateTime { get; set; }

        /// <summary>系统修改时间</summary>
        public DateTime updatedDatetime { get; set; }

        /// <summary>预约日期限制,按月:1,按周:2</summary>
        public short? dateLimitCode { get; set; }

        /// <summary>预约日期限制,json格式</summary>
        public string dateLimitJson { get; set; }

        /// <summary>不可预约日期集合,JSON,yyyy-MM-dd</summary>
        public string excludeDateTime { get; set; }
    }
}
