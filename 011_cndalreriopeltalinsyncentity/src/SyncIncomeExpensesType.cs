/*
 * Holds one income/expense type for an account: a uid marked UniqueField, its text, an enable flag
 * and a timestamp. Each is a virtual property over its own field.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 出入账类型
    /// 
    public class SyncIncomeExpensesType : Entity
    {
        private int _userId;
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _uid;
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _content;
        /// 
        /// 内容
        /// 
        public virtual string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private int _enable;
        /// 
        /// 是否可用
        /// 
        public virtual int enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// A non-nullable DateTime, so an instance that never sets it holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime _datetime;
        public virtual DateTime datetime
        {
            get { return _datetime; }
            set { _datetime = value; }
        }
    }
}
