/*
 * Ties an extra barcode string to a product for one userId, using virtual properties over private
 * fields whose setters store values unchanged.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncProductExtBarcodes : Entity {
		private int _userId;
		/// <summary>
		/// userId, productUid and extBarcode are the three members marked UniqueField. uid is named
		/// like a key but is nullable and carries no such mark.
		/// </summary>
		[UniqueField]
		public virtual int userId {
			get{ return this._userId; }
			set { 
				this._userId = value; 
			}
		}

		private long? _uid;
		public virtual long? uid {
			get{ return this._uid; }
			set { 
				this._uid = value; 
			}
		}

		private long _productUid;
		/// <summary>
		/// 物品uid
		/// </summary>
		[UniqueField, ForeignKey("SyncProduct")]
		public virtual long productUid {
			get{ return this._productUid; }
			set { 
				this._productUid = value; 
			}
		}

		private string _extBarcode;
		/// <summary>
		/// 附属条码
		/// </summary>
		[UniqueField]
		public virtual string extBarcode {
			get{ return this._extBarcode; }
			set { 
				this._extBarcode = value; 
			}
		}

		private DateTime? _createdDatetime;
		public virtual DateTime? createdDatetime {
			get{ return this._createdDatetime; }
			set { 
				this._createdDatetime = value; 
			}
		}

	}
}
