/*
 * One cycle of a product repurchase reminder: the days the cycle covers, plus an sms flag and text
 * and a wx flag and text.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductReminderCycle : Entity
    {
        public int id { get; set; }

        /// <summary>
        /// productReminderUserId, productReminderUid and cycleNo are the properties tagged
        /// UniqueField; id is not tagged.
        /// </summary>
        [UniqueField]
        public int productReminderUserId { get; set; }

        [UniqueField]
        public long productReminderUid { get; set; }

        [UniqueField]
        public int cycleNo { get; set; }

        public int cycleDays { get; set; }

        public short smsNotice { get; set; }

        public string smsContent { get; set; }

        public short wxNotice { get; set; }

        public string wxContent { get; set; }
    }
}
