/*
 * Holds one producer record as virtual properties over private fields: identifier, number, name,
 * telephone, role and enable codes, and a creation time. Only uid carries the UniqueField
 * attribute.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProducer : Entity
    {
        private long _uid;
        private string _number;
        private string _name;
        private string _tel;
        /// <summary>
        /// role and enable are non-nullable shorts, so an instance that never had them set reports
        /// 0 for both.
        /// </summary>
        private short _role;
        private short _enable;
        /// <summary>
        /// Non-nullable DateTime, so until assigned it holds DateTime.MinValue and is never null.
        /// </summary>
        private DateTime _createdDatetime;


        [UniqueField]
        public virtual long uid
        {
            get
            {
                return this._uid;
            }
            set
            {
                this._uid = value;
            }
        }

        /// <summary>
        /// number is a separate string from uid. Nothing here ties the two together or checks
        /// either for format.
        /// </summary>
        public virtual string number
        {
            get
            {
                return this._number;
            }
            set
            {
                this._number = value;
            }
        }

        /// <summary>
        /// name and tel are stored as given, including null or empty strings.
        /// </summary>
        public virtual string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public virtual string tel
        {
            get
            {
                return this._tel;
            }
            set
            {
                this._tel = value;
            }
        }

        public virtual short role
        {
            get
            {
                return this._role;
            }
            set
            {
                this._role = value;
            }
        }

        public virtual short enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
            }
        }

        public virtual DateTime createdDatetime
        {
            get
            {
                return this._createdDatetime;
            }
            set
            {
                this._createdDatetime = value;
            }
        }
    }
}
