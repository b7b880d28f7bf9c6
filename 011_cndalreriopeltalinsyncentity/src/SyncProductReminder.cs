/*
 * Holds a reminder setup for a product uid: a cycle in days, a quantity option, sms and wx notice
 * flags with their content strings, a timestamp and an enable flag. Every wrapped field is
 * nullable, including uid, the property marked [UniqueField], so a record can exist with no uid
 * set. id and crmFollowUp are auto-properties outside that pattern.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncProductReminder : Entity
	{
		private long? _uid;

		private long? _productUid;

		/// <summary>
		/// cycleDays is a long? while the flag-like values are int?, so null, 0 and 1 can all be
		/// told apart.
		/// </summary>
		private long? _cycleDays;

		private int? _doubleCycleWithQuantity;

		private int? _smsNotice;

		private string _smsContent;

		private int? _wxNotice;

		private string _wxContent;

		private DateTime? _datetime;

		private int? _enable;

		/// <summary>
		/// crmFollowUp and id are not virtual, unlike the wrapped properties, and id is a
		/// non-nullable long defaulting to 0.
		/// </summary>
		public int? crmFollowUp { get; set; }

		public long id { get; set; }

		/// <summary>
		/// Nullable even though it is the [UniqueField] member, so code reading it must handle
		/// null.
		/// </summary>
		[UniqueField]
		public virtual long? uid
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

		public virtual long? productUid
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

		public virtual long? cycleDays
		{
			get
			{
				return _cycleDays;
			}
			set
			{
				_cycleDays = value;
			}
		}

		public virtual int? doubleCycleWithQuantity
		{
			get
			{
				return _doubleCycleWithQuantity;
			}
			set
			{
				_doubleCycleWithQuantity = value;
			}
		}

		public virtual int? smsNotice
		{
			get
			{
				return _smsNotice;
			}
			set
			{
				_smsNotice = value;
			}
		}

		public virtual string smsContent
		{
			get
			{
				return _smsContent;
			}
			set
			{
				_smsContent = value;
			}
		}

		public virtual int? wxNotice
		{
			get
			{
				return _wxNotice;
			}
			set
			{
				_wxNotice = value;
			}
		}

		public virtual string wxContent
		{
			get
			{
				return _wxContent;
			}
			set
			{
				_wxContent = value;
			}
		}

		public virtual DateTime? datetime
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

		public virtual int? enable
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
