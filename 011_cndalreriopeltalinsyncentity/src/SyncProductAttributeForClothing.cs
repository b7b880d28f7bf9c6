/*
 * Holds clothing-specific attributes of one product as virtual properties over private backing
 * fields, and no setter checks its value. userId and productUid are the only members marked
 * UniqueField, and productUid also names SyncProduct in its ForeignKey attribute.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncProductAttributeForClothing : Entity {
		private int _userId;
		[UniqueField]
		public virtual int userId {
			get{ return this._userId; }
			set { 
				this._userId = value; 
			}
		}

		private long? _productUid;
		[UniqueField, ForeignKey("SyncProduct")]
		public virtual long? productUid {
			get{ return this._productUid; }
			set { 
				this._productUid = value; 
			}
		}

		private string _material;
		public virtual string material {
			get{ return this._material; }
			set { 
				this._material = value; 
			}
		}

		private string _STC;
		public virtual string STC {
			get{ return this._STC; }
			set { 
				this._STC = value; 
			}
		}

		private string _performStandard;
		public virtual string performStandard {
			get{ return this._performStandard; }
			set { 
				this._performStandard = value; 
			}
		}

		private string _originalPlace;
		public virtual string originalPlace {
			get{ return this._originalPlace; }
			set { 
				this._originalPlace = value; 
			}
		}

		/// <summary>
		/// Nullable, so a price that was never set stays null instead of reading as 0.
		/// </summary>
		private decimal? _tagPrice;
		public virtual decimal? tagPrice {
			get{ return this._tagPrice; }
			set { 
				this._tagPrice = value; 
			}
		}

	}
}
