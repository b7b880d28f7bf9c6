/*
 * Holds a rule under userId and uid, both marked [UniqueField], with an isIncludeAll value that is
 * a non-virtual short?, so null and 0 differ.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPromotionProductSelectionRule : Entity
	{
		private int _userId;

		private long _uid;

		private short? _isIncludeAll;

		[UniqueField]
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

		public short? isIncludeAll
		{
			get
			{
				return _isIncludeAll;
			}
			set
			{
				_isIncludeAll = value;
			}
		}
	}
}
