/*
 * Holds one record of ids, a begin and end time, customer and picker details, amounts and store
 * ids as properties on an Entity subclass. Each getter returns its private field and each setter
 * stores the value unchanged, with no validation. Nothing here compares beginDateTime with
 * endDateTime, and nothing checks the amounts.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncAppointment : Entity
	{
		/// <summary>
		/// The nullable ints and longs let an unset value stay null instead of defaulting to 0.
		/// </summary>
		private int? _userId;

		private long? _uid;

		private long? _guiderUid;

		/// <summary>
		/// Non-nullable, so an unset begin or end time reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _beginDateTime;

		private DateTime _endDateTime;

		private string _customerName;

		private string _customerTel;

		private string _remarks;

		private decimal? _appointAmount;

		/// <summary>
		/// appointAmount and prepayAount are decimal?, so a missing amount stays null and is not
		/// read as 0.00.
		/// </summary>
		private decimal? _prepayAount;

		private int? _pickupType;

		private int? _produceStoreId;

		private int? _pickupStoreId;

		private string _pickerName;

		private string _pickerTel;

		/// <summary>
		/// Auto-property with no backing field, unlike the rest of the class, and not virtual.
		/// </summary>
		public long? appointmentplanUid { get; set; }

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

		public virtual long? guiderUid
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

		/// <summary>
		/// beginDateTime, endDateTime, customerName, customerTel, remarks and appointAmount are not
		/// virtual, while the other wrapped properties are, so only the latter can be overridden in
		/// a subclass.
		/// </summary>
		public DateTime beginDateTime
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

		public DateTime endDateTime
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

		public string customerName
		{
			get
			{
				return _customerName;
			}
			set
			{
				_customerName = value;
			}
		}

		public string customerTel
		{
			get
			{
				return _customerTel;
			}
			set
			{
				_customerTel = value;
			}
		}

		public string remarks
		{
			get
			{
				return _remarks;
			}
			set
			{
				_remarks = value;
			}
		}

		public decimal? appointAmount
		{
			get
			{
				return _appointAmount;
			}
			set
			{
				_appointAmount = value;
			}
		}

		public virtual decimal? prepayAount
		{
			get
			{
				return _prepayAount;
			}
			set
			{
				_prepayAount = value;
			}
		}

		public virtual int? pickupType
		{
			get
			{
				return _pickupType;
			}
			set
			{
				_pickupType = value;
			}
		}

		public virtual int? produceStoreId
		{
			get
			{
				return _produceStoreId;
			}
			set
			{
				_produceStoreId = value;
			}
		}

		public virtual int? pickupStoreId
		{
			get
			{
				return _pickupStoreId;
			}
			set
			{
				_pickupStoreId = value;
			}
		}

		public virtual string pickerName
		{
			get
			{
				return _pickerName;
			}
			set
			{
				_pickerName = value;
			}
		}

		public virtual string pickerTel
		{
			get
			{
				return _pickerTel;
			}
			set
			{
				_pickerTel = value;
			}
		}
	}
}
