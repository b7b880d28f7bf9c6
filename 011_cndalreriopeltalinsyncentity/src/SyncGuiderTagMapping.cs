/*
 * Pairs a guider uid with a guider tag uid and adds a creation time. Both uids carry
 * [UniqueField], and the time defaults to DateTime.MinValue until it is set.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncGuiderTagMapping : Entity
	{
		private long _guiderUid;

		private long _guiderTagUid;

		private DateTime _createdDateTime;

		[UniqueField]
		public virtual long guiderUid
		{
			get
			{
				return _guiderUid;
			}
			set
			{
				_guiderUid = value;
			}
		}

		[UniqueField]
		public virtual long guiderTagUid
		{
			get
			{
				return _guiderTagUid;
			}
			set
			{
				_guiderTagUid = value;
			}
		}

		public virtual DateTime createdDateTime
		{
			get
			{
				return _createdDateTime;
			}
			set
			{
				_createdDateTime = value;
			}
		}
	}
}
