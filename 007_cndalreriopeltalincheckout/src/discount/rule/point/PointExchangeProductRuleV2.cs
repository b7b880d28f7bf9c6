/*
 * Grants products in exchange for a member's spare customer points. calculate first passes a chain
 * of gates: member status, exclusion of the combined product-and-money rule, expected-rule
 * selection, a positive remaining balance, a non-empty filtered basket, and the point rule with
 * its date window. It then repeats a round until nothing more can be bought. Each round drops
 * exchange products the balance cannot afford and picks the product with the largest exchangeable
 * amount. It then splits those units off the basket, records a discount composite for them, and
 * deducts their points. The remaining balance and the filtered basket list carry over between
 * rounds, so each round sees only the points and units the previous rounds left.
 */
namespace cn.dalrerio.peltalin.checkout.discount.rule.point
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CustomerPointRule = cn.dalrerio.peltalin.checkout.domain.CustomerPointRule;
	using CustomerPointExchangeProduct = cn.dalrerio.peltalin.checkout.domain.CustomerPointExchangeProduct;
	using DiscountHandlerContext = cn.dalrerio.peltalin.checkout.discount.handler.DiscountHandlerContext;
	using DataProviderManager = cn.dalrerio.peltalin.checkout.data.DataProviderManager;
	using BasketItemUtil = cn.dalrerio.peltalin.checkout.util.BasketItemUtil;
	using NumberUtil = cn.dalrerio.peltalin.checkout.util.NumberUtil;
	using BasketItem = cn.dalrerio.peltalin.checkout.vo.BasketItem;
	using CalculateType = cn.dalrerio.peltalin.checkout.vo.CalculateType;
	using DiscountComposite = cn.dalrerio.peltalin.checkout.vo.DiscountComposite;
	using DiscountCompositeGroup = cn.dalrerio.peltalin.checkout.vo.DiscountCompositeGroup;
	using DiscountContext = cn.dalrerio.peltalin.checkout.vo.DiscountContext;
	using DiscountMode = cn.dalrerio.peltalin.checkout.vo.DiscountMode;
	using DiscountModel = cn.dalrerio.peltalin.checkout.vo.DiscountModel;
	using DiscountModelType = cn.dalrerio.peltalin.checkout.vo.DiscountModelType;
	using DiscountType = cn.dalrerio.peltalin.checkout.vo.DiscountType;
	using ExpectedMatchingRuleItem = cn.dalrerio.peltalin.checkout.vo.ExpectedMatchingRuleItem;
	using SubjectType = cn.dalrerio.peltalin.checkout.vo.SubjectType;


	/// <summary>
	/// 客户积分兑换指定商品 V2版
	/// </summary>
	public class PointExchangeProductRuleV2 : SingleDiscountRule, DiscountRule
	{

		/// <summary>
		/// Registers this instance with the DiscountRegistrator singleton.
		/// </summary>
		public void init()
		{

			DiscountRegistrator.Instance.addRule(this);
		}

		public DiscountModelType getDiscountModelType()
		{
			return DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT;
		}


		/// <summary>
		/// Each call builds a new group around a new model of this rule's type; the context is not
		/// read.
		/// </summary>
		public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
		{
			DiscountModel discountModel = new DiscountModel(getDiscountModelType());
			return new DiscountCompositeGroup(discountModel);
		}

		/// <summary>
		/// Keeps only the lines that the handler's RuleFilter allows to enjoy this discount model,
		/// checked against a freshly built group.
		/// </summary>
		public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
		{
			DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
			return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
		}

		/// <summary>
		/// Returns true when at least one exchange was found; every early false return leaves the
		/// result untouched.
		/// </summary>
		public bool calculate(DiscountContext context, DiscountResult result)
		{

			//是否是会员
			if (!context.ApplyCustomerPoint)
			{
				return false;
			}

			//积分兑换商品和积分兑换钱互斥
			if (context.ApplyPointExchangeProductAndMoneyRule)
			{
				return false;
			}

			//是否开启积分兑换商品
			if (!isOpenPointExchangeProduct(context))
			{
				return false;
			}

			// A null or non-positive balance is treated as zero and stops the rule.
			decimal? customerPoint = context.Customer.Point;
			if (customerPoint.GetValueOrDefault() <= 0)
			{
				return false;
			}

			// Points already used by earlier discounts in this result are subtracted. A null
			// AppliedCustomerPoint makes the difference null, which the next check treats as zero.
			customerPoint = customerPoint - result.AppliedCustomerPoint;

			//剩余可使用积分
			if (customerPoint.GetValueOrDefault() <= 0)
			{
				return false;
			}

			// This list is reduced by doExchange in later rounds, so exchanged units are not
			// offered again.
			List<BasketItem> basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
			if (basketItems.Count == 0)
			{
				return false;
			}

			// A null rule is rejected by enableCustomerPointRule.
			CustomerPointRule customerPointRule = DataProviderManager.DataProvider.getCustomerPointRule(context.UserId);
			if (!enableCustomerPointRule(context, customerPointRule))
			{
				return false;
			}

			//基本积分兑换
			IList<CustomerPointExchangeProduct> customerPointExchangeProducts = DataProviderManager.DataProvider.getCustomerPointExchangeProducts(customerPointRule.Uid, BasketItemUtil.getProductUids(basketItems), context.UserId);
			// Only exchange records for products present in the filtered basket are fetched, so an
			// empty answer means nothing here can be exchanged.
			if (customerPointExchangeProducts.Count <= 0)
			{
				return false;
			}

			// Records whose own points price is missing or zero take the rule-wide price; the
			// fetched records themselves are changed.
			setDefaultPointToExchangeOneProduct(customerPointExchangeProducts, customerPointRule.PointExchangeOneProduct);
			bool applyDiscount = false;
			// One product is exchanged per round. Example: with 250 points, product A at 100
			// points and product B at 200, the first round may take A twice for 200 points,
			// leaving 50, which the next round's filter finds too little for either.
			while (true)
			{
				// Filtering again each round is needed because the balance shrinks after every
				// exchange.
				removeOutNotMatchCustomerPointExchangeProducts(customerPointExchangeProducts, customerPoint);
				if (customerPointExchangeProducts.Count == 0)
				{
					break;
				}

				ToExchangeItem toExchangeItem = chooseCustomerPointExchangeProduct(customerPointExchangeProducts, basketItems, customerPoint);
				if (toExchangeItem == null)
				{
					break;
				}

				applyDiscount = true;

				// When the handler is not calculating, finding one exchangeable product is enough
				// to report that the rule applies, and the basket is not split.
				if (!result.HandlerContext.DoCal)
				{
					return true;
				}

				//执行兑换
				doExchange(toExchangeItem, basketItems, result);

				// Deducting here is what eventually empties the candidate list and ends the loop.
				customerPoint = customerPoint - toExchangeItem.NeedCustomerPoint;
			}

			return applyDiscount;
		}

		/// <summary>
		/// 是否开启积分兑换商品
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public bool isOpenPointExchangeProduct(DiscountContext context)
		{
			 // A missing expectation counts as open; only an expectation that exists and is not
			 // selected turns the rule off.
			 ExpectedMatchingRuleItem expect = context.ExpectedRule.matchRuleItem(getDiscountModelType(), 0L);
			 if (expect != null && !expect.Selected)
			 {
				return false;
			 }

			return true;
		}

		private bool enableCustomerPointRule(DiscountContext context, CustomerPointRule customerPointRule)
		{
			if (customerPointRule == null)
			{
				return false;
			}

			// Passes only when exchange is enabled and the type is product-only, or
			// product-and-money while point-for-money is not being applied in this context.
			if (customerPointRule.EnablePointExchange != 1 || (customerPointRule.PointExchangeType != PointExchangeType.POINT_EXCHANGE_PRODUCT && (context.ApplyPointExchangeMoney || customerPointRule.PointExchangeType != PointExchangeType.POINT_EXCHANGE_MONEYANDPRODUCT)))
			{
				return false;
			}

			if (!enableExchangeDate(context, customerPointRule))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 是否在可兑换的日期
		/// </summary>
		/// <param name="context"></param>
		/// <param name="customerPointRule"></param>
		/// <returns></returns>
		private bool enableExchangeDate(DiscountContext context, CustomerPointRule customerPointRule)
		{
			// With no limit switched on or no limit text, every date qualifies.
			if (customerPointRule.EnableLimitDate != 1 || string.IsNullOrEmpty(customerPointRule.LimitDate))
			{
				return true;
			}

			DateTime date = context.DiscountDate;
			if (customerPointRule.LimitDateType == 1)//日期
			{
				string[] dateStringArr = customerPointRule.LimitDate.Split('~');
				// A range that does not split into exactly two parts is treated as unlimited.
				// Unparsable parts make Convert.ToDateTime throw out of this method.
				if (dateStringArr.Length != 2)
				{
					return true;
				}

				DateTime beginDate = Convert.ToDateTime(dateStringArr[0]);
				DateTime endDate = Convert.ToDateTime(dateStringArr[1]);

				// An end value with no time part includes its whole day, so any time on that end
				// date still qualifies.
				return date >= beginDate && (date <= endDate || (endDate.TimeOfDay == TimeSpan.Zero && date.Date == endDate.Date));
			}
			else if (customerPointRule.LimitDateType == 2)//每月
			{
				int day = date.Day;
				List<string> dayList = customerPointRule.LimitDate.Split(',').ToList();
				// Matching is by exact text, so a list entry such as "05" does not match day 5.
				return dayList.Contains(day.ToString());
			}
			else if (customerPointRule.LimitDateType == 3)//每周
			{
				// DayOfWeek numbers Sunday as 0; it is moved to 7 so that Monday to Sunday read as
				// 1 to 7.
				int dayOfWeek = (int) date.DayOfWeek;
				if (dayOfWeek == 0)
				{
					dayOfWeek = 7;
				}
				List<string> weekList = customerPointRule.LimitDate.Split(',').ToList();
				return weekList.Contains(dayOfWeek.ToString());
			}

			// Any other limit type blocks exchange.
			return false;
		}


		/// <summary>
		/// 兑换商品
		/// </summary>
		/// <param name="toExchangeItem"></param>
		/// <param name="basketItems"></param>
		/// <param name="result"></param>
		private void doExchange(ToExchangeItem toExchangeItem, IList<BasketItem> basketItems, DiscountResult result)
		{
			int exchangeTimes = (int)toExchangeItem.CanBeExchangeTimes;
			if (exchangeTimes <= 0)
			{
				return;
			}

			// Points are spread evenly per unit. Example: 200 points over 2 exchanges gives 100
			// per unit.
			decimal? onceCustomerPoint = toExchangeItem.NeedCustomerPoint / exchangeTimes;

			CustomerPointExchangeProduct customerPointExchangeProduct = toExchangeItem.CustomerPointExchangeProduct;
			DiscountModel discountModel = new DiscountModel(getDiscountModelType());
			DiscountCompositeGroup discountCompositeGroup = new DiscountCompositeGroup(discountModel);
			// Walking from the end means a removal at or after the current index leaves the lines
			// still to be visited in place.
			for (int i = basketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = basketItems[i];
				if (basketItem.ProductUid != toExchangeItem.productUid)
				{
					continue;
				}

				// A line supplies at most its own quantity. Example: 3 exchanges against lines
				// holding 1 and 5 units take 1, then 2.
				int applyCount = Math.Min(exchangeTimes, (int)basketItem.Quantity);

				discountCompositeGroup.addUseCount(applyCount);

				decimal discountPrice = basketItem.getTotalPrice(discountModel, DiscountMode.Enjoy_Promotion, null);
				// The money is the value from getTotalPrice times the units taken, rounded by
				// NumberUtil.
				decimal discountMoney = NumberUtil.getMoneyAfterRound(discountPrice * applyCount);
				BasketItem discountItem = BasketItemUtil.splitBasketItem(result, basketItem, applyCount, false);
				// The split-off part leaves the working list, so later rounds cannot exchange the
				// same units again.
				basketItems.Remove(discountItem);
				DiscountComposite compositeInfo = new DiscountComposite(discountCompositeGroup, discountItem);
				compositeInfo.DiscountMode = DiscountMode.Enjoy_Promotion;
				compositeInfo.CalculateType = CalculateType.Discount;
				compositeInfo.DiscountType = DiscountType.CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT;
				compositeInfo.Quantity = applyCount;
				compositeInfo.DiscountPrice = discountPrice;
				// Discount is zero while DiscountMoney and CredentialMoney both equal the full
				// amount, so the units are recorded as entirely covered by points.
				compositeInfo.Discount = decimal.Zero;
				compositeInfo.DiscountMoney = discountMoney;
				compositeInfo.CredentialPrice = discountPrice;
				compositeInfo.CredentialMoney = discountMoney;
				// Each composite gets its own share of the points, rounded separately per line.
				compositeInfo.CustomerPoint = NumberUtil.getPointAfterRound(onceCustomerPoint * compositeInfo.Quantity);
				discountItem.addDiscountComposite(compositeInfo);

				exchangeTimes -= applyCount;
				if (exchangeTimes <= 0)
				{
					break;
				}

			}

			// The group is added once and carries the use counts of every line split above.
			result.addDiscountCompositeGroup(discountCompositeGroup);

		}

		private ToExchangeItem chooseCustomerPointExchangeProduct(IList<CustomerPointExchangeProduct> customerPointExchangeProducts, IList<BasketItem> basketItems, decimal? customerPoint)
		{
			DiscountModel discountModel = new DiscountModel(getDiscountModelType());

			// Keyed by product uid, so several basket lines of one product accumulate into one
			// entry, and that entry keeps the first matching exchange record.
			IDictionary<long, ToExchangeItem> toExchangeItemDict = new Dictionary<long, ToExchangeItem>();
			foreach (CustomerPointExchangeProduct cpep in customerPointExchangeProducts)
			{
				foreach (BasketItem basketItem in basketItems)
				{
					if (cpep.ProductUid != basketItem.ProductUid)
					{
						continue;
					}

					// Lines holding less than one unit cannot be exchanged.
					if (basketItem.Quantity.CompareTo(decimal.One) < 0)
					{
						continue;
					}

					if (!toExchangeItemDict.ContainsKey(basketItem.ProductUid))
					{
						toExchangeItemDict[basketItem.ProductUid] = new ToExchangeItem(this, basketItem.ProductUid, decimal.Zero, decimal.Zero, decimal.Zero, cpep);

					}
					ToExchangeItem toExchangeItem = toExchangeItemDict[basketItem.ProductUid];

					decimal? exchangeTimes = decimal.One;
					// Counts up to the line's quantity while the points still cover one more unit.
					// Example: 250 points at 100 each with quantity 3 accept 1 and 2 units and
					// reject 3, ending at 2 units needing 200 points.
					while (basketItem.Quantity.CompareTo(exchangeTimes) >= 0)
					{

						decimal? nextTimes = toExchangeItem.CanBeExchangeTimes + decimal.One;
						decimal? needPoint = cpep.PointExchangeOneProduct * nextTimes;

						if (customerPoint.GetValueOrDefault().CompareTo(needPoint) >= 0)
						{
							// The amount is the value from getTotalPrice times the accepted count;
							// it later decides which product wins.
							toExchangeItem.CanBeExchangePrice = basketItem.getTotalPrice(discountModel, DiscountMode.Enjoy_Promotion, null) * nextTimes;
							toExchangeItem.CanBeExchangeTimes = nextTimes;
							toExchangeItem.NeedCustomerPoint = needPoint;
						}
						exchangeTimes++;
					}

				}
			}

			// An empty dictionary means no matching line had a whole unit, so the caller stops
			// looping.
			if (toExchangeItemDict.Count == 0)
			{
				return null;
			}

			// 可兑换金额排序逻辑

			List<ToExchangeItem> toExchangeItemlist = new List<ToExchangeItem>(toExchangeItemDict.Values);

			// The largest exchangeable amount comes first, and index 0 is the round's choice.
			sortByToCanBeExchangePriceDesc(toExchangeItemlist);

			return toExchangeItemlist[0];
		}

		private void setDefaultPointToExchangeOneProduct(IList<CustomerPointExchangeProduct> customerPointExchangeProducts, decimal? defaultPoint)
		{
			for (int i = customerPointExchangeProducts.Count - 1; i >= 0; i--)
			{
				CustomerPointExchangeProduct exchangeProduct = customerPointExchangeProducts[i];
				// Only missing or exactly zero prices are replaced; negative prices are kept here
				// and dropped by the filter below.
				if (!exchangeProduct.PointExchangeOneProduct.HasValue || decimal.Zero.CompareTo(exchangeProduct.PointExchangeOneProduct) == 0)
				{
					exchangeProduct.PointExchangeOneProduct = defaultPoint;
				}
			}

		}

		private void removeOutNotMatchCustomerPointExchangeProducts(IList<CustomerPointExchangeProduct> customerPointExchangeProducts, decimal? customerPoint)
		{

			for (int i = customerPointExchangeProducts.Count - 1; i >= 0; i--)
			{
				CustomerPointExchangeProduct exchangeProduct = customerPointExchangeProducts[i];
				// Removes records with a non-positive product uid, a missing or non-positive
				// points price, or a price above the remaining balance.
				if (customerPointExchangeProducts == null || exchangeProduct.ProductUid <= 0 || exchangeProduct.PointExchangeOneProduct == null || decimal.Zero.CompareTo(exchangeProduct.PointExchangeOneProduct) >= 0 || exchangeProduct.PointExchangeOneProduct.GetValueOrDefault().CompareTo(customerPoint) > 0)
				{
					customerPointExchangeProducts.RemoveAt(i);
				}
			}

		}


		/// <summary>
		/// 能兑换的商品按可兑换金额排序
		/// </summary>
		/// <param name="toExchangeItemlist"></param>
		private void sortByToCanBeExchangePriceDesc(List<ToExchangeItem> toExchangeItemlist)
		{

			// List.Sort is not stable, so the comparer supplies its own tie-break.
			toExchangeItemlist.Sort(new ComparatorAnonymousInnerClassHelper(this, toExchangeItemlist));
		}

		private class ComparatorAnonymousInnerClassHelper : IComparer<ToExchangeItem>
		{
			private readonly PointExchangeProductRuleV2 outerInstance;

			/// <summary>
			/// Each item's position before sorting, used to break ties.
			/// </summary>
			private Dictionary<ToExchangeItem, int> toExchangeItemDict;
			public ComparatorAnonymousInnerClassHelper(PointExchangeProductRuleV2 outerInstance, List<ToExchangeItem> toExchangeItemlist)
			{
				this.outerInstance = outerInstance;
				toExchangeItemDict = new Dictionary<ToExchangeItem, int>(toExchangeItemlist.Count);
				for (int i = 0; i < toExchangeItemlist.Count; i++)
				{
					toExchangeItemDict[toExchangeItemlist[i]] = i;
				}
			}

			public virtual int Compare(ToExchangeItem item1, ToExchangeItem item2)
			{
				// Descending by amount. The field is set to zero at construction, so Value is
				// never null here.
				int result = item2.canBeExchangePrice.Value.CompareTo(item1.canBeExchangePrice);
				if (result == 0)
				{
					// Equal amounts keep their earlier relative order.
					result = toExchangeItemDict[item1] - toExchangeItemDict[item2];
				}

				return result;
			}
		}

		/// <summary>
		/// Running tally for one product: how many units the balance covers, their total amount and
		/// points, and the exchange record used.
		/// </summary>
		private class ToExchangeItem
		{
			private readonly PointExchangeProductRuleV2 outerInstance;

			internal long productUid;
			internal decimal? canBeExchangePrice;
			internal decimal? canBeExchangeTimes;
			internal decimal? needCustomerPoint;
			internal CustomerPointExchangeProduct customerPointExchangeProduct;

			public ToExchangeItem(PointExchangeProductRuleV2 outerInstance, long productUid, decimal? canBeExchangePrice, decimal? canBeExchangeTimes, decimal? needCustomerPoint, CustomerPointExchangeProduct customerPointExchangeProduct)
			{
				this.outerInstance = outerInstance;
				this.productUid = productUid;
				this.canBeExchangePrice = canBeExchangePrice;
				this.canBeExchangeTimes = canBeExchangeTimes;
				this.needCustomerPoint = needCustomerPoint;
				this.customerPointExchangeProduct = customerPointExchangeProduct;
			}

			public virtual long ProductUid
			{
				get
				{
					return productUid;
				}
			}

			public virtual decimal? CanBeExchangePrice
			{
				set
				{
					this.canBeExchangePrice = value;
				}
			}

			public virtual decimal? CanBeExchangeTimes
			{
				get
				{
					return canBeExchangeTimes;
				}
				set
				{
					this.canBeExchangeTimes = value;
				}
			}


			public virtual decimal? NeedCustomerPoint
			{
				get
				{
					return needCustomerPoint;
				}
				set
				{
					this.needCustomerPoint = value;
				}
			}


			public virtual CustomerPointExchangeProduct CustomerPointExchangeProduct
			{
				get
				{
					return customerPointExchangeProduct;
				}
			}
		}

	}

}
