/*
 * Group record that binds a group name to one product, storing that product's uid, name, unit and
 * sell price along with an enable flag and nullable timestamps. Every property is virtual and only
 * reads or writes its own private field. Nothing keeps productName, numUnit or sellPrice in step
 * with the product that productUid refers to, so they hold whatever was last assigned.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 宠物医院 分组
    /// </summary>
    public class SyncPetHospitalGroup : Entity
    {
        /// <summary>
        /// uid is the only member tagged UniqueField in this class, and userId is not.
        /// </summary>
        long _uid;

        long _userId;

        string _groupName;

        /// <summary>
        /// Each row names a single product, so the group name and the product are stored together
        /// on the same record.
        /// </summary>
        long _productUid;

        string _productName;

        string _numUnit;

        /// <summary>
        /// As a decimal, the price keeps exact fractional amounts, and an unset instance reads 0.
        /// </summary>
        decimal _sellPrice;

        /// <summary>
        /// This is an int. It defaults to 0 and is not restricted to any set of values here.
        /// </summary>
        int _enable;

        /// <summary>
        /// Both timestamps are nullable, so even the creation time can be null in this record.
        /// </summary>
        DateTime? _createdDateTime;
        DateTime? _updatedDateTime;


        /// <summary>
        /// 分组UID
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }


        /// <summary>
        /// 商户ID
        /// </summary>
        public virtual long userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        /// <summary>
        /// 分组名称
        /// </summary>
        public virtual string groupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                _groupName = value;
            }
        }

        /// <summary>
        /// 商品Uid
        /// </summary>
        public virtual long productUid
        {
            get
            {
                return _productUid;
            }
            set
            {
                _productUid = value;
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public virtual string productName
        {
            get
            {
                return _productName;
            }
            set
            {
                _productName = value;
            }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public virtual string numUnit
        {
            get
            {
                return _numUnit;
            }
            set
            {
                _numUnit = value;
            }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public virtual decimal sellPrice
        {
            get
            {
                return _sellPrice;
            }

            set
            {
                _sellPrice = value;
            }
        }

        /// <summary>
        /// 启用状态
        /// </summary>
        public virtual int enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime? createdDateTime
        {
            get
            {
                return _createdDateTime;
            }
            set
            {
                _createdDateTime = value;
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime? updatedDateTime
        {
            get
            {
                return _updatedDateTime;
            }

            set
            {
                _updatedDateTime = value;
            }
        }
    }
}
