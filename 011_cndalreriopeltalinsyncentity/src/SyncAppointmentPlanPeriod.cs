/*
 * Holds one time slot of an appointment plan, linked through planUserId and planUid. Start and end
 * are TimeSpan values, and the customer limit is optional, with null distinct from 0.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>预约时间段</summary>
    public class SyncAppointmentPlanPeriod : Entity
    {
        /// <summary>
        /// id is an int while the plan link fields are long.
        /// </summary>
        public int id { get; set; }
        public long planUserId { get; set; }
        public long planUid { get; set; }

        /// <summary>开始时间</summary>
        public TimeSpan timeStart { get; set; }
        /// <summary>结束时间</summary>
        public TimeSpan timeEnd { get; set; }
        /// <summary>可约人数限制</summary>
        public int? customerNumLimit { get; set; }
    }
}
