/*
 * Links a customer's baby record to one tag, together with the customer uid, an enable flag and
 * timestamps.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerBabyTagMapping : Entity
    {

        public long userId { get; set; }

        /// <summary>
        /// customerBabyUid and customerBabyTagUid carry UniqueField, while userId and customerUid
        /// do not.
        /// </summary>
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long customerBabyUid { get; set; }

        public long customerUid { get; set; }
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long customerBabyTagUid { get; set; }

        public short enable { get; set; }

        public DateTime createDateTime { get; set; }

        public DateTime updateDateTime { get; set; }
    }
}
