/*
 * Guider tag group record: userId, uid tagged UniqueField, name, a nullable orderIndex and a
 * groupType short. Every property is virtual and only reads or writes its own private field, so
 * values are stored without checks.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncGuiderTagGroup : Entity
    {
        int _userId;

        long _uid;

        string _name;

        /// <summary>
        /// This is nullable, so a missing order stays null instead of turning into 0.
        /// </summary>
        int? _orderIndex;

        /// <summary>
        /// 标签组类型(0:单选;1:多选)
        /// </summary>
        short _groupType;


        public virtual int userId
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

        public virtual int? orderIndex
        {
            get
            {
                return this._orderIndex;
            }
            set
            {
                this._orderIndex = value;
            }
        }

        /// <summary>
        /// This is non-nullable, so an unset group reads 0. Nothing here limits the value to 0 or
        /// 1.
        /// </summary>
        public virtual short groupType
        {
            get
            {
                return this._groupType;
            }
            set
            {
                this._groupType = value;
            }
        }
    }
}
