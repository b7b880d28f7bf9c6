/*
 * Holds a production step as a uid, a name and a short role code.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProduceStep : Entity
    {
        /// <summary>
        /// These fields are public, so code may write them directly. The properties below read and
        /// write the same fields, so each route sees the other's changes.
        /// </summary>
        public long _uid;
        public string _name;
        public short _role;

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
                this._name = value;
            }
        }

        public short role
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
    }
}
