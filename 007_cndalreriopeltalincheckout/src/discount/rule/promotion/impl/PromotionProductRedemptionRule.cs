/*
 * Sells a configured set of redemption products together at one RedemptionPrice, once every one of
 * them is in the basket and the rest of the basket reaches a money threshold. Configurations come
 * from the data provider. filterPromotionsWithBasket drops any promotion none of whose products
 * are in the basket. tryDoPromotion then checks both conditions and, on success, fills a cloned
 * composite group. The discount (the redemption products' original total minus RedemptionPrice) is
 * split across redemption items by value share, then across matching basket lines by quantity,
 * with the last share taking the rounding remainder. After that, each line in the context's basket
 * items gets a zero-money composite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.util.print.rule.promotion;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl
{
	using NumberUtil = cn.dalrerio.peltalin.checkout.util.NumberUtil;
	/// <summary>
	/// 指定商品换购活动
	/// </summary>
	public class PromotionProductRedemptionRule : PromotionDSLRule
	{
		public PromotionProductRedemptionRule()
		{
		}

		public override void init()
		{
			// Registers this instance with the shared DiscountRegistrator singleton.
			DiscountRegistrator.Instance.addRule(this);
		}

		public override DiscountModelType getDiscountModelType()
		{
			return DiscountModelType.PROMOTION_PRODUCT_REDEMPTION;
		}

		public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
		{
			IList<PromotionProductRedemption> promotionPromotionProductRedemptions = DataProviderManager.DataProvider.getPromotionProductRedemptions(userId, date, promotionCouponUid);
			// Cast produces a new list typed as the base configuration class that the caller works
			// with.
			return promotionPromotionProductRedemptions.Cast<PromotionRuleConfiguration>().ToList();
		}

		public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
		{
			// tryDoPromotion passes true so the group holds its own copy of the configuration;
			// filterBasketItems passes false and only uses the group for filtering.
			DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionProductRedemption>() : promotion);
			return new DiscountCompositeGroup(discountModel);
		}

		public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
		{
			// One application per match, in line with the single use count added in
			// tryDoPromotion.
			return 1;
		}

		public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
		{
			DiscountContext context = pretreatorContext.DiscountContext;
			DiscountResult result = pretreatorContext.DiscountResult;
			PromotionProductRedemption promotionProductRedemption = pretreatorContext.PromotionRule as PromotionProductRedemption;
			IList<BasketItem> basketItems = pretreatorContext.BasketItems;
			ExpectedMatchingRuleItem expectedRuleItem = pretreatorContext.ExpectedRuleItem;
			// This model wraps the uncloned promotion and is used here only for original-price
			// lookups.
			DiscountModel discountModel = new DiscountModel(getDiscountModelType(), promotionProductRedemption);

			IList<RedemptionBasketItem> redemptionBasketItems = promotionProductRedemption.RedemptionItems;

			// 换购活动按照换购价的总额来计算
			decimal redemptionBasketItemTotalAmount = 0.0M;

			// 是否需要的商品都在购物车中
			bool isRedemptionBasketItemsContains = true;
			// Stops at the first redemption product with no basket line of the same ProductUid.
			// The partial total left behind is never used, because success needs every product
			// present. For example, A (quantity 1, price 30) and B (quantity 2, price 10) give 30
			// + 20 = 50.
			foreach (BasketItem redemptionBasketItem in redemptionBasketItems)
			{
				bool isInBasketItemsResult = isInBasketItems(basketItems, redemptionBasketItem);
				if (!isInBasketItemsResult)
				{
					isRedemptionBasketItemsContains = false;
					break;
				}
				redemptionBasketItemTotalAmount += NumberUtil.getMoneyAfterRound(redemptionBasketItem.Quantity * redemptionBasketItem.getTotalOriginalPrice(discountModel, null, SubjectType.Goods));
			}

			// Original usable money of every basket item passed in, redemption products included;
			// isGreaterThenRequireAmount subtracts them back out.
			decimal? totalAmount = BasketItemUtil.totalOriginalUsableMoney(discountModel, null, SubjectType.Goods, basketItems);
			// 这里根据原价去判断是否满足参加换购活动的条件
			// 换购商品的价格不计算入满额条件
			bool isGreaterThenRequirementAmount = isGreaterThenRequireAmount(totalAmount, promotionProductRedemption, redemptionBasketItemTotalAmount);

			bool isSuccess = isRedemptionBasketItemsContains && isGreaterThenRequirementAmount;
			// With DoPromotion false the rule only evaluates. A success then falls into the else
			// branch, but neither reason applies, so nothing is recorded.
			if (isSuccess && pretreatorContext.DoPromotion)
			{
				DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, promotionProductRedemption, true);
				discountCompositeGroup.addUseCount(1);
				if (expectedRuleItem != null)
				{
					discountCompositeGroup.addExpectedRuleItem(new ExpectedMatchedRuleItem(expectedRuleItem, 1));
				}
				// Redemption composites are added before the normal pass, which then splits each
				// line by whatever usable quantity it has at that point.
				addBasketItemRedemptionDiscounts(pretreatorContext, redemptionBasketItems, discountCompositeGroup, redemptionBasketItemTotalAmount);
				addBasketItemNormalDiscounts(pretreatorContext, discountCompositeGroup);
				result.addDiscountCompositeGroup(discountCompositeGroup);
			}
			else
			{
				// Only one reason is recorded, and a missing product takes precedence over the
				// money requirement.
				if (!isRedemptionBasketItemsContains)
				{
					result.HandlerContext.addPromotionReason(result, new PromotionReason(promotionProductRedemption, PromotionReasonType.BasketItem));
				}
				else if (!isGreaterThenRequirementAmount)
				{
					result.HandlerContext.addPromotionReason(result, new PromotionReason(promotionProductRedemption, PromotionReasonType.MoneyRequire));
				}
			}
			return isSuccess;
		}

		private void addBasketItemNormalDiscounts(DiscountPretreatorContext pretreatorContext, DiscountCompositeGroup discountCompositeGroup)
		{
			for (int i = pretreatorContext.BasketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = pretreatorContext.BasketItems[i];
				BasketItem splitBasketItem = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItem, basketItem.UsableQuantity, true);
				pretreatorContext.moveToTrg(splitBasketItem);

				DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, splitBasketItem);
				discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
				discountComposite.CalculateType = CalculateType.Money;
				discountComposite.DiscountType = DiscountType.NONE;
				discountComposite.Quantity = splitBasketItem.Quantity;
				discountComposite.DiscountPrice = decimal.Zero;
				// A rate of 100 with zero discount money marks a line as taking part in the
				// promotion at full price; 100 is the no-reduction value of the rate formula in
				// addRedemptionDiscountComposites.
				discountComposite.Discount = new decimal(100);
				discountComposite.DiscountMoney = decimal.Zero;
				discountComposite.CredentialPrice = splitBasketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
				discountComposite.CredentialMoney = splitBasketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);

				splitBasketItem.addDiscountComposite(discountComposite);
			}
		}

		private void addBasketItemRedemptionDiscounts(DiscountPretreatorContext pretreatorContext, IList<RedemptionBasketItem> redemptionBasketItems, DiscountCompositeGroup discountCompositeGroup, decimal redemptionBasketItemTotalAmount)
		{
			PromotionProductRedemption promotionProductRedemption = pretreatorContext.PromotionRule as PromotionProductRedemption;
			// For example, a redemption total of 50 and a RedemptionPrice of 35 give 15 to spread
			// over the redemption items.
			decimal discountMoney = redemptionBasketItemTotalAmount - promotionProductRedemption.RedemptionPrice; // 折扣的金额
			decimal discountMoneyTotal = discountMoney;
			// Runs from last to first so index 0 is handled last and takes whatever is left,
			// keeping the shares' sum equal to discountMoney. With A = 30, B = 20 and 15 to
			// spread, B gets round(15 × 20 / 50) = 6 and A gets 9.
			for (int i = redemptionBasketItems.Count - 1; i >= 0; i--)
			{
				RedemptionBasketItem redemptionBasketItem = redemptionBasketItems[i];
				decimal splitDiscountMoney;
				if (i == 0)
				{
					splitDiscountMoney = discountMoneyTotal;
				}
				else
				{
					// Recomputed exactly as in the tryDoPromotion summation, so the shares are
					// relative to the same total. Despite its name, rate holds the item's rounded
					// amount, not a ratio.
					decimal rate = NumberUtil.getMoneyAfterRound(redemptionBasketItem.Quantity * redemptionBasketItem.getTotalOriginalPrice(discountCompositeGroup.DiscountModel, null, SubjectType.Goods));
					// A zero redemption total throws DivideByZeroException here, but only when
					// there is more than one item.
					splitDiscountMoney = NumberUtil.getMoneyAfterRound(discountMoney * (rate / redemptionBasketItemTotalAmount));
					discountMoneyTotal -= splitDiscountMoney;
				}
				addRedemptionDiscountComposites(pretreatorContext, redemptionBasketItem, discountCompositeGroup, splitDiscountMoney);
			}
		}

		private void addRedemptionDiscountComposites(DiscountPretreatorContext pretreatorContext, RedemptionBasketItem redemptionBasketItem, DiscountCompositeGroup discountCompositeGroup, decimal discountMoney)
		{
			decimal discountMoneyTotal = discountMoney;
			decimal redemptionQuantity = redemptionBasketItem.Quantity;
			// Scans basket lines backwards. From each line with the same ProductUid it takes up to
			// the quantity still needed.
			for (int i = pretreatorContext.BasketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = pretreatorContext.BasketItems[i];
				if (basketItem.ProductUid != redemptionBasketItem.ProductUid)
				{
					continue;
				}
				decimal basketQuantity = basketItem.UsableQuantity;
				if (basketQuantity.CompareTo(redemptionQuantity) > 0)
				{
					basketQuantity = redemptionQuantity;
				}
				redemptionQuantity -= basketQuantity;

				decimal splitDiscountMoney;
				// The line that completes the quantity, or index 0, takes the remaining money;
				// earlier lines get a rounded quantity share. For example, 9 over quantity 3 with
				// a first line of 2 gives round(9 × 2 / 3) = 6, then the next line gets 3.
				if (i == 0 || !(redemptionQuantity.CompareTo(decimal.Zero) > 0))
				{
					splitDiscountMoney = discountMoneyTotal;
				}
				else
				{
					splitDiscountMoney = NumberUtil.getMoneyAfterRound(discountMoney * basketQuantity / redemptionBasketItem.Quantity);
					discountMoneyTotal -= splitDiscountMoney;
				}

				bool clear = false;
				// Passing false here differs from the true used in addBasketItemNormalDiscounts.
				BasketItem subBasketItem = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItem, basketQuantity, clear);
				pretreatorContext.moveToTrg(subBasketItem);

				decimal credentialPrice = subBasketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
				decimal credentialMoney = subBasketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
				// Discounted unit price, rounded as a price. A split quantity of zero throws
				// DivideByZeroException.
				decimal discountPrice = NumberUtil.getPriceAfterRound((credentialMoney - splitDiscountMoney) / subBasketItem.Quantity);

				DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, subBasketItem);
				discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
				discountComposite.CalculateType = CalculateType.Money;
				discountComposite.DiscountType = DiscountType.PROMOTION_PRODUCT_REDEMPTION;
				discountComposite.Quantity = subBasketItem.Quantity;
				// Rate is 100 minus the discount as a percent of the line's money, so 9 off 30
				// gives 70. Zero money maps to 100 to avoid dividing by zero.
				discountComposite.Discount = credentialMoney.CompareTo(decimal.Zero) == 0 ? new decimal(100) : NumberUtil.getRateAfterRound(new decimal(100) - (splitDiscountMoney / credentialMoney * new decimal(100)));
				discountComposite.DiscountMoney = splitDiscountMoney;
				// Difference between the line's price and its rounded discounted unit price.
				discountComposite.DiscountPrice = credentialPrice - discountPrice;
				discountComposite.CredentialPrice = credentialPrice;
				discountComposite.CredentialMoney = credentialMoney;

				subBasketItem.addDiscountComposite(discountComposite);

				// Stops once the redemption quantity is covered, so matching lines at lower
				// indexes are left untouched.
				if (redemptionQuantity.CompareTo(decimal.Zero) <= 0)
				{
					break;
				}
			}
		}

		private bool isGreaterThenRequireAmount(decimal? totalAmount, PromotionProductRedemption promotionProductRedemption, decimal? redemptionBasketItemTotalAmount)
		{
			bool result;
			// Redemption products are excluded from the threshold. A basket of 120 with 50 in
			// redemption products leaves 70, which meets a RequireTotalAmount of 70 because the
			// test is inclusive. A null totalAmount makes orderAmount null, and .Value then throws
			// InvalidOperationException.
			decimal? orderAmount = totalAmount - redemptionBasketItemTotalAmount;
			result = orderAmount.Value.CompareTo(promotionProductRedemption.RequireTotalAmount) >= 0;
			return result;
		}

		private bool isInBasketItems(IList<BasketItem> basketItems, BasketItem redemptionBasketItem)
		{
			// Matches by ProductUid only; basket quantity is not compared with the redemption
			// quantity.
			foreach (BasketItem basket in basketItems)
			{
				if (basket.ProductUid == redemptionBasketItem.ProductUid)
				{
					return true;
				}
			}
			return false;
		}

		public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// Iterates backwards so RemoveAt does not skip entries. Each removed promotion gets a
			// BasketItem reason.
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionProductRedemption promotionProductRedemption = (PromotionProductRedemption)items[i];
				List<BasketItem> basketItems = filterBasketItems(context, handlerContext, promotionProductRedemption, context.Basket.BasketItems, null);
				if (basketItems.Count == 0)
				{
					handlerContext.addPromotionReason(new PromotionReason(promotionProductRedemption, PromotionReasonType.BasketItem));
					items.RemoveAt(i);
				}
			}
		}

		public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
		{
			PromotionProductRedemption promotionProductRedemption = (PromotionProductRedemption)promotion;
			DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, promotion, false);
			// First keeps only the lines the rule filter allows for this discount model, then
			// keeps lines whose product is one of the redemption products.
			basketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
			if (basketItems.Count <= 0)
			{
				return basketItems;
			}
			IList<RedemptionBasketItem> redemptionBasketItems = promotionProductRedemption.RedemptionItems;
			List<long> productUids = redemptionBasketItems.Select(i => i.ProductUid).ToList();
			for (int i = basketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = basketItems[i];
				if (!productUids.Contains(basketItem.ProductUid))
				{
					basketItems.RemoveAt(i);
				}
			}

			return basketItems;
		}

		public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
		{
			PromotionProductRedemption promotionProductRedemption = (PromotionProductRedemption)promotion;
			IList<RedemptionBasketItem> redemptionBasketItems = promotionProductRedemption.RedemptionItems;
			// The same ProductUid test as isInBasketItems, checking a single basket item against
			// the configured products.
			foreach (BasketItem redemptionBasketItem in redemptionBasketItems)
			{
				if (basketItem.ProductUid == redemptionBasketItem.ProductUid)
				{
					return true;
				}
			}
			return false;
		}

		public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
		{
			PromotionProductRedemption promotionProductRedemption = (PromotionProductRedemption)promotion;
			PromotionProductScope productScope = new PromotionProductScope(promotionProductRedemption);
			// The scope lists the redemption product uids in configuration order, duplicates
			// included.
			productScope.IncludeProductUids.AddRange(promotionProductRedemption.RedemptionItems.Select(i => i.ProductUid).ToList());
			return productScope;
		}

	}


}
