/*
 * Holds a price for a product uid over a begin and end time, with an int enable flag, as virtual
 * properties over private fields; no property here carries [UniqueField].
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncProductPresetPrice : Entity
	{
		private long _uid;

		private long _productUid;

		private decimal _price;

		/// <summary>
		/// Both times are non-nullable and default to DateTime.MinValue, and nothing here checks
		/// that beginDateTime comes before endDateTime or that price is non-negative.
		/// </summary>
		private DateTime _beginDateTime;

		private DateTime _endDateTime;

		private int _enable;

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

		public virtual decimal price
		{
			get
			{
				return _price;
			}
			set
			{
				_price = value;
			}
		}

		public virtual DateTime beginDateTime
		{
			get
			{
				return _beginDateTime;
			}
			set
			{
				_beginDateTime = value;
			}
		}

		public virtual DateTime endDateTime
		{
			get
			{
				return _endDateTime;
			}
			set
			{
				_endDateTime = value;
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
