/*
 * Stores one image path for an spu value under a userId, with a cover value and timestamps. Every
 * member is nullable, so a new instance holds only nulls, and uid alone is marked UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncProductSpuImage : Entity {
		private int? _userId;
		public virtual int? userId {
			get{ return this._userId; }
			set { 
				this._userId = value; 
			}
		}

		private long? _uid;
		[UniqueField]
		public virtual long? uid {
			get{ return this._uid; }
			set { 
				this._uid = value; 
			}
		}

		private string _spu;
		public virtual string spu {
			get{ return this._spu; }
			set { 
				this._spu = value; 
			}
		}

		private sbyte? _isCover;
		/// <summary>
		/// This is a signed byte, not a bool. It accepts -128 to 127 or null, and nothing here
		/// limits it to 0 or 1.
		/// </summary>
		public virtual sbyte? isCover {
			get{ return this._isCover; }
			set { 
				this._isCover = value; 
			}
		}

		private string _path;
		public virtual string path {
			get{ return this._path; }
			set { 
				this._path = value; 
			}
		}

		private DateTime? _createdDatetime;
		public virtual DateTime? createdDatetime {
			get{ return this._createdDatetime; }
			set { 
				this._createdDatetime = value; 
			}
		}

		private DateTime? _updatedDatetime;
		public virtual DateTime? updatedDatetime {
			get{ return this._updatedDatetime; }
			set { 
				this._updatedDatetime = value; 
			}
		}

	}
}
