/*
 * Plain data holder for one item of a shopping card product selection rule: its uid, the uid of
 * its rule, an entity type and key, and an include type.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class ShoppingCardProductSelectionRuleItem
    {
        /// <summary>
        /// Each field is exposed through a virtual property with no checks; the numbers start at 0
        /// and EntityType at null until set.
        /// </summary>
        private long uid;
        private long productSelectionRuleUid;
        private String entityType;
        private long entityKey;
        private int includeType;

        public virtual long Uid
        {
            get
            {
                return uid;
            }
            set
            {
                this.uid = value;
            }
        }

        public virtual long ProductSelectionRuleUid
        {
            get
            {
                return productSelectionRuleUid;
            }
            set
            {
                this.productSelectionRuleUid = value;
            }
        }

        public virtual String EntityType
        {
            get
            {
                return entityType;
            }
            set
            {
                this.entityType = value;
            }
        }

        public virtual long EntityKey
        {
            get
            {
                return entityKey;
            }
            set
            {
                this.entityKey = value;
            }
        }

        /// <summary>
        /// No value is checked here, so any int is accepted.
        /// </summary>
        public virtual int IncludeType
        {
            get
            {
                return includeType;
            }
            set
            {
                this.includeType = value;
            }
        }
    }
}
