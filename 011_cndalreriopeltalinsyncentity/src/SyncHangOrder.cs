/*
 * Holds a record of a pay method code, amount and time, order numbers, a customer uid, a batch
 * string and optional fee values as properties over private fields on an Entity subclass. No
 * property carries [UniqueField], and no setter validates its input.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncHangOrder : Entity
	{
		private int? _userId;

		/// <summary>
		/// hangOrderUid and customerUid are strings, unlike the long uids in the other entities
		/// here, so they may hold any text or null.
		/// </summary>
		private string _hangOrderUid;

		private int _payMethodCode;

		private decimal _payAmount;

		private DateTime _payTime;

		private string _localOrderNo;

		private string _customerUid;

		private string _externalOrderNo;

		/// <summary>
		/// itemBatchs is one string and is stored as given, with no parsing in this class.
		/// </summary>
		private string _itemBatchs;

		/// <summary>
		/// serviceFee and wipeZero are nullable, so null means not set while 0 is an explicit zero.
		/// </summary>
		private decimal? _serviceFee;

		private decimal? _wipeZero;

		public virtual int? userId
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

		public virtual string hangOrderUid
		{
			get
			{
				return _hangOrderUid;
			}
			set
			{
				_hangOrderUid = value;
			}
		}

		/// <summary>
		/// payMethodCode, payAmount, payTime, serviceFee and wipeZero are not virtual, unlike the
		/// other properties in this class.
		/// </summary>
		public int payMethodCode
		{
			get
			{
				return _payMethodCode;
			}
			set
			{
				_payMethodCode = value;
			}
		}

		public decimal payAmount
		{
			get
			{
				return _payAmount;
			}
			set
			{
				_payAmount = value;
			}
		}

		public DateTime payTime
		{
			get
			{
				return _payTime;
			}
			set
			{
				_payTime = value;
			}
		}

		public virtual string localOrderNo
		{
			get
			{
				return _localOrderNo;
			}
			set
			{
				_localOrderNo = value;
			}
		}

		public virtual string customerUid
		{
			get
			{
				return _customerUid;
			}
			set
			{
				_customerUid = value;
			}
		}

		public virtual string externalOrderNo
		{
			get
			{
				return _externalOrderNo;
			}
			set
			{
				_externalOrderNo = value;
			}
		}

		public virtual string itemBatchs
		{
			get
			{
				return _itemBatchs;
			}
			set
			{
				_itemBatchs = value;
			}
		}

		public decimal? serviceFee
		{
			get
			{
				return _serviceFee;
			}
			set
			{
				_serviceFee = value;
			}
		}

		public decimal? wipeZero
		{
			get
			{
				return _wipeZero;
			}
			set
			{
				_wipeZero = value;
			}
		}
	}
}
