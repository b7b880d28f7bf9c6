/*
 * Holds a coupon's setup and the checks made against it at checkout. effective decides whether the
 * coupon applies at a given moment and basket total by testing, in order, the enabled flag, the
 * date range, the daily time window and the minimum amount. The first test that fails returns
 * false. isOpenUsageLimitAmount and isOpenIncome read the limit-amount and income settings. Clone
 * makes a shallow copy, so the copy shares the same PromotionRule object.
 */
using System;
using cn.dalrerio.peltalin.checkout.vo;
using Newtonsoft.Json;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 优惠券信息
	/// </summary>
	public class PromotionCoupon
	{
		/// <summary>
		/// 印花编码
		/// </summary>
		private long uid;

		/// <summary>
		/// 卡券类型
		/// </summary>
		private Nullable<int> couponType;

		/// <summary>
		/// 印花密码位数
		/// </summary>
		private int codeLength;

		/// <summary>
		/// 印花名称
		/// </summary>
		private string name;
		/// <summary>
		/// 印花发印日期
		/// </summary>
		private DateTime startDate;
		/// <summary>
		/// 印花发印截至日期
		/// </summary>
		private DateTime endDate;
		/// <summary>
		/// 印花开始适用时间
		/// </summary>
		private Nullable<TimeSpan> avaliableBeginTime;
		/// <summary>
		/// 印花截止适用时间
		/// </summary>
		private Nullable<TimeSpan> avaliableEndTime;
		/// <summary>
		/// 印花介绍
		/// </summary>
		private string description;
		/// <summary>
		/// 印花可适用份数
		/// </summary>
		private int avaliableQuantity;



		/// <summary>
		/// 印花打印模板编码，为空时忽略
		/// </summary>
		private string couponTemplate;


		/// <summary>
		/// 打印印花后是否可立即用，-1否 -2 是
		/// </summary>
		private int canUseJustInTime;


		/// <summary>
		/// 打印印花后，多少天后可用
		/// </summary>
		private Nullable<int> beginDays;

		/// <summary>
		/// 印花打印是否需要根据消费金额打印(1是，0否)
		/// </summary>
		private int printingRequireAmount;

		/// <summary>
		/// 印花打印控制消费金额
		/// </summary>
		private Nullable<decimal> requiredAmount;


		/// <summary>
		/// 是否可以打印（0：不勾选\00:勾选为不可以重复打印\1：勾选为：客户可以重复打印）
		/// </summary>
		private Nullable<int> printable;

		/// <summary>
		/// 发布状态（1为发布，0为未发布）
		/// </summary>
		private int enable;


		/// <summary>
		/// 印花打印是否需要客户
		/// </summary>
		private int printingRequireCustomer;

		/// <summary>
		/// 限制类型（金额属性为自动形成，限制金额属性为手动设定）
		/// </summary>
		private int usageLimitAmountType;

		/// <summary>
		/// 印花是否使用时不区分金额属性 （0-全部默认金额 1-全部自定义金额
		/// </summary>
		private Nullable<decimal> usageLimitAmount;


		/// <summary>
		/// 扣额类型：0-印花自动处理件数 1-印花自动计算金额
		/// </summary>
		private Nullable<int> countAmountInUse;

		/// <summary>
		/// 印花 减少的金额
		/// </summary>
		private Nullable<decimal> couponIncomeValue;

		/// <summary>
		/// 印花营收的支付方式（destroy：销毁支付方式）
		/// </summary>
		private string couponIncomeCustomPaymethod;


		/// <summary>
		/// 券面额
		/// </summary>

		private Nullable<decimal> sellingPrice;

		/// <summary>
		/// Starts as a new PromotionRule, so the property is non-null unless a caller sets it to
		/// null. Clone copies this reference, not the rule.
		/// </summary>
		private PromotionRule promotionRule = new PromotionRule();

		/// <summary>
		/// 印花订单时间
		/// </summary>
		private DateTime makeStartDate;

		private DateTime makeEndDate;

		public long PrintingProductSelectionRuleUid { get; set; }

		public virtual long Uid
		{
			get { return uid; }
			set { this.uid = value; }
		}


		public virtual Nullable<int> CouponType
		{
			get { return couponType; }
			set { this.couponType = value; }
		}

		public virtual Nullable<decimal> CouponIncomeValue
		{
			get { return this.couponIncomeValue; }
			set { this.couponIncomeValue = value; }
		}

		public virtual string CouponIncomeCustomPaymethod
		{
			get { return this.couponIncomeCustomPaymethod; }
			set { this.couponIncomeCustomPaymethod = value; }
		}

		public virtual Nullable<int> CountAmountInUse
		{
			get { return countAmountInUse; }
			set { this.countAmountInUse = value; }
		}

		/// <summary>
		/// Left out of Newtonsoft.Json serialization, so a serialized coupon carries no rule. A
		/// deserialized coupon keeps the default PromotionRule created by the field initializer.
		/// </summary>
		[JsonIgnore]
		public virtual PromotionRule PromotionRule
		{
			get { return promotionRule; }
			set { this.promotionRule = value; }
		}

		public virtual int CodeLength
		{
			get { return codeLength; }
			set { this.codeLength = value; }
		}

		public virtual string Name
		{
			get { return name; }
			set { this.name = value; }
		}

		public virtual DateTime StartDate
		{
			get { return startDate; }
			set { this.startDate = value; }
		}

		public virtual DateTime EndDate
		{
			get { return endDate; }
			set { this.endDate = value; }
		}

		public virtual Nullable<TimeSpan> AvaliableBeginTime
		{
			get { return avaliableBeginTime; }
			set { this.avaliableBeginTime = value; }
		}

		public virtual Nullable<TimeSpan> AvaliableEndTime
		{
			get { return avaliableEndTime; }
			set { this.avaliableEndTime = value; }
		}

		public virtual string Description
		{
			get { return description; }
			set { this.description = value; }
		}

		public virtual int AvaliableQuantity
		{
			get { return avaliableQuantity; }
			set { this.avaliableQuantity = value; }
		}

		public virtual string CouponTemplate
		{
			get { return couponTemplate; }
			set { this.couponTemplate = value; }
		}

		public virtual int CanUseJustInTime
		{
			get { return canUseJustInTime; }
			set { this.canUseJustInTime = value; }
		}

		public virtual Nullable<int> BeginDays
		{
			get { return beginDays; }
			set { this.beginDays = value; }
		}

		public virtual int PrintingRequireAmount
		{
			get { return printingRequireAmount; }
			set { this.printingRequireAmount = value; }
		}

		public virtual Nullable<decimal> RequiredAmount
		{
			get { return requiredAmount; }
			set { this.requiredAmount = value; }
		}

		public virtual Nullable<int> Printable
		{
			get { return printable; }
			set { this.printable = value; }
		}


		public virtual int Enable
		{
			get { return enable; }
			set { this.enable = value; }
		}

		public virtual int PrintingRequireCustomer
		{
			get { return printingRequireCustomer; }
			set { this.printingRequireCustomer = value; }
		}

		public virtual int UsageLimitAmountType
		{
			get { return usageLimitAmountType; }
			set { this.usageLimitAmountType = value; }
		}

		public virtual Nullable<decimal> UsageLimitAmount
		{
			get { return usageLimitAmount; }
			set { this.usageLimitAmount = value; }
		}

		public virtual Nullable<decimal> SellingPrice
		{
			get { return sellingPrice; }
			set { this.sellingPrice = value; }
		}

		public virtual DateTime MakeStartDate
		{
			get { return makeStartDate; }
			set { this.makeStartDate = value; }
		}

		public virtual DateTime MakeEndDate
		{
			get { return makeEndDate; }
			set { this.makeEndDate = value; }
		}

		/// <summary>
		/// MemberwiseClone copies each field as it stands, so the clone and the original point to
		/// the same PromotionRule object. A change made to the rule through one of them shows in
		/// the other.
		/// </summary>
		public PromotionCoupon Clone()
		{
			return (PromotionCoupon) MemberwiseClone();
		}

		/// <summary>
		/// Both bounds of each range are inclusive, so a dateTime equal to StartDate, EndDate or
		/// either time-of-day limit passes. StartDate and EndDate are compared with the full
		/// timestamp, so an EndDate set at midnight rejects the later hours of that day.
		/// </summary>
		public bool effective(DateTime dateTime, decimal? totalAmount)
		{
			if (Enable == 0)
			{
				return false;
			}
			if (dateTime < StartDate)
			{
				return false;
			}
			if (dateTime > EndDate)
			{
				return false;
			}
			// The two time-of-day limits are checked separately against the same day's TimeOfDay.
			// A time therefore passes only when it lies between AvaliableBeginTime and
			// AvaliableEndTime within one day. A null limit leaves that side open.
			if (AvaliableBeginTime != null && AvaliableBeginTime > dateTime.TimeOfDay)
			{
				return false;
			}
			if (AvaliableEndTime != null && AvaliableEndTime < dateTime.TimeOfDay)
			{
				return false;
			}
			// The amount check is skipped when no total is passed or when PrintingRequireAmount is
			// 0. A null RequiredAmount counts as 0. With RequiredAmount 100, a total of 80
			// compares as 1 and returns false, while a total of 100 compares as 0 and passes.
			if (totalAmount != null && PrintingRequireAmount != 0 && RequiredAmount.GetValueOrDefault().CompareTo(totalAmount) > 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 判断是否开启了限制金额属性（仅对印花已经选择了营收有效）
		/// </summary>
		/// <returns></returns>
		public bool isOpenUsageLimitAmount()
		{
			// All three conditions must hold: a positive uid, UsageLimitAmountType equal to 1, and
			// a set UsageLimitAmount. A coupon with uid 0 never reports the limit as open.
			return uid > 0 && usageLimitAmountType == 1
			               && usageLimitAmount != null;
		}

		/// <summary>
		/// 判断营收属性是否开启 扣额类型：0-印花自动处理件数 1-印花自动计算金额
		/// </summary>
		/// <returns></returns>
		public bool isOpenIncome()
		{
			// Only a CountAmountInUse of exactly 1 counts as open; null or 0 returns false.
			return countAmountInUse != null && countAmountInUse == 1;
		}
	}
}
