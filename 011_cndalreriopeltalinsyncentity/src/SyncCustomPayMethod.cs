/*
 * Describes one custom payment method for sync: a uid marked UniqueField, a numeric code, name,
 * surcharge, order number, enable and show-in-client flags, and a timestamp. It also has one flag
 * for each kind of purchase the method may be used for. All the flags are non-nullable int or
 * short, so an unset flag reads as 0.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;


namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomPayMethod : Entity
    {

        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private int _code;
        public virtual int code { get { return _code; } set { _code = value; } }

        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        private int _useForRecharge;
        public virtual int useForRecharge { get { return _useForRecharge; } set { _useForRecharge = value; } }

        /// <summary>
        /// surcharge is the only money value and is decimal?, so it can hold null as well as 0.
        /// </summary>
        private decimal? _surcharge;
        public virtual decimal? surcharge { get { return _surcharge; } set { _surcharge = value; } }

        private int? _orderNum;
        public virtual int? orderNum { get { return _orderNum; } set { _orderNum = value; } }

        private int _enable;
        public virtual int enable { get { return _enable; } set { _enable = value; } }

        private DateTime? _datetime;
        public virtual DateTime? datetime { get { return _datetime; } set { _datetime = value; } }

        private short _showInClient;
        public virtual short showInClient { get { return _showInClient; } set { _showInClient = value; } }

        /// <summary>
        /// The five useBuy flags are non-virtual auto-properties, and each defaults to 0 when not
        /// set.
        /// </summary>
        public short useBuyNewPassproduct { get; set; }

        public short useBuyShoppingcard { get; set; }

        public short useBuyPrepaidcard { get; set; }

        public short useBuyPrivilegecard { get; set; }

        public short useBuyGiftpackage { get; set; }
    }
}
