/*
 * Carries the area name, table name and customer address bound to a queued pre-order, looked up by
 * orderNo. Each property is virtual over its own private field, so a subclass can override access.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 排队绑定关联
    /// </summary>
    public class SyncQueuePreOrderBindTable : Entity
    {
        /// <summary>
        /// These fields start as null, and nothing in this class fills in defaults.
        /// </summary>
        private String _orderNo;
        private String _restaurantAreaName;
        private String _restaurantTableName;
        private String _customerAddress;
            
        /// <summary>
        /// 订单号
        /// </summary>
        public virtual String orderNo
        {
            get { return _orderNo; }
            set { _orderNo = value; }
        }
            
        /// <summary>
        /// 区域名
        /// </summary>
        public virtual String restaurantAreaName
        {
            get { return _restaurantAreaName; }
            set { _restaurantAreaName = value; }
        }
            
        /// <summary>
        /// 正常桌号（无换号时和排队单号相等）
        /// </summary>
        public virtual String restaurantTableName
        {
            get { return _restaurantTableName; }
            set { _restaurantTableName = value; }
        }
            
        /// <summary>
        /// customerAddress is the one property here without a description; like the others, it is
        /// stored and returned as given.
        /// </summary>
        public virtual String customerAddress
        {
            get { return _customerAddress; }
            set { _customerAddress = value; }
        }
            
    }
}
