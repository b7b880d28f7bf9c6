/*
 * Links a pass product uid to a product uid with an int enable flag; uid is marked [UniqueField],
 * and each property stores and returns its private field.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPassProductPromotion : Entity
	{
		private long _uid;

		private long _passProductUid;

		private long _productUid;

		/// <summary>
		/// enable is an int, not a bool, and defaults to 0 until it is set.
		/// </summary>
		private int _enable;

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

		public virtual long passProductUid
		{
			get
			{
				return _passProductUid;
			}
			set
			{
				_passProductUid = value;
			}
		}

		public virtual long productUid
		{
			get
			{
				return _productUid;
			}
			set
			{
				_productUid = value;
			}
		}

		public virtual int enable
		{
			get
			{
				return _enable;
			}
			set
			{
				_enable = value;
			}
		}
	}
}
