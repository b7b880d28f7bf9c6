/*
 * Configures a second-item discount group: the discount applied to the second item, the
 * participating products or a product selection rule, a per-product limit and a cap on
 * discountable quantity. couponToTimes turns that cap into a use count. The product list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 第二件半价优惠组
	/// </summary>
	public class PromotionSecondProductHalfPriceGroup : PromotionRuleConfiguration
	{
		/// <summary>
		/// 第二件半价分组编码
		/// </summary>
		private long uid;

		/// <summary>
		/// 第二件享受的折扣
		/// </summary>
		private Nullable<decimal> secondProductDiscount;
		private IList<PromotionSecondProductHalfPrice> promotionSecondProductHalfPrices = new List<PromotionSecondProductHalfPrice>();
		private PromotionProductSelectionRule promotionProductSelectionRule;
		private Nullable<decimal> promotionRuleMaxDiscountableQuantity;

		/// <summary>
		/// 同种商品优惠活动上限
		/// </summary>
		private Nullable<int> limitSameProduct;
		/// <summary>
		/// Stored apart from the PromotionProductSelectionRule object, so setting one does not
		/// update the other.
		/// </summary>
		private Nullable<long> promotionProductSelectionRuleUid;

		public virtual PromotionProductSelectionRule PromotionProductSelectionRule
		{
			get
			{
				return promotionProductSelectionRule;
			}
			set
			{
				this.promotionProductSelectionRule = value;
			}
		}


		public virtual Nullable<decimal> SecondProductDiscount
		{
			get
			{
				return secondProductDiscount;
			}
			set
			{
				this.secondProductDiscount = value;
			}
		}

		public virtual IList<PromotionSecondProductHalfPrice> PromotionSecondProductHalfPrices
		{
			get
			{
				return promotionSecondProductHalfPrices;
			}
			set
			{
				this.promotionSecondProductHalfPrices = value;
			}
		}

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

		public virtual Nullable<decimal> PromotionRuleMaxDiscountableQuantity
		{
			get
			{
				return this.promotionRuleMaxDiscountableQuantity;
			}
			set
			{
				this.promotionRuleMaxDiscountableQuantity = value;
			}
		}

		public virtual Nullable<int> LimitSameProduct
		{
			get
			{
				return limitSameProduct;
			}
			set
			{
				limitSameProduct = value;
			}
		}

		public virtual Nullable<long> PromotionProductSelectionRuleUid
		{
			get
			{
				return promotionProductSelectionRuleUid;
			}
			set
			{
				promotionProductSelectionRuleUid = value;
			}
		}

		/// <summary>
		/// A null cap means no limit and returns Int32.MaxValue. Otherwise the decimal is cast to
		/// int, which drops the fraction, so 2.7 gives 2. The cast throws OverflowException for
		/// values outside the int range.
		/// </summary>
		public override int couponToTimes()
		{
			return this.promotionRuleMaxDiscountableQuantity == null ? int.MaxValue : (int) this.promotionRuleMaxDiscountableQuantity.Value;
		}

	}
}
