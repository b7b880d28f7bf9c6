/*
 * Holds a named tag under a group uid with an optional order index, with uid as the one property
 * marked [UniqueField].
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncGuiderTag : Entity
	{
		private long _uid;

		private long _groupUid;

		private string _name;

		/// <summary>
		/// Nullable, so an unset order index stays null rather than reading as 0.
		/// </summary>
		private int? _orderIndex;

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

		public virtual long groupUid
		{
			get
			{
				return _groupUid;
			}
			set
			{
				_groupUid = value;
			}
		}

		public virtual string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public virtual int? orderIndex
		{
			get
			{
				return _orderIndex;
			}
			set
			{
				_orderIndex = value;
			}
		}
	}
}
