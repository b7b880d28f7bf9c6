/*
 * Holds one customer card record for an account: identity and card number, contact details,
 * amounts (points, discount, money, credit), card status, login credentials and birth dates. Each
 * member is a virtual property over its own nullable or reference-typed field with no validation,
 * so any member can be null, including uid and userId. No member carries the UniqueField
 * attribute.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomer : Entity
    {
        /// <summary>
        /// Nullable DateTime, where null leaves the expiry unset. createdDate below is held as a
        /// string instead.
        /// </summary>
        private DateTime? _expiryDate;
        /// 
        /// 顾客卡有效期
        /// 
        public virtual DateTime? expiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        /// <summary>
        /// uid is nullable and not marked UniqueField, unlike uid in SyncChargeRule or
        /// SyncDiscardReason.
        /// </summary>
        private long? _uid;
        /// 
        /// 顾客编码
        /// 
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private int? _userId;
        /// 
        /// 账户编号
        /// 
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private long? _customerCategoryUid;
        /// 
        /// 顾客卡级别所属顾客级别编号
        /// 
        public virtual long? customerCategoryUid
        {
            get { return _customerCategoryUid; }
            set { _customerCategoryUid = value; }
        }

        private string _number;
        /// 
        /// 顾客卡号码
        /// 
        public virtual string number
        {
            get { return _number; }
            set { _number = value; }
        }

        private string _name;
        /// 
        /// 顾客名称
        /// 
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// point, discount and money are decimal?, while credit below is int?, so credit cannot
        /// hold fractions.
        /// </summary>
        private decimal? _point;
        /// 
        /// 顾客积分
        /// 
        public virtual decimal? point
        {
            get { return _point; }
            set { _point = value; }
        }

        private decimal? _discount;
        /// 
        /// 顾客折扣
        /// 
        public virtual decimal? discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        private decimal? _money;
        /// 
        /// 顾客消费金额
        /// 
        public virtual decimal? money
        {
            get { return _money; }
            set { _money = value; }
        }

        private string _tel;
        /// 
        /// 顾客联系电话
        /// 
        public virtual string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        /// <summary>
        /// birthday is free text. The birthYear, birthMonthDay, lunarYear and lunarMonthDay values
        /// below are separate fields, and no setter keeps them in step with this one or with each
        /// other.
        /// </summary>
        private string _birthday;
        /// 
        /// 顾客生日
        /// 
        public virtual string birthday
        {
            get { return _birthday; }
            set { _birthday = value; }
        }

        private string _qq;
        /// 
        /// 顾客qq
        /// 
        public virtual string qq
        {
            get { return _qq; }
            set { _qq = value; }
        }

        private string _email;
        /// 
        /// 顾客邮箱
        /// 
        public virtual string email
        {
            get { return _email; }
            set { _email = value; }
        }

        private string _address;
        /// 
        /// 顾客地址
        /// 
        public virtual string address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _remarks;
        /// 
        /// 顾客顾客卡备注
        /// 
        public virtual string remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        /// <summary>
        /// Stored as a string, so no date parsing or format check takes place here, unlike the
        /// DateTime? expiryDate.
        /// </summary>
        private string _createdDate;
        /// 
        /// 顾客卡创建日期
        /// 
        public virtual string createdDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        private int? _credit;
        /// 
        /// 顾客信用额度
        /// 
        public virtual int? credit
        {
            get { return _credit; }
            set { _credit = value; }
        }

        /// <summary>
        /// enable is int? while active is sbyte?. The two flags are independent, and either can be
        /// set without the other.
        /// </summary>
        private int? _enable;
        /// 
        /// 顾客卡是否生效
        /// 
        public virtual int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private string _account;
        /// 
        /// 顾客顾客账户
        /// 
        public virtual string account
        {
            get { return _account; }
            set { _account = value; }
        }

        private string _password;
        /// 
        /// 顾客登陆密码
        /// 
        public virtual string password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// sbyte? limits the stored values to -128 to 127.
        /// </summary>
        private sbyte? _active;
        /// 
        /// 顾客卡激活状态
        /// 
        public virtual sbyte? active
        {
            get { return _active; }
            set { _active = value; }
        }

        private int? _createUserId;
        /// 
        /// 创建顾客卡账户编号
        /// 
        public virtual int? createUserId
        {
            get { return _createUserId; }
            set { _createUserId = value; }
        }

        /// <summary>
        /// The birth and lunar values are short?, so they hold at most 32767, and they carry no doc
        /// comment. This class does not fix how they are encoded.
        /// </summary>
        private short? _birthYear;
        public virtual short? birthYear
        {
            get { return _birthYear; }
            set { _birthYear = value; }
        }

        private short? _birthMonthDay;
        public virtual short? birthMonthDay
        {
            get { return _birthMonthDay; }
            set { _birthMonthDay = value; }
        }

        private short? _lunarYear;
        public virtual short? lunarYear
        {
            get { return _lunarYear; }
            set { _lunarYear = value; }
        }

        private short? _lunarMonthDay;
        public virtual short? lunarMonthDay
        {
            get { return _lunarMonthDay; }
            set { _lunarMonthDay = value; }
        }

    }
}
