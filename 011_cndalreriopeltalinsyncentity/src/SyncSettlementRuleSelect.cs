/*
 * Selects a settlement rule, given by settlementRuleUid, for a userId with an integer priority.
 * The members are virtual properties over private fields; userId is an int, while uid and
 * settlementRuleUid are long.
 */
using ObneTo.Util;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncSettlementRuleSelect: cn.dalrerio.peltalin.sync.entity.Entity {
		private long _uid;
		public virtual long uid {
			get{ return this._uid; }
			set { 
				this._uid = value; 
			}
		}

		private int _userId;
		public virtual int userId {
			get{ return this._userId; }
			set { 
				this._userId = value; 
			}
		}

		private long _settlementRuleUid;
		public virtual long settlementRuleUid {
			get{ return this._settlementRuleUid; }
			set { 
				this._settlementRuleUid = value; 
			}
		}

		private int _priority;
		public virtual int priority {
			get{ return this._priority; }
			set { 
				this._priority = value; 
			}
		}

	}
}
