/*
 * Guider position record: uid tagged UniqueField, name, optional orderIndex, userId and a nullable
 * bookable flag. Unlike the virtual properties in many sibling records, these properties are not
 * virtual.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncGuiderPosition : Entity
    {
        int _userId;

        long _uid;

        string _name;

        int? _orderIndex;


        [UniqueField]
        public long uid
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

        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value; ;
            }
        }

        /// <summary>
        /// This is nullable, so an unset order reads null rather than 0.
        /// </summary>
        public int? orderIndex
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
        /// userId is not tagged UniqueField. Only uid is.
        /// </summary>
        public int userId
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

        /// <summary>
        /// TEXT	是否允许预约
        /// </summary>
        public short? bookable  { get; set; }
    }
}
