/*
 * Holds one reason text for a user, with uid the only property tagged UniqueField and enable a
 * plain int.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserTicketRefundReversedReason : Entity
    {
        [UniqueField]
        public long uid { get; set; }
        public long userId { get; set; }
        public string content { get; set; }
        public int enable { get; set; }
    }
}
