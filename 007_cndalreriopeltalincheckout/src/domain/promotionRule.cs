using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 促销规则，包括营销满赠，优惠券，买二赠一，单品折扣等规则\n
	/// 用以构建营销获取满足特定条件的优惠促销和优惠券
	/// </summary>
	[Serializable]
	public class PromotionRule
	{
		/// <summary>
		/// Modes starts as an empty list, not null.
		/// </summary>
		private List<string> modes = new List<string>();
		/// <summary>
		/// 促销规则编码
		/// </summary>
		private long uid;
		/// <summary>
		/// 规则类型
		/// </summary>
		private string type;

		/// <summary>
		/// 规则开启周期时间范围
		/// </summary>
		public string CronTimeRanges { get; set; }

		/// <summary>
		/// 规则适用范围 0 全系统，1指定门店
		/// </summary>
		public int RuleScope { get; set; }

		/// <summary>
		/// 用户编码
		/// </summary>
		private long userId;
		/// <summary>
		/// 促销活动名称
		/// </summary>
		private string name;

		/// <summary>
		/// 使用类型
		/// </summary>
		private int useType;

		/// <summary>
		/// 是否适用会员顾客
		/// </summary>
		private Nullable<int> forCustomer;

		/// <summary>
		/// 是否适用堂食门店库
		/// </summary>
		private Nullable<int> forRShop;

		/// <summary>
		///  是否适用电子商务门店库
		/// </summary>
		private Nullable<int> forEShop;

		/// <summary>
		/// 新会员
		/// </summary>
		private Nullable<int> newCustomerLimitable;

		/// <summary>
		/// 开通权限的会员顾客可以享受约享顾客折扣
		/// </summary>
		private bool enjoyCustomerDiscount;

		/// <summary>
		/// 适用开始日期时间
		/// </summary>
		private Nullable<DateTime> startDateTime;

		/// <summary>
		/// 适用结束日期时间
		/// </summary>
		private Nullable<DateTime> endDateTime;

		/// <summary>
		/// 周期时间规则
		/// </summary>
		private String cronExpression;

		/// <summary>
		/// 排除日期规则
		/// </summary>
		private String excludeDateTime;

		/// <summary>
		/// 优惠的支付方式
		/// </summary>
		private string paymethods;

		/// <summary>
		/// 会员每天可用次数
		/// </summary>
		private Nullable<int> customerLimitTimes;

		/// <summary>
		/// 优惠使用限制类型
		/// </summary>
		private Nullable<int> usageLimitType;

		/// <summary>
		/// 优惠使用限制次数，根据不同的限制类型，代表不同的限制类型下允许的最大使用次数，
		/// </summary>
		private Nullable<int> usageLimitTimes;



		public virtual long Uid
		{
			get
			{
				return uid;
			}
			set
			{
				this.uid = value;
			}
		}

		public virtual string Type
		{
			get
			{
				return type;
			}
			set
			{
				this.type = value;
			}
		}

		public virtual long UserId
		{
			get
			{
				return userId;
			}
			set
			{
				this.userId = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		public virtual int UseType
		{
			get
			{
				return useType;
			}
			set
			{
				this.useType = value;
			}
		}

        /// <summary>
		/// 是否适合会员顾客
		/// </summary>
		/// <returns></returns>
		public virtual Nullable<int> ForCustomer
		{
			get
			{
				return forCustomer;
			}
			set
			{
				this.forCustomer = value;
			}
		}

		/// <summary>
		/// 是否适合门店库
		/// </summary>
		/// <returns></returns>
		public virtual Nullable<int> ForRShop
		{
			get
			{
				return forRShop;
			}
			set
			{
				this.forRShop = value;
			}
		}

		/// <summary>
		/// 是否适用电子商务门店库
		/// </summary>
		/// <returns></returns>
		public virtual Nullable<int> ForEShop
		{
			get
			{
				return forEShop;
			}
			set
			{
				this.forEShop = value;
			}
		}

		public virtual bool EnjoyCustomerDiscount
		{
			get
			{
				return enjoyCustomerDiscount;
			}
			set
			{
				this.enjoyCustomerDiscount = value;
			}
		}

		/// <summary>
		/// 正式开始日期时间
		/// </summary>
		/// <returns></returns>
		public virtual Nullable<DateTime> StartDateTime
		{
			get
			{
				return startDateTime;
			}
			set
			{
				this.startDateTime = value;
			}
		}

		/// <summary>
		/// 正式终止日期时间
		/// </summary>
		/// <returns></returns>
		public virtual Nullable<DateTime> EndDateTime
		{
			get
			{
				return endDateTime;
			}
			set
			{
				this.endDateTime = value;
			}
		}

		/// <summary>
		/// 周期时间规则，做为有效的时间段
		/// </summary>
		/// <returns></returns>
		public virtual string CronExpression
		{
			get
			{
				return cronExpression;
			}
			set
			{
				this.cronExpression = value;
			}
		}

		/// <summary>
		/// 排除日期规则
		/// </summary>
		/// <returns></returns>
		public virtual string ExcludeDateTime
		{
			get
			{
				return excludeDateTime;
			}
			set
			{
				this.excludeDateTime = value;
			}
		}

		/// <summary>
		/// 支付方式
		/// </summary>
		/// <returns></returns>
		public virtual string Paymethods
		{
			get
			{
				return this.paymethods;
			}
			set
			{
				this.paymethods = value;
			}
		}

		public virtual List<string> Modes
		{
			get { return modes; }
			set { modes = value; }
		}

		/// <summary>
		/// 同一个会员顾客一天内享受本优惠可以使用的次数
		/// </summary>
		public virtual Nullable<int> CustomerLimitTimes
		{
			get
			{
				return customerLimitTimes;
			}
			set
			{
				this.customerLimitTimes = value;
			}
		}

		/// <summary>
		/// 新会员
		/// </summary>
		public virtual Nullable<int> NewCustomerLimitable
		{
			get
			{
				return newCustomerLimitable;
			}
			set
			{
				this.newCustomerLimitable = value;
			}
		}


		/// <summary>
		/// 优惠使用限制类型
		/// </summary>
		public virtual Nullable<int> UsageLimitType
		{
			get
			{
				return usageLimitType;
			}
			set
			{
				this.usageLimitType = value;
			}
		}

		/// <summary>
		/// 优惠使用限制次数，根据不同的限制类型，代表不同的限制类型下允许的最大使用次数，
		/// </summary>
		public virtual Nullable<int> UsageLimitTimes
		{
			get
			{
				return usageLimitTimes;
			}
			set
			{
				this.usageLimitTimes = value;
			}
		}

		/// <summary>
		/// This is a shallow copy; the Modes list is shared with the original.
		/// </summary>
		public PromotionRule Clone()
		{
			return (PromotionRule) MemberwiseClone();
		}


		/// <summary>
		/// 判断使用类型是否为优惠券
		/// </summary>
		/// <returns></returns>
		public bool isInitByCoupon()
		{
			// useType 1 marks a coupon rule and 0 a promotion rule; any other value is neither.
			return 1 == useType;
		}

		/// <summary>
		/// 判断使用类型是否为促销活动
		/// </summary>
		/// <returns></returns>
		public bool isInitByPromotion()
		{
			return useType == 0;
		}

		/// <summary>
		/// 判断使用类型是否为特权卡
		/// </summary>
		/// <returns></returns>
		public bool isPrivilegeCard()
		{
			// The string comparison is case-sensitive and must match these type names exactly.
			return type == "PrivilegeCardDiscount"
			 || type == "PrivilegeCardCashBack";
		}

	}
}
