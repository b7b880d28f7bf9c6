/*
 * Sync record that assigns a custom pay method code to a cashier uid and stores an assignment
 * datetime. userId and uid carry UniqueField from the mapping namespace, and id does not.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomPayMethodAssignCashier : Entity
    {

        public int id { get; set; }


        [UniqueField]
        public int userId { get; set; }


        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 自定义支付方式code
        /// </summary>
        public int code { get; set; }
        public long cashierUid { get; set; }

        /// <summary>
        /// 是	分配日期
        /// </summary>
        public DateTime datetime { get; set; }
    }
}
