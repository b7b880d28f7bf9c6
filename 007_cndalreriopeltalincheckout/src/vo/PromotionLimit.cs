/*
 * Holds the usage limits for one promotion rule: a total per customer and a count per day, week
 * and month. Each limit is an int that starts at zero. The setters store values without any range
 * check.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
	/// <summary>
	/// Marked Serializable, and every field is a value type.
	/// </summary>
	[Serializable]
	public class PromotionLimit
	{
		/// <summary>
		/// Stays 0 until a rule uid is assigned.
		/// </summary>
		private long promotionRuleUid = 0L;
		//会员上限
		private int customerTotalTimes = 0;
		//日上限
		private int dayTotalTimes = 0;
		//周上限
		private int weekTotalTimes = 0;
		//月上限
		private int monthTotalTimes = 0;

		public virtual long PromotionRuleUid
		{
			get
			{
				return promotionRuleUid;
			}
			set
			{
				promotionRuleUid = value;
			}
		}
		public virtual int CustomerTotalTimes
		{
			get
			{
				return customerTotalTimes;
			}
			set
			{
				customerTotalTimes = value;
			}
		}
		public virtual int DayTotalTimes
		{
			get
			{
				return dayTotalTimes;
			}
			set
			{
				dayTotalTimes = value;
			}
		}
		public virtual int WeekTotalTimes
		{
			get
			{
				return weekTotalTimes;
			}
			set
			{
				weekTotalTimes = value;
			}
		}
		public virtual int MonthTotalTimes
		{
			get
			{
				return monthTotalTimes;
			}
			set
			{
				monthTotalTimes = value;
			}
		}
	}
}
