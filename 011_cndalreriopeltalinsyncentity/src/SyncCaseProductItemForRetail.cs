/*
 * Holds one row of product uids, optional unit uids and a quantity as properties over private
 * fields on an Entity subclass. uid is marked [UniqueField] and caseProductUid carries
 * [ForeignKey("SyncProduct")], both attributes from the mapping namespace, while the values
 * themselves pass through unchecked.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncCaseProductItemForRetail : Entity
	{
		private int _userId;

		private long _uid;

		private long _caseProductUid;

		/// <summary>
		/// The unit uids are nullable, so a row can omit either unit, whereas the product uids are
		/// plain long and default to 0.
		/// </summary>
		private long? _caseProductUnitUid;

		private long _caseItemProductUid;

		private long? _caseItemProductUnitUid;

		/// <summary>
		/// A decimal keeps fractional amounts such as 0.5 exactly; nothing rejects zero or negative
		/// values.
		/// </summary>
		private decimal _caseItemProductQuantity;

		public virtual int userId
		{
			get
			{
				return _userId;
			}
			set
			{
				_userId = value;
			}
		}

		[UniqueField]
		public virtual long uid
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid = value;
			}
		}

		[ForeignKey("SyncProduct")]
		public virtual long caseProductUid
		{
			get
			{
				return _caseProductUid;
			}
			set
			{
				_caseProductUid = value;
			}
		}

		public virtual long? caseProductUnitUid
		{
			get
			{
				return _caseProductUnitUid;
			}
			set
			{
				_caseProductUnitUid = value;
			}
		}

		public virtual long caseItemProductUid
		{
			get
			{
				return _caseItemProductUid;
			}
			set
			{
				_caseItemProductUid = value;
			}
		}

		public virtual long? caseItemProductUnitUid
		{
			get
			{
				return _caseItemProductUnitUid;
			}
			set
			{
				_caseItemProductUnitUid = value;
			}
		}

		public virtual decimal caseItemProductQuantity
		{
			get
			{
				return _caseItemProductQuantity;
			}
			set
			{
				_caseItemProductQuantity = value;
			}
		}
	}
}
