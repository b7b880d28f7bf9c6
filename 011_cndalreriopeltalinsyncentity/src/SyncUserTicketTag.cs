/*
 * Holds a named tag for a user with an enable flag, a timestamp and a group uid, as virtual
 * properties over private fields, with uid as the one property marked [UniqueField].
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncUserTicketTag : Entity
	{
		private int _userId;

		private long _uid;

		private string _name;

		private int _enable;

		private DateTime _datetime;

		/// <summary>
		/// groupUid is a non-nullable long, so a tag with no group reads as 0, and datetime
		/// defaults to DateTime.MinValue.
		/// </summary>
		private long _groupUid;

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

		public virtual DateTime datetime
		{
			get
			{
				return _datetime;
			}
			set
			{
				_datetime = value;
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
	}
}
