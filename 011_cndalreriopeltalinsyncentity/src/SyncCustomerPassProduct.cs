/*
 * Records one pass card held by a customer: which customer and pass product, how many uses remain,
 * and the purchase details (date, pay method, cashier). All members are nullable virtual
 * properties with no checks, and none of them is marked UniqueField, uid included.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 顾客下次卡
    /// 
    public class SyncCustomerPassProduct : Entity
    {
        private long? _uid;
        /// 
        /// 主键
        /// 
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// userId and chargeUserId may hold different values; nothing links them or copies one into
        /// the other.
        /// </summary>
        private int? _userId;
        /// 
        /// 创建此账户编号
        /// 
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private int? _chargeUserId;
        /// 
        /// 充值账户编号
        /// 
        public virtual int? chargeUserId
        {
            get { return _chargeUserId; }
            set { _chargeUserId = value; }
        }

        private long? _customerUid;
        /// 
        /// 顾客编号
        /// 
        public virtual long? customerUid
        {
            get { return _customerUid; }
            set { _customerUid = value; }
        }

        private long? _passProductUid;
        /// 
        /// 次卡编号
        /// 
        public virtual long? passProductUid
        {
            get { return _passProductUid; }
            set { _passProductUid = value; }
        }

        /// <summary>
        /// Nothing in this class changes the count. Any use or top-up must set it from outside.
        /// </summary>
        private int? _availableTimes;
        /// 
        /// 可用次数
        /// 
        public virtual int? availableTimes
        {
            get { return _availableTimes; }
            set { _availableTimes = value; }
        }

        private DateTime? _buyDate;
        /// 
        /// 购买日期
        /// 
        public virtual DateTime? buyDate
        {
            get { return _buyDate; }
            set { _buyDate = value; }
        }

        /// <summary>
        /// payMethod is text, while SyncPayMethodSwitch identifies methods by an int code. Nothing
        /// here maps one to the other.
        /// </summary>
        private string _payMethod;
        /// 
        /// 支付方式
        /// 
        public virtual string payMethod
        {
            get { return _payMethod; }
            set { _payMethod = value; }
        }

        private long? _cashierUid;
        /// 
        /// 收银员编号
        /// 
        public virtual long? cashierUid
        {
            get { return _cashierUid; }
            set { _cashierUid = value; }
        }

    }
}
