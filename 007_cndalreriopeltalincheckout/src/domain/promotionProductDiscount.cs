/*
 * Holds one single-product discount entry: the product or category it targets, the discount value,
 * an optional fixed price and discount type, and an optional product selection rule. It has no
 * logic; each property stores and returns its field as given.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 单品折扣优惠
	/// </summary>
	public class PromotionProductDiscount
	{

		/// <summary>
		/// 商品编码
		/// </summary>
		private long productUid;
		private long categoryUid;

		/// <summary>
		/// 折扣，范围为1-99的数字
		/// </summary>
		private decimal discount;
		private decimal? discountPrice;
		private int? discountType;
		/// <summary>
		/// The rule object and its uid are kept in separate fields, and nothing here keeps them in
		/// step. A caller that sets one must set the other itself.
		/// </summary>
		private PromotionProductSelectionRule promotionProductSelectionRule;
		private long? promotionProductSelectionRuleUid;

		public long CategoryUid
		{
			get
			{
				return categoryUid;
			}
			set
			{
				this.categoryUid = value;
			}
		}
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

		public virtual long ProductUid
		{
			get
			{
				return productUid;
			}
			set
			{
				this.productUid = value;
			}
		}

		public virtual decimal Discount
		{
			get
			{
				return this.discount;
			}
			set
			{
				this.discount = value;
			}
		}

		public virtual decimal? DiscountPrice
		{
			get
			{
				return discountPrice;
			}
			set
			{
				discountPrice = value;
			}
		}

		public virtual int? DiscountType
		{
			get
			{
				return discountType;
			}
			set
			{
				discountType = value;
			}
		}

		public virtual long? PromotionProductSelectionRuleUid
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
	}
}
