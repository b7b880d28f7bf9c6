/*
 * Groups the combo options and redemption options of one promotion option package together with
 * its unit quantity. Both lists start empty, and OptionQuantity starts at 0 rather than null.
 * Clone is shallow, so a clone shares the same two list objects with the original.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 优惠选项套餐配置
	/// </summary>
	public class PromotionOptionPackage
	{
		/// <summary>
		/// 优惠选项套餐编码
		/// </summary>
		private long uid;

		/// <summary>
		/// 优惠选项单位数量
		/// </summary>
		private Nullable<decimal> optionQuantity = new Nullable<decimal>(decimal.Zero);

		/// <summary>
		/// 优惠选项搭配套餐列表
		/// </summary>
		private IList<PromotionCombo> promotionCombos = new List<PromotionCombo>();

		/// <summary>
		/// 换购选项列表
		/// </summary>
		private IList<PromotionProductRedemptionNew> promotionProductRedemptions = new List<PromotionProductRedemptionNew>();

		public PromotionOptionPackage()
		{
		}

		public virtual long Uid
		{
			get
			{
				return uid;
			}
			set
			{
				uid = value;
			}
		}

		public virtual Nullable<decimal> OptionQuantity
		{
			get
			{
				return optionQuantity;
			}
			set
			{
				optionQuantity = value;
			}
		}

		public virtual IList<PromotionCombo> PromotionCombos
		{
			get
			{
				return promotionCombos;
			}
			set
			{
				promotionCombos = value;
			}
		}

		public virtual IList<PromotionProductRedemptionNew> PromotionProductRedemptions
		{
			get
			{
				return promotionProductRedemptions;
			}
			set
			{
				promotionProductRedemptions = value;
			}
		}


		/// <summary>
		/// The as-cast cannot yield null here, because MemberwiseClone returns an object of the
		/// same runtime type. Adding to a clone's list also changes the original's list.
		/// </summary>
		public PromotionOptionPackage Clone()
		{
			return this.MemberwiseClone() as PromotionOptionPackage;
		}

	}
}
