/*
 * Holds a cashier's handheld login restriction: a limitLoginScope flag and an optional radius,
 * plus owner ids and a creation time.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary> 收银员手持设备登录限制 </summary>
    public class SyncCashierHandheldDeviceLimit : Entity
    {
        public long userId { get; set; }
        public long uid { get; set; }
        /// <summary>收银员Uid</summary>
        public long cashierUid { get; set; }
        /// <summary>
        /// limitLoginScope is a non-nullable short, while the radius next to it may be null.
        /// </summary>
        public short limitLoginScope { get; set; }
        /// <summary>登录范围半径</summary>
        public int? loginScopeRadii { get; set; }
        public DateTime createDatetime { get; set; }
    }
}
