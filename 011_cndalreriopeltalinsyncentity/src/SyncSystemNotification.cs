/*
 * Holds a notification made of a type number, title, content and timestamp under a uid, as virtual
 * properties over private fields with no [UniqueField] mark.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncSystemNotification : Entity
	{
		private long _uid;

		private int _typeNumber;

		private string _title;

		private string _content;

		/// <summary>
		/// Non-nullable DateTime, so an unset time reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _dateTime;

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

		public virtual int typeNumber
		{
			get
			{
				return _typeNumber;
			}
			set
			{
				_typeNumber = value;
			}
		}

		public virtual string title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public virtual string content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}

		public virtual DateTime dateTime
		{
			get
			{
				return _dateTime;
			}
			set
			{
				_dateTime = value;
			}
		}
	}
}
