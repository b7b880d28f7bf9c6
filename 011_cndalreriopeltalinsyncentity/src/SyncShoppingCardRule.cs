/*
 * Describes one shopping card rule: name, optional duration in days, enable and allow-sell flags,
 * an optional product selection rule uid, an optional pay limit and a cross-store use flag. It
 * sits under a userId, with uid as the UniqueField member.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncShoppingCardRule : Entity
    {
        private long _userId;
        public virtual long userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// durationInDays is long?, so a rule with no duration holds null instead of 0.
        /// </summary>
        private long? _durationInDays;
        public virtual long? durationInDays { get { return _durationInDays; } set { _durationInDays = value; } }

        private int _enable;
        public virtual int enable { get { return _enable; } set { _enable = value; } }

        public long? shoppingCardProductSelectionRuleUid { get; set; }

        public short allowSell { get; set; }

        public decimal? payLimit { get; set; }

        public short? allowDiffStoreUse { get; set; }
    }
}
