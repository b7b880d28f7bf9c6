/*
 * Configures a redeem-at-a-price promotion: a required basket total, a redemption price and an
 * encoded list of redeemable products. RedemptionItems decodes that list once and caches the
 * result, and couponToTimes puts no cap on the number of uses.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 买一件按价兑换促销规则
	/// </summary>
	public class PromotionProductRedemption : PromotionRuleConfiguration
	{
		/// <summary>
		/// 满足购物金额
		/// </summary>
		private decimal requireTotalAmount;

		/// <summary>
		/// 兑换价格
		/// </summary>
		private decimal redemptionPrice;

		/// <summary>
		/// 可兑换的商品和可兑换商品的数量
		/// </summary>
		private string redemptionProductsAndCount;
		private IList<RedemptionBasketItem> redemptionItems;

		public virtual decimal RequireTotalAmount
		{
			get
			{
				return requireTotalAmount;
			}
			set
			{
				this.requireTotalAmount = value;
			}
		}

		public virtual decimal RedemptionPrice
		{
			get
			{
				return redemptionPrice;
			}
			set
			{
				this.redemptionPrice = value;
			}
		}

		public virtual string RedemptionProductsAndCount
		{
			get
			{
				return redemptionProductsAndCount;
			}
			set
			{
				this.redemptionProductsAndCount = value;
			}
		}

		/// <summary>
		/// On first read, each parsed item becomes a RedemptionBasketItem carrying its quantity,
		/// its product uid and the uid of this configuration's PromotionRule. That rule must be set
		/// at that moment if any items parse. The list is cached, so later changes to
		/// RedemptionProductsAndCount or PromotionRule do not reach it.
		/// </summary>
		public virtual IList<RedemptionBasketItem> RedemptionItems
		{
			get
			{
				if (redemptionItems == null)
				{
					redemptionItems = new List<RedemptionBasketItem>();
					foreach (var item in BasketItemUtil.parseBasketItems(redemptionProductsAndCount))
					{
						RedemptionBasketItem redemptionBasketItem = new RedemptionBasketItem();
						redemptionBasketItem.Quantity = item.Quantity;
						redemptionBasketItem.ProductUid = item.ProductUid;
				        redemptionBasketItem.PromotionRuleUid = this.PromotionRule.Uid;
						redemptionItems.Add(redemptionBasketItem);
					}
				}
				return redemptionItems;
			}
		}


		public override int couponToTimes()
		{
			return int.MaxValue;
		}
	}
}
