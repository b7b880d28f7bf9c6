/*
 * Carries one product request: the requesting userId, the targetUserId, requested delivery and
 * arrival times, the amount already paid, status values and an optional link to a request
 * template. Unlike the virtual-property entities near it, these properties are non-virtual, and
 * most use explicit backing fields whose setters store the value unchanged.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncProductRequest : Entity {
		/// <summary>
		/// The template is referenced by a userId and uid pair. Both are nullable, so a request can
		/// hold no template reference at all.
		/// </summary>
		public long? ProductRequestTemplateUserId {
			get;
			set;
		}

		public long? ProductRequestTemplateUid {
			get;
			set;
		}

		private long _id;
		public long id {
			get{ return this._id; }
			set { 
				this._id = value; 
			}
		}

		private long _userId;
		public long userId {
			get{ return this._userId; }
			set { 
				this._userId = value; 
			}
		}

		private string _remarks;
		public string remarks {
			get{ return this._remarks; }
			set { 
				this._remarks = value; 
			}
		}

		private DateTime? _createdDatetime;
		public DateTime? createdDatetime {
			get{ return this._createdDatetime; }
			set { 
				this._createdDatetime = value; 
			}
		}

		private bool? _isFinished;
		/// <summary>
		/// Being bool?, this has three states: true, false, or null when never set.
		/// </summary>
		public bool? isFinished {
			get{ return this._isFinished; }
			set { 
				this._isFinished = value; 
			}
		}

		private int? _status;
		public int? status {
			get{ return this._status; }
			set { 
				this._status = value; 
			}
		}

		private long _targetUserId;
		public long targetUserId {
			get{ return this._targetUserId; }
			set { 
				this._targetUserId = value; 
			}
		}

		private DateTime? _specifiedDeliveryTime;
		public DateTime? specifiedDeliveryTime {
			get{ return this._specifiedDeliveryTime; }
			set { 
				this._specifiedDeliveryTime = value; 
			}
		}

		private DateTime? _specifiedArriveTime;
		public DateTime? specifiedArriveTime {
			get{ return this._specifiedArriveTime; }
			set { 
				this._specifiedArriveTime = value; 
			}
		}

		private decimal? _alreadyPayAmount;
		public decimal? alreadyPayAmount {
			get{ return this._alreadyPayAmount; }
			set { 
				this._alreadyPayAmount = value; 
			}
		}

		private long? _uid;
		/// <summary>
		/// This is the only member marked UniqueField, yet it is nullable, while id and userId are
		/// plain long and default to 0.
		/// </summary>
		[UniqueField]
		public long? uid {
			get{ return this._uid; }
			set { 
				this._uid = value; 
			}
		}

		private long? _mergedId;
		public long? mergedId {
			get{ return this._mergedId; }
			set { 
				this._mergedId = value; 
			}
		}

		private int? _requestSource;
		public int? requestSource {
			get{ return this._requestSource; }
			set { 
				this._requestSource = value; 
			}
		}

		private long? _cashierUid;
		public long? cashierUid {
			get{ return this._cashierUid; }
			set { 
				this._cashierUid = value; 
			}
		}

		private string _orderNumber;
		public string orderNumber {
			get{ return this._orderNumber; }
			set { 
				this._orderNumber = value; 
			}
		}

		/// <summary>
		/// Auto-property that holds the request type as free text.
		/// </summary>
		public string productRequestType {
			get;
			set;
		}

	}
}
