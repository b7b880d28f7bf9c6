/*
 * Links one prepaid-card rule, given by ruleUserId and ruleUid, to one product-range entity named
 * by entityType and entityKey. includeType says whether that entity limits or excludes the range.
 * Each property is virtual over its own private field, so a subclass can override access.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 充值卡可购买商品选择范围关联
    /// </summary>
    public class SyncPrepaidCardProductSelectionRuleItem : Entity
    {
        private long _uid;
        private long _ruleUserId;
        private long _ruleUid;
        private String _entityType;
        private long _entityKey;
        /// <summary>
        /// This defaults to 0 when it is never set, and 0 is neither 1 (LIMIT) nor 2 (EXCLUDE).
        /// </summary>
        private int _includeType;

        /// <summary>
        /// uid is the only property here tagged UniqueField.
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public virtual long ruleUserId
        {
            get { return _ruleUserId; }
            set { _ruleUserId = value; }
        }

        public virtual long ruleUid
        {
            get { return _ruleUid; }
            set { _ruleUid = value; }
        }

        public virtual String entityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }

        public virtual long entityKey
        {
            get { return _entityKey; }
            set { _entityKey = value; }
        }

        /// <summary>
        /// 选择范围规则，1LIMIT 限定范围，2EXCLUDE 排除范围
        /// </summary>
        public virtual int includeType
        {
            get { return _includeType; }
            set { _includeType = value; }
        }
    }
}
