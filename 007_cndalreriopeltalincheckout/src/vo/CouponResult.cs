/*
 * Wraps one Coupon together with the figures worked out for it: a total, a total after discount
 * with additional price, the rule configuration and an unused-reason item. The coupon is passed to
 * the constructor, and the coupon and every other value can be replaced later through its setter.
 */
using cn.dalrerio.peltalin.checkout.domain;


namespace cn.dalrerio.peltalin.checkout.vo
{
	/// <summary>
	/// 标志计算优惠券的入参
	/// </summary>
	public class CouponResult
	{
		public Coupon Coupon { get; set; }

		public PromotionRuleConfiguration Configuration { get; set; }

		/// <summary>
		/// Both money fields start at zero, so a result that has not been computed reads as 0
		/// rather than null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.CodeQueryOverRule.DoNotStorePrimitiveClassFields", "", Justification = "Hibernate")] private decimal totalMoney;
		[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.CodeQueryOverRule.DoNotStorePrimitiveClassFields", "", Justification = "Hibernate")] private decimal totalAmountAfterDiscountAppliedWithAdditionalPrice;
		public decimal TotalMoney
		{
			get
			{
				return totalMoney;
			}
			set
			{
				totalMoney = value;
			}
		}

		public decimal TotalAmountAfterDiscountAppliedWithAdditionalPrice
		{
			get
			{
				return totalAmountAfterDiscountAppliedWithAdditionalPrice;
			}
			set
			{
				totalAmountAfterDiscountAppliedWithAdditionalPrice = value;
			}
		}



		/// <summary>
		/// Stays null unless a caller sets it.
		/// </summary>
		public UnusedCouponItem UnusedReason { get; set; }
		/// <summary>
		/// Stores the coupon as given, including null, and leaves Configuration null.
		/// </summary>
		public CouponResult(Coupon coupon)
		{
			this.Coupon = coupon;
		}
	}
}
