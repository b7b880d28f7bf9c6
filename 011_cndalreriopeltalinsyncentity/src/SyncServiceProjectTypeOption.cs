/*
 * One option value under a service project type, owned by an int userId and tied to its type
 * through serviceProjectTypeUid. Most properties are virtual over private fields. The exception is
 * enable, a non-virtual auto-property, so a subclass cannot override it. No property is tagged
 * UniqueField, even though the mapping namespace is imported.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 服务项目类型选项数据对象
    /// </summary>
    public class SyncServiceProjectTypeOption : Entity
    {
        /// <summary>
        /// These fields keep their type defaults until set: 0 for numbers, null for optionValue,
        /// and DateTime.MinValue for the two dates.
        /// </summary>
        private int _id;
        private int _userId;
        private long _uid;
        private long _serviceProjectTypeUid;
        private String _optionValue;
        private DateTime _createdDateTime;
        private DateTime _updatedDateTime;

        /// <summary>
        /// 服务项目类型选项ID
        /// </summary>
        public virtual int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 服务项目类型选项所属帐户
        /// </summary>
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// 数据唯一标识
        /// </summary>
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// 服务项目类型uid
        /// </summary>
        public virtual long serviceProjectTypeUid
        {
            get { return _serviceProjectTypeUid; }
            set { _serviceProjectTypeUid = value; }
        }

        /// <summary>
        /// 选项值
        /// </summary>
        public virtual string optionValue
        {
            // The property is declared as string and the field as String; these are the same type,
            // so no conversion happens.
            get { return _optionValue; }
            set { _optionValue = value; }
        }

        /// <summary>
        /// 禁用状态 0 禁用  1启用
        /// </summary>
        public short enable { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime createdDateTime
        {
            get { return _createdDateTime; }
            set { _createdDateTime = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime updatedDateTime
        {
            get { return _updatedDateTime; }
            set { _updatedDateTime = value; }
        }
    }
}
