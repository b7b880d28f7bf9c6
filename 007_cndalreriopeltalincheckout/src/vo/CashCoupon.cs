/*
 * Carries a coupon's code, an optional expiry date and its rule, held both as a numeric uid and as
 * a rule object.
 */
using System;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
	public class CashCoupon
	{
		public virtual long CashCouponRuleUid
		{
			get
			{
				return cashCouponRuleUid;
			}
			set
			{
				cashCouponRuleUid = value;
			}
		}
		public virtual CashCouponRule CashCouponRule
		{
			get
			{
				return cashCouponRule;
			}
			set
			{
				cashCouponRule = value;
			}
		}
		public virtual string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
			}
		}
		public virtual DateTime? ExpiredDate
		{
			get
			{
				return expiredDate;
			}
			set
			{
				expiredDate = value;
			}
		}

		/// <summary>
		/// The uid and the CashCouponRule object are set separately, and changing one does not
		/// update the other.
		/// </summary>
		private long cashCouponRuleUid;
		private string code;
		/// <summary>
		/// Null until set, meaning no expiry date has been stored.
		/// </summary>
		private DateTime? expiredDate;
		private CashCouponRule cashCouponRule;
	}
}
