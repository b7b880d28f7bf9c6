/*
 * Holds a pay method setup: a code and name, display and recharge flags, an optional surcharge and
 * order number, an enable flag, a timestamp, three rate settings and a set of purchase-use flags.
 * The first nine values sit in private fields behind virtual properties. The rest are
 * auto-properties, and only the three rate settings among them are virtual. Only uid is marked
 * [UniqueField].
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncUserFixedPayMethod : Entity
	{
		private long _uid;

		private int _code;

		private string _name;

		private int _showInClient;

		private int _useForRecharge;

		/// <summary>
		/// surcharge and orderNum are nullable, so an unset surcharge stays null instead of 0.00.
		/// </summary>
		private decimal? _surcharge;

		private int? _orderNum;

		private int _enable;

		private DateTime? _datetime;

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

		public virtual int code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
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

		public virtual int showInClient
		{
			get
			{
				return _showInClient;
			}
			set
			{
				_showInClient = value;
			}
		}

		public virtual int useForRecharge
		{
			get
			{
				return _useForRecharge;
			}
			set
			{
				_useForRecharge = value;
			}
		}

		public virtual decimal? surcharge
		{
			get
			{
				return _surcharge;
			}
			set
			{
				_surcharge = value;
			}
		}

		public virtual int? orderNum
		{
			get
			{
				return _orderNum;
			}
			set
			{
				_orderNum = value;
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

		public virtual int? rateSetting3 { get; set; }

		public virtual int? rateSetting6 { get; set; }

		public virtual int? rateSetting12 { get; set; }

		/// <summary>
		/// useBuyPassproduct is an int while the useBuy flags after it are short, so their ranges
		/// differ: a short stops at 32767.
		/// </summary>
		public int useBuyPassproduct { get; set; }

		public short useBuyNewPassproduct { get; set; }

		public short useBuyShoppingcard { get; set; }

		public short useBuyPrepaidcard { get; set; }

		public short useBuyPrivilegecard { get; set; }

		public short useBuyGiftpackage { get; set; }
	}
}
