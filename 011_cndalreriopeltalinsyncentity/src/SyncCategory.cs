/*
 * Describes one category node for sync: the userId scope, a uid marked UniqueField(true), and a
 * parentUid that points at another category's uid. It also holds name, enable flag, display order,
 * type, raw-material flag and timestamps. The tree exists only through parentUid, and nothing here
 * resolves or checks the parent.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCategory : Entity
    {
        private int? _userId;
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /**
         * 分类编码
         */
        private long? _uid;
        [UniqueField(true)]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /**
         * 父分类UId
         */
        private long? _parentUid;
        /// <summary>
        /// Walking up the tree means matching parentUid against the uid of other SyncCategory rows.
        /// Being long?, it can also be null.
        /// </summary>
        public virtual long? parentUid
        {
            get { return _parentUid; }
            set { _parentUid = value; }
        }

        /// <summary>
        /// The field is declared as System.String and the property as string, and both name the
        /// same type.
        /// </summary>
        private String _name;
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int? _enable;
        public virtual int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// categoryOrder is int?, so a category with no order value holds null, and any sort over
        /// it must decide where nulls go.
        /// </summary>
        private int? _categoryOrder;
        public virtual int? categoryOrder
        {
            get { return _categoryOrder; }
            set { _categoryOrder = value; }
        }

        private DateTime? _createdDatetime;
        public virtual DateTime? createdDatetime
        {
            get { return _createdDatetime; }
            set { _createdDatetime = value; }
        }

        private DateTime? _updatedDatetime;
        public virtual DateTime? updatedDatetime
        {
            get { return _updatedDatetime; }
            set { _updatedDatetime = value; }
        }

        /// <summary>
        /// categoryType and isRawMeterial are short? codes whose meanings are not defined here.
        /// </summary>
        private short? _categoryType;
        public virtual short? categoryType
        {
            get { return _categoryType; }
            set { _categoryType = value; }
        }

        private short? _isRawMeterial;
        public virtual short? isRawMeterial
        {
            get { return _isRawMeterial; }
            set { _isRawMeterial = value; }
        }
    }
}
