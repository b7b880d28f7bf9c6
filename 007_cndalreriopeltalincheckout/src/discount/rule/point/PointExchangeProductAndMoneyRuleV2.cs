/*
 * Applies customer-point exchange rules to basket lines. When the context allows point use and the
 * customer has a positive point balance, it keeps only the lines eligible for this discount model
 * and fetches the available gift-product exchange rules for those products. It then sorts the
 * rules and applies each rule's items by splitting matching gift lines off and attaching a
 * discount composite to them. Each rule starts from the customer's points minus
 * result.AppliedCustomerPoint, and ExchangeInfo carries the remaining points and exchange count
 * through a single rule item. When HandlerContext.DoCal is false, the methods return true at the
 * first applicable match without calculating anything.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.discount.handler;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.discount.rule.point
{
	/// <summary>
	/// 会员积分参与商品与金额兑换规则
	/// 以下这种情况是以离最终结果最近的价格来排序的，不包含这种：赠品打一定折，打折后进行积分兑换，
	/// 因为赠品折扣一般只展示赠品被会员积分兑换出去的金额，如果包含这种情况的话，打折后的赠品金额可能比较偏离调前的金额
	/// </summary>
	public class PointExchangeProductAndMoneyRuleV2 : SingleDiscountRule
	{
        public PointExchangeProductAndMoneyRuleV2()
		{
		}

		/// <summary>
		/// Registers this instance with the shared DiscountRegistrator singleton.
		/// </summary>
		public void init()
		{
			DiscountRegistrator.Instance.addRule(this);
		}
		public DiscountModelType getDiscountModelType()
		{
			return DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY;
		}

		/// <summary>
		/// Returns a new group on every call, so each rule handled in handleRule collects its
		/// composites in its own group.
		/// </summary>
		public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
		{
			DiscountModel discountModel = new DiscountModel(this.getDiscountModelType());
			return new DiscountCompositeGroup(discountModel);
		}


		/// <summary>
		/// The group built here only identifies the model type to RuleFilter and is then dropped.
		/// </summary>
		public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
		{
			DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
			return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems,discountCompositeGroup);
		}

		/// <summary>
		/// Exits with false at the first failed gate: point use is disabled, this rule type is
		/// disabled, the balance is missing or not positive, no eligible lines remain, or no rules
		/// come back. Otherwise it sorts the rules, then applies them.
		/// </summary>
		public bool calculate(DiscountContext context, DiscountResult result)
		{
			if (!context.ApplyCustomerPoint)
			{
				return false;
			}
			if (!context.ApplyPointExchangeProductAndMoneyRule)
			{
				return false;
			}
			decimal? point = context.Customer.Point;
			// A null, zero or negative balance skips the rule entirely.
			if (!point.HasValue || point.GetValueOrDefault().CompareTo(decimal.Zero) <= 0)
			{
				return false;
			}
			List<BasketItem> basketItems = this.filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
			if (basketItems.Count == 0)
			{
				return false;
			}
			IList<long> productUids = BasketItemUtil.getProductUids(basketItems);

			//只筛选符合条件的兑换规则
			IList<CustomerPointExchangeRule> rules = DataProviderManager.DataProvider.getCustomerPointExchangeAvailableRules(context.UserId, PointExchangeType.POINT_EXCHANGE_GIFT_PRODUCT, productUids);
			if (rules == null || rules.Count == 0)
			{
				return false;
			}

			//对规则进行排序
			this.sortRules(rules, basketItems);

			//执行规则
			return this.handleRules(context, result, rules, basketItems);
		}

		/// <summary>
		/// With expected items for this model, only rules whose Uid has an entry are tried, each
		/// with its expected counts. Otherwise every sorted rule is tried with null. The result is
		/// true if any rule reported handled.
		/// </summary>
		private bool handleRules(DiscountContext context, DiscountResult result, IList<CustomerPointExchangeRule> rules, IList<BasketItem> basketItems)
		{
			//添加规则，按期望规则的次数，进行打折
			IDictionary<long, ExpectedMatchingRuleItem> expectedItemDict = context.ExpectedRule.getEnableRuleItemDict(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY);
			if (expectedItemDict.Count > 0)
			{
				bool handled = false;
				foreach (CustomerPointExchangeRule rule in rules)
				{
					ExpectedMatchingRuleItem expectedItem;
					if (expectedItemDict.TryGetValue(rule.Uid, out expectedItem))
					{
						if (this.handleRule(context, result, rule, basketItems, expectedItem))
						{
							handled = true;
							// With DoCal false the caller only needs to know that something
							// applies, so the loop stops at the first handled rule.
							if (!result.HandlerContext.DoCal)
							{
								return true;
							}
						}
					}
				}
				return handled;
			}
			else
			{
				//添加规则，每条规则只会参与一次优惠, 重复的优惠会在汇总的时候进行过滤
				bool handled = false;
				foreach (CustomerPointExchangeRule rule in rules)
				{
					if (this.handleRule(context, result, rule, basketItems,null))
					{
						handled = true;
						if (!result.HandlerContext.DoCal)
						{
							return true;
						}
					}
				}
				return handled;
			}
		}

		/// <summary>
		/// Gets its exchange allowance from getStackableTimes and narrows it for each rule item.
		/// The basketItems list is shared across rules, so lines exchanged here are no longer
		/// available to later rules.
		/// </summary>
		private bool handleRule(DiscountContext context, DiscountResult result, CustomerPointExchangeRule rule, IList<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
		{
			decimal? remainCustomerPoint = context.Customer.Point;
			decimal appliedCustomerPoint = result.AppliedCustomerPoint;
			if (remainCustomerPoint != null)
			{
				// For example, 500 points minus 200 already applied leaves 300 for this rule.
				remainCustomerPoint -= appliedCustomerPoint;
			}
			int? remainExchangeTimes = this.getStackableTimes(rule, expectedItem);

			DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
			discountCompositeGroup.DiscountModel.PromotionRuleConfiguration.CustomerPointExchangeRule = rule;

			List<CustomerPointExchangeRuleItem> ruleItems = this.getRuleItems(rule);

			bool handled = false;
			foreach (CustomerPointExchangeRuleItem ruleItem in ruleItems)
			{
				// A result of 0 comes from expected counts (an unmatched sub-item, or a zero
				// count) and skips the item. A null result means no count limit.
				int? itemStackableTimes = this.getItemStackableTimes(ruleItem, expectedItem, remainExchangeTimes);
				if (itemStackableTimes == 0)
				{
					continue;
				}
				// Set as soon as an item has a nonzero allowance, before handleRuleItem checks
				// whether any basket line matches.
				handled = true;
				if (!result.HandlerContext.DoCal)
				{
					return true;
				}
				ExchangeInfo exchangeInfo = new ExchangeInfo(remainCustomerPoint, itemStackableTimes);
				this.handleRuleItem(result, discountCompositeGroup, rule, ruleItem, basketItems, exchangeInfo);

				//如果剩余可兑换的积分或次数为 0，跳出
				remainCustomerPoint = exchangeInfo.RemainCustomerPoint;
				if (remainCustomerPoint != null && remainCustomerPoint.GetValueOrDefault() <= 0)
				{
					break;
				}
				if (remainExchangeTimes != null)
				{
					// Subtracts only the exchanges actually made. For example, with an allowance
					// of 3 and 1 left in exchangeInfo, 2 are deducted.
					remainExchangeTimes -= itemStackableTimes - exchangeInfo.RemainExchangeTimes;
					if (remainExchangeTimes != null && remainExchangeTimes.GetValueOrDefault() <= 0)
					{
						break;
					}
				}
			}
			// The group is added even when no item led to an exchange.
			result.addDiscountCompositeGroup(discountCompositeGroup);
			return handled;
		}

		/// <summary>
		/// Iterates backwards, so removing the exchanged line at the current index leaves the
		/// indices of unvisited lines unchanged.
		/// </summary>
		private void handleRuleItem(DiscountResult result, DiscountCompositeGroup discountCompositeGroup, CustomerPointExchangeRule rule, CustomerPointExchangeRuleItem ruleItem, IList<BasketItem> basketItems, ExchangeInfo exchangeInfo)
		{
			//执行优惠
			for (int i = basketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = basketItems[i];
				if (rule.GiftUid != basketItem.ProductUid)
				{
					continue;
				}
				if (basketItem.Quantity.CompareTo(ruleItem.GiftQuantity) < 0)
				{
					continue;
				}
				// Example: quantity 7 with GiftQuantity 2 gives 3 exchanges. A remaining count of
				// 2 caps this at 2. With 250 points at 100 per exchange, the points allow 2, so 4
				// units are split off.
				int exchangeTimes = (int)(basketItem.Quantity / ruleItem.GiftQuantity);
				if (exchangeInfo.RemainExchangeTimes != null && exchangeInfo.RemainExchangeTimes.GetValueOrDefault() < exchangeTimes)
				{
					exchangeTimes = exchangeInfo.RemainExchangeTimes.GetValueOrDefault();
				}
				if (ruleItem.PointToExchange != null)
				{
					exchangeTimes = Math.Min(exchangeTimes, (int)(exchangeInfo.RemainCustomerPoint / ruleItem.PointToExchange).Value);
				}
				// A zero count ends the whole scan, not just this line.
				if (exchangeTimes <= 0)
				{
					break;
				}
				decimal quantity = ruleItem.GiftQuantity * exchangeTimes;
				BasketItem exchangedBasketItem = BasketItemUtil.splitBasketItem(result, basketItem, quantity,false);
				this.doExchange(result, ruleItem, discountCompositeGroup, exchangedBasketItem, exchangeTimes);
				// Takes the exchanged portion out of the shared list so that later rules cannot
				// exchange it again.
				basketItems.Remove(exchangedBasketItem);
				exchangeInfo.RemainCustomerPoint -= ruleItem.PointToExchange * exchangeTimes;
				if(exchangeInfo.RemainExchangeTimes != null)
				{
                    exchangeInfo.RemainExchangeTimes-= exchangeTimes;
					if(exchangeInfo.RemainExchangeTimes!=null && exchangeInfo.RemainExchangeTimes.GetValueOrDefault() <= 0)
					{
						break;
					}
				}
				// Continuing the example, 250 − 200 leaves 50 points, which is below 100, so the
				// loop stops.
				if (ruleItem.PointToExchange.HasValue && ruleItem.PointToExchange.GetValueOrDefault() > exchangeInfo.RemainCustomerPoint)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Returns the smaller of the item's expected count and the rule's remaining allowance,
		/// treating null as unlimited. For example, expected 5 with 3 remaining gives 3.
		/// </summary>
		private int? getItemStackableTimes(CustomerPointExchangeRuleItem ruleItem, ExpectedMatchingRuleItem expectedItem, int? remainExchangeTimes)
		{
			int? itemExpectedTimes = this.getItemExpectedTimes(ruleItem, expectedItem);
			if (itemExpectedTimes != null)
			{
				if (remainExchangeTimes != null)
				{
					return Math.Min(itemExpectedTimes.GetValueOrDefault(), remainExchangeTimes.GetValueOrDefault());
				}
				return itemExpectedTimes;
			}
			return remainExchangeTimes;
		}

		/// <summary>
		/// When the expected item has sub-items, the count comes from the sub-item whose RuleUid
		/// equals the rule item's Uid. An item with no matching sub-item gets 0. Without sub-items
		/// the rule-level MatchCount applies to every item, and a null expected item gives null.
		/// </summary>
		private int? getItemExpectedTimes(CustomerPointExchangeRuleItem ruleItem, ExpectedMatchingRuleItem expectedItem)
		{
			if (expectedItem != null)
			{
				if (expectedItem.SubItems.Count > 0)
				{
					foreach (ExpectedMatchingRuleItem subItem in expectedItem.SubItems)
					{
						if (subItem.RuleUid == ruleItem.Uid)
						{
							return subItem.MatchCount;
						}
					}
					return 0;
				}
				return expectedItem.MatchCount;
			}
			return null;
		}

		private List<CustomerPointExchangeRuleItem> getRuleItems(CustomerPointExchangeRule rule)
		{
			// A rule with no items is treated as one item built from its rule-level quantity,
			// amount and points, so callers always get at least one item.
			if (rule.Items.Count <= 0)
			{
				CustomerPointExchangeRuleItem ruleItem = new CustomerPointExchangeRuleItem
				{
					GiftQuantity = rule.GiftQuantity,
					AmountToExchange = rule.AmountToExchange,
					PointToExchange = rule.PointToExchange
				};
				List<CustomerPointExchangeRuleItem> ruleItems = new List<CustomerPointExchangeRuleItem>();
				ruleItems.Add(ruleItem);
				return ruleItems;
			}
			return rule.Items;
		}

		/// <summary>
		/// Remaining allowance is MaxQuantity minus ExchangedQuantity, then capped by
		/// ExchangePersonLimit and by the expected MatchCount, where null means no limit. Example:
		/// 10 − 7 = 3, a person limit of 2 gives 2, and a MatchCount of 5 leaves 2.
		/// </summary>
		private int? getStackableTimes(CustomerPointExchangeRule rule, ExpectedMatchingRuleItem expectedItem)
		{
			int? remainExchangeQuantity = rule.MaxQuantity;
			if (remainExchangeQuantity != null && rule.ExchangedQuantity != null)
			{
				int exchangedQuantity = rule.ExchangedQuantity.GetValueOrDefault();
				remainExchangeQuantity = remainExchangeQuantity - exchangedQuantity;
			}
			if (rule.ExchangePersonLimit != null)
			{
				if (remainExchangeQuantity != null)
				{
					remainExchangeQuantity = Math.Min(remainExchangeQuantity.GetValueOrDefault(), rule.ExchangePersonLimit.GetValueOrDefault());
				}
				else
				{
					remainExchangeQuantity = rule.ExchangePersonLimit;
				}
			}
			if (expectedItem != null && expectedItem.MatchCount != null)
			{
				if (remainExchangeQuantity != null)
				{
					remainExchangeQuantity = Math.Min(remainExchangeQuantity.GetValueOrDefault(), expectedItem.MatchCount.GetValueOrDefault());
				}
				else
				{
					remainExchangeQuantity = expectedItem.MatchCount;
				}
			}
			return remainExchangeQuantity;
		}

		/// <param name="exchangeTimes"> 兑换的次数 </param>
		private void doExchange(DiscountResult result, CustomerPointExchangeRuleItem ruleItem, DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, int exchangeTimes)
		{
			decimal quantity = basketItem.Quantity;
			// The value is multiplied by quantity here and later divided back by quantity, so it
			// is used as a per-unit price.
			decimal originalDiscountTotalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
			// Example: 12.50 × 4 units gives 50.00.
			decimal discountTotalMoney = NumberUtil.getMoneyAfterRound((decimal?)(originalDiscountTotalPrice * quantity));

			DiscountType discountType = DiscountType.CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT;
			decimal discountMoney = discountTotalMoney;
			decimal? amountToExchange = ruleItem.AmountToExchange;
			// A nonzero AmountToExchange is still paid per exchange, so only the rest is
			// discounted. For example, 3 × 2 exchanges gives 50 − 6 = 44 as a money discount.
			// Otherwise the whole 50 is discounted as a product exchange.
			if (amountToExchange != null && amountToExchange.GetValueOrDefault().CompareTo(decimal.Zero) != 0)
			{
				discountMoney = NumberUtil.getMoneyAfterRound((decimal?)(discountTotalMoney - amountToExchange.GetValueOrDefault() * exchangeTimes));
				discountType = DiscountType.CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT;
			}
			// Continuing the example, 12.50 − round(6 / 4 = 1.5) = 11.00, which equals 44 / 4 per
			// unit.
			decimal newDiscountPrice = originalDiscountTotalPrice - NumberUtil.getPriceAfterRound((decimal?)((discountTotalMoney - discountMoney) / quantity));
			// Continuing the example, (50 − 44) / 50 × 100 = 12. A zero total avoids division and
			// gives 100.
			decimal discountRate = discountTotalMoney.CompareTo(decimal.Zero) == 0 ? 100 : NumberUtil.getRateAfterRound((decimal?)((discountTotalMoney - discountMoney) / discountTotalMoney * 100));

			// Use count grows by the number of exchanges, not by the number of units.
			discountCompositeGroup.addUseCount(exchangeTimes);
			DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
			discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
			discountComposite.CalculateType = CalculateType.Money;
            discountComposite.DiscountType = discountType;
			discountComposite.Quantity = quantity;
			discountComposite.DiscountPrice = newDiscountPrice;
			discountComposite.Discount = discountRate;
			discountComposite.DiscountMoney = discountMoney;
            discountComposite.CredentialMoney = discountTotalMoney;
			discountComposite.CredentialPrice = originalDiscountTotalPrice;

			// Points charged are PointToExchange times the exchanges, for example 100 × 2 = 200.
			discountComposite.CustomerPoint = ruleItem.PointToExchange.GetValueOrDefault() * exchangeTimes;
			discountComposite.MoneyFromCustomerPoint = discountMoney;
			basketItem.addDiscountComposite(discountComposite);
		}

		/// <summary>
		/// 按照以下规则进行排序：
		/// 首先按照“商品原价-抵扣金额”后的金额进行排序，
		/// 然后是由赠送商品最近的规则点的位置进行排序，
		/// </summary>
		private void sortRules(IList<CustomerPointExchangeRule> customerPointExchangeRules, IList<BasketItem> basketItems)
		{
			DiscountModel discountModel = new DiscountModel(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY);
			IDictionary<long, decimal?> pluToPriceDict = new Dictionary<long, decimal?>();
			foreach (BasketItem basketItem in basketItems)
			{
                // Keyed by product, so a later line with the same product overwrites an earlier
                // one.
                pluToPriceDict[basketItem.ProductUid] = basketItem.getTotalOriginalPrice(discountModel, null, SubjectType.Goods);
			}
			IDictionary<CustomerPointExchangeRule, decimal?> ruleDiscountPrice = new Dictionary<CustomerPointExchangeRule, decimal?>();
			foreach (CustomerPointExchangeRule customerPointExchangeRule in customerPointExchangeRules)
			{
				decimal? totalOriginalPrice = 0M;
				// A rule whose gift product is not in the basket is ranked from a price of 0.
				if (!pluToPriceDict.TryGetValue(customerPointExchangeRule.GiftUid, out totalOriginalPrice))
				{
					totalOriginalPrice = 0M;
				}
				if (customerPointExchangeRule.Items.Count > 0)
				{
					// Only the first item's AmountToExchange is used for ranking. For example, a
					// price of 30 with amount 5 gives 25, which sorts before a rule giving 30.
					ruleDiscountPrice[customerPointExchangeRule] = totalOriginalPrice - customerPointExchangeRule.Items[0].AmountToExchange;
				}
				else
				{
					ruleDiscountPrice[customerPointExchangeRule] = totalOriginalPrice - customerPointExchangeRule.AmountToExchange;
				}
			}
            (customerPointExchangeRules as List<CustomerPointExchangeRule>).Sort(new CustomerPointExchangeRuleComparator(customerPointExchangeRules, ruleDiscountPrice));
		}

        /// <summary>
        /// Orders rules ascending by their ranking value. Ties fall back to the rules' positions
        /// before sorting, so equal rules keep their fetched order even though List.Sort is
        /// unstable.
        /// </summary>
        private class CustomerPointExchangeRuleComparator : IComparer<CustomerPointExchangeRule>
		{
			private Dictionary<CustomerPointExchangeRule, int> ruleDict;
			private IDictionary<CustomerPointExchangeRule, decimal?> ruleDiscountPrice;
			public CustomerPointExchangeRuleComparator(IList<CustomerPointExchangeRule> rules, IDictionary<CustomerPointExchangeRule, decimal?> ruleDiscountPrice)
			{
				this.ruleDict = new Dictionary<CustomerPointExchangeRule, int>(rules.Count);
				for (int i = 0; i < rules.Count; i++)
				{
					ruleDict[rules[i]] = i;
				}
				this.ruleDiscountPrice = ruleDiscountPrice;

			}
			public virtual int Compare(CustomerPointExchangeRule l, CustomerPointExchangeRule r)
			{
				decimal? lValue = ruleDiscountPrice[l];
				decimal? rValue = ruleDiscountPrice[r];
				// A null value makes both comparisons false, so such a rule is ordered only by its
				// position.
				if (lValue > rValue)
				{
					return 1;
				}
				if (lValue < rValue)
				{
					return -1;
				}
				return ruleDict[l] - ruleDict[r];
			}
		}

		/// <summary>
		/// Mutable counters that handleRuleItem decrements and handleRule reads back after each
		/// item.
		/// </summary>
		private class ExchangeInfo
		{
			private decimal? remainCustomerPoint;
			private int? remainExchangeTimes;
			public ExchangeInfo(decimal? remainCustomerPoint, int? remainExchangeTimes)
			{
				this.remainCustomerPoint = remainCustomerPoint;
				this.remainExchangeTimes = remainExchangeTimes;
			}
			public decimal? RemainCustomerPoint
			{
				get
				{
					return remainCustomerPoint;
				}
				set
				{
					this.remainCustomerPoint = value;
				}
			}
			public int? RemainExchangeTimes
			{
				get
				{
					return remainExchangeTimes;
				}
				set
				{
					this.remainExchangeTimes = value;
				}
			}
		}
	}
}
