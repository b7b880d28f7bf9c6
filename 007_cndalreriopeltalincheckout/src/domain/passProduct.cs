/*
 * Holds a pass product's settings and balances, and getTimes works out how many uses it counts for
 * in a discount calculation. With a zero calculation method in the context, getTimes returns Times
 * as stored. Otherwise a Times of Int32.MaxValue is replaced by a limit chosen by TimeLimitType:
 * either the stored DurationInDays or the whole days between LimitBeginDateTime and
 * LimitEndDateTime.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
	public class PassProduct
	{
		private long _uid;
		private string _description;
		private Nullable<long> _productUid;
		private int _times;
		private Nullable<decimal> _price;
		private int _enable = 0;
		private int _totalAvailableTimes = 0;
		private int _availableTimes = 0;
		private long _customerPassProductUid;
		private Nullable<long> _promotionRuleUid;
		private int _usageLimitType;
		private Nullable<decimal> _actualPrice;
		private int _timeLimitType;
		private Nullable<DateTime> _limitBeginDateTime;
		private Nullable<DateTime> _limitEndDateTime;
		private Nullable<int> _durationInDays;
		/// <summary>
		/// Starts as an empty list, so Items is non-null until a caller sets it to null.
		/// </summary>
		private List<PassProductItem> _items = new List<PassProductItem>();

		public virtual long Uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		public virtual string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public virtual Nullable<long> ProductUid
		{
			get { return _productUid; }
			set { _productUid = value; }
		}

		public virtual int Times
		{
			get { return _times; }
			set { _times = value; }
		}

		public virtual Nullable<decimal> Price
		{
			get { return _price; }
			set { _price = value; }
		}

		public virtual int Enable
		{
			get { return _enable; }
			set { _enable = value; }
		}

		public virtual int AvailableTimes
		{
			get { return _availableTimes; }
			set { _availableTimes = value; }
		}

		public virtual int TotalAvailableTimes
		{
			get { return _totalAvailableTimes; }
			set { _totalAvailableTimes = value; }
		}

		public virtual long CustomerPassProductUid
		{
			get { return _customerPassProductUid; }
			set { _customerPassProductUid = value; }
		}

		public virtual Nullable<long> PromotionRuleUid
		{
			get { return _promotionRuleUid; }
			set { _promotionRuleUid = value; }
		}

		public virtual int UsageLimitType
		{
			get { return _usageLimitType; }
			set { _usageLimitType = value; }
		}

		public virtual Nullable<decimal> ActualPrice
		{
			get { return _actualPrice; }
			set { _actualPrice = value; }
		}

		public virtual int TimeLimitType
		{
			get { return _timeLimitType; }
			set { _timeLimitType = value; }
		}

		public virtual Nullable<DateTime> LimitBeginDateTime
		{
			get { return _limitBeginDateTime; }
			set { _limitBeginDateTime = value; }
		}

		public virtual Nullable<DateTime> LimitEndDateTime
		{
			get { return _limitEndDateTime; }
			set { _limitEndDateTime = value; }
		}

		public virtual Nullable<int> DurationInDays
		{
			get { return _durationInDays; }
			set { _durationInDays = value; }
		}

		public virtual List<PassProductItem> Items
		{
			get { return _items; }
			set { _items = value; }
		}

		/// <summary>
		/// Reads only context.PassProductCalMethod, so context must not be null. A finite Times
		/// value is returned unchanged under either calculation method.
		/// </summary>
		public int getTimes(DiscountContext context)
		{
			int times = Int32.MaxValue;
			if (context.PassProductCalMethod == 0)
			{
				times = Times;
			}
			else
			{
				//计次卡为无限次数，且为全局计算，采用另外的计算方法
				if (Int32.MaxValue == Times)
				{
					if (TimeLimitType == 0)
					{
						times = Times;
					}
					else if (TimeLimitType == 1)
					{
						// The cast throws InvalidOperationException when DurationInDays is null,
						// so a product with TimeLimitType 1 must have it set.
						times = (int) DurationInDays;
					}
					else
					{
						// Any TimeLimitType other than 0 or 1 lands here, and both limit dates
						// must be set or the casts throw. Days drops partial days: a begin at
						// 08:00 and an end at 20:00 three days later is 3 days 12 hours, which
						// gives 3. An end before the begin gives a negative count.
						TimeSpan duration = ((DateTime) LimitEndDateTime).Subtract((DateTime) LimitBeginDateTime);
						times = duration.Days;
					}
				}
				else
				{
					times = Times;
				}
			}
			return times;
		}
	}
}
