/*
 * Holds one settlement rule as a uid with a discount name string and a discount type string. Each
 * is a virtual property over a private field with a plain setter.
 */
using ObneTo.Util;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncSettlementRule: cn.dalrerio.peltalin.sync.entity.Entity {
		private long _uid;
		public virtual long uid {
			get{ return this._uid; }
			set { 
				this._uid = value; 
			}
		}

		private string _discountName;
		public virtual string discountName {
			get{ return this._discountName; }
			set { 
				this._discountName = value; 
			}
		}

		private string _discountType;
		public virtual string discountType {
			get{ return this._discountType; }
			set { 
				this._discountType = value; 
			}
		}

	}
}
