/*
 * Holds one nutrient record for sync as plain data: an owning user id, a uid, a name, a unit name,
 * an optional standard quantity and an optional level. No accessor checks or transforms its value.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncNutrient : Entity
    {
        private int _userId;

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _uid;

        /// <summary>
        /// uid is the only member of this class marked UniqueField.
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private String _name;

        public virtual String name
        {
            get { return _name; }
            set { _name = value; }
        }

        private String _unitName;

        public virtual String unitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        private decimal? _standardQuantity;

        public virtual decimal? standardQuantity
        {
            get { return _standardQuantity; }
            set { _standardQuantity = value; }
        }

        /// <summary>
        /// level is an auto-property and, unlike the other members, is not virtual.
        /// </summary>
        public int? level { get; set; }
    }

}
