/*
 * Employee sync record holding ids, job number, type, name, tel, enable state, timestamps, role
 * and linked cashier and guider uids. Most values sit in public underscore fields that are also
 * exposed through virtual properties sharing that storage. Writing a field directly therefore
 * skips any override of its property. lowestDiscount, lowestDiscountPrice and employeeRoleUid are
 * auto-properties without such a field. userId and uid are the members tagged UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncEmployee : Entity
    {
        /// <summary>
        /// This is public and backs userId, so code that writes it directly goes around the virtual
        /// property.
        /// </summary>
        public long _userId;

        public long _uid;
        public string _jobNumber;

        public int _type;

        public string _name;

        public string _tel;

        /// <summary>
        /// This auto-property has no public backing field, unlike most values in this class.
        /// </summary>
        public int? lowestDiscount { get; set; }

        public decimal? lowestDiscountPrice { get; set; }

        /// <summary>
        /// This is nullable, so null and 0 are distinct, and the enable property passes either
        /// through unchanged.
        /// </summary>
        public int? _enable;

        public long? employeeRoleUid { get; set; }

        public DateTime? _createdDatetime;

        public DateTime? _updatedDatetime;

        /// <summary>
        /// This is nullable: it stays null when the employee has no linked cashier uid set.
        /// </summary>
        public long? _cashierUid;

        public long? _guiderUid;

        public virtual long? guiderUid
        {
            get
            {
                return this._guiderUid;
            }
            set
            {
                this._guiderUid = value;
            }
        }

        public virtual long? cashierUid
        {
            get
            {
                return this._cashierUid;
            }
            set
            {
                this._cashierUid = value;
            }
        }

        public virtual DateTime? updatedDatetime
        {
            get
            {
                return this._updatedDatetime;
            }

            set
            {
                this._updatedDatetime = value;
            }
        }

        public virtual DateTime? createdDatetime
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

        public virtual int? enable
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

        /// <summary>
        /// userId and uid are the only members marked with UniqueField.
        /// </summary>
        [UniqueField]
        public virtual long userId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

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


        public virtual string jobNumber
        {
            get
            {
                return this._jobNumber;
            }
            set
            {
                this._jobNumber = value;
            }
        }

        public virtual int type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
