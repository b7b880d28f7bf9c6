/*
 * Spends a customer's loyalty points as a money discount on the basket. calculate checks the
 * context flags, the points left after earlier rules, the point rule and its date window, then
 * picks an exchange ratio from a matching tier or from the rule's own values. It caps the money by
 * the points, a per-order point limit and the basket total, then converts that money back into
 * points. The money and points are spread over the eligible items in proportion to their totals,
 * and each item's share is split again between its promotion-enjoying and non-enjoying portions,
 * as DiscountComposite entries in one group.
 */
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using System.Collections.Generic;
using System;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.discount.rule.point
{

	public class PointExchangeMoneyRule : SingleDiscountRule
	{

		/// <summary>
		/// Adds this instance to the DiscountRegistrator singleton's rules.
		/// </summary>
		public virtual void init()
		{
			DiscountRegistrator.Instance.addRule(this);
		}

		public DiscountModelType getDiscountModelType()
		{
			return DiscountModelType.CUSTOMER_POINT_EXCHANGE_MONEY;
		}

		/// <summary>
		/// Each call builds a fresh group around a new model of this rule's type, so the use count
		/// and composites from one calculation do not carry into another.
		/// </summary>
		public virtual DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
		{
			DiscountModel discountModel = new DiscountModel(getDiscountModelType());
			return new DiscountCompositeGroup(discountModel);
		}

		/// <summary>
		/// Narrows the basket to the items this rule may discount. The handler's filter first drops
		/// items excluded for this model type, then any item already carrying a customer pass
		/// product discount is removed.
		/// </summary>
		public virtual List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
		{
			List<DiscountModel> discountModels = new List<DiscountModel>() {new DiscountModel(getDiscountModelType()) };

			basketItems = handlerContext.RuleFilter.basketItemsEnjoyExceptDiscountModel(basketItems, discountModels);

			// Walks backwards so that removing an item does not shift the items still to be
			// visited; the break is needed because the item is already gone after the first match.
			for (int i = basketItems.Count - 1; i >= 0; i--)
			{
				BasketItem basketItem = basketItems[i];
				foreach (DiscountComposite discountComposite in basketItem.DiscountComposites)
				{
                    //单规格商品：顾客档案促销
                    //多规格用户商品：会员商品
                    //1.12.5以会员商品规格为准，若存在活动商品，则需移除

                    if (discountComposite.DiscountType == DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)
					{
						basketItems.Remove(basketItem);
						break;
					}
				}
			}

			return basketItems;
		}

		/// <summary>
		/// Returns false whenever the rule cannot apply. Returns true either after a dry-run check
		/// (DoCal off, nothing written) or after the discount group has been written to result.
		/// </summary>
		public bool calculate(DiscountContext context, DiscountResult result)
		{

			if (!context.ApplyCustomerPoint)
			{
				return false;
			}

			// When the combined product-and-money exchange rule applies, this rule stands aside.
			if (context.ApplyPointExchangeProductAndMoneyRule)
			{
				return false;
			}

				decimal? customerPoint = context.Customer.Point;
				// A missing point balance counts as zero, which ends the calculation just below.
				customerPoint = customerPoint != null ? customerPoint : 0M;
				if (customerPoint.Value <= 0M)
				{
					return false;
				}
				// Points already spent by earlier rules in this result are taken off, so only the
				// remainder can be exchanged.
				customerPoint -= result.AppliedCustomerPoint;
				if (customerPoint.Value <= 0M)
				{
					return false;
				}

				CustomerPointRule customerPointRule = DataProviderManager.DataProvider.getCustomerPointRule(context.UserId);

				if (!enableCustomerPointRule(context, customerPointRule))
				{
					return false;
				}

				DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
				DiscountModel discountModel = discountCompositeGroup.DiscountModel;

				IList<CustomerPointExchangeAmount> customerPointExchangeAmounts = DataProviderManager.DataProvider.getCustomerPointExchangeAmount(context.UserId);

				// The same filtered list feeds both the basket total and the proportional split
				// below, so the per-item shares add up to that total.
				List<BasketItem> filterbasketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
				decimal totalAmountAfterDiscountApplied = BasketItemUtil.totalMoney(discountModel, null, null, filterbasketItems); //折扣后的商品金额，不能做舍入，会影响后面的分摊计算

				// Null means there is no usable ratio: no tier matched, one side of the ratio is
				// zero, or the customer is short of one unit while shortfall is not allowed.
				PointExchangeMoney pointExchangeMoney = getPointExchangeMoney(customerPointRule, customerPoint, totalAmountAfterDiscountApplied, customerPointExchangeAmounts);
				if (pointExchangeMoney == null)
				{
					return false;
				}

				//如果可抵扣金额小于可抵扣规则，则按不可四舍五入，如果可四舍五入，可抵扣金额会大于可抵扣的积分
				decimal money = getEquivalentMoney(pointExchangeMoney, totalAmountAfterDiscountApplied, customerPoint, context.RoundingType);

				// Zero money can come from a small basket, a low balance or the rule-1 truncation;
				// nothing is discounted then.
				if (money == 0)
				{
					return false;
				}

				// Points are derived from the capped money rather than from the balance, so the
				// customer gives up only the points for the money actually granted.
				decimal point = getEquivalentPoint(pointExchangeMoney, money, customerPoint.Value);

				if (point <= 0)
				{
					return false;
				}

				// With DoCal off, the caller only asks whether the rule would apply, so the group
				// is neither counted nor attached.
				if (!result.HandlerContext.DoCal)
				{
					return true;
				}

				discountCompositeGroup.addUseCount(1);

				// exchangableMoney and exchangablePoint track what is still to be handed out;
				// consumeTotalMoney is the running total used to spot the last item.
				decimal exchangableMoney = money, exchangablePoint = point, consumeTotalMoney = 0;

				foreach (BasketItem basketItem in filterbasketItems)
				{
					decimal totalMoney = basketItem.getTotalMoney(discountModel, null, null);
					// Items with a zero total get nothing and are skipped, so they can never be
					// taken for the last item.
					if (totalMoney.CompareTo(0) == 0)
					{
						continue;
					}

					consumeTotalMoney += totalMoney;

					// The item that brings the running total up to the full basket total takes
					// whatever is left, which absorbs rounding. Example: money 20, points 200, two
					// items of 30 in a basket of 60. The first item gets 20*30/60=10 money and 100
					// points, and the second gets the remaining 10 and 100.
					if (consumeTotalMoney.CompareTo(totalAmountAfterDiscountApplied) == 0)
					{
						doExchangeMoney(discountCompositeGroup, basketItem, exchangableMoney, exchangablePoint);
					}
					else {
						decimal exchangeMoney = NumberUtil.getMoneyAfterRound(money * totalMoney / totalAmountAfterDiscountApplied);
						decimal appliedPoint = NumberUtil.getPointAfterRound(point * totalMoney / totalAmountAfterDiscountApplied);

						doExchangeMoney(discountCompositeGroup, basketItem, exchangeMoney, appliedPoint);

						exchangableMoney -= exchangeMoney;
						exchangablePoint -= appliedPoint;
					}
				}

				// Only a fully distributed calculation adds the group to the result.
				result.addDiscountCompositeGroup(discountCompositeGroup);

				return true;
		}

		/// <summary>
		/// Requires a rule that enables exchange and whose type is money only, or money-and-product
		/// when the context asks for point-to-money exchange. Its date window must also include the
		/// discount date.
		/// </summary>
		private bool enableCustomerPointRule(DiscountContext context, CustomerPointRule customerPointRule)
		{
			if (customerPointRule == null)
			{
				return false;
			}

			if (!(customerPointRule.EnablePointExchange == 1 && (customerPointRule.PointExchangeType == PointExchangeType.POINT_EXCHANGE_MONEY || (context.ApplyPointExchangeMoney && customerPointRule.PointExchangeType == PointExchangeType.POINT_EXCHANGE_MONEYANDPRODUCT))))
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
		/// Returns true when no date limit is configured. LimitDateType 1 is a "start~end" range, 2
		/// a comma list of days of the month and 3 a comma list of weekdays; any other type blocks
		/// the exchange.
		/// </summary>
		private bool enableExchangeDate(DiscountContext context, CustomerPointRule customerPointRule)
		{
			if (customerPointRule.EnableLimitDate == null || customerPointRule.EnableLimitDate.Value != 1 || string.IsNullOrEmpty(customerPointRule.LimitDate))
			{
				return true;
			}

			DateTime calendar = context.DiscountDate;

			// 按日期
			if (customerPointRule.LimitDateType != null && customerPointRule.LimitDateType.Value == 1)
			{
				// A value that does not split into exactly two parts is treated as unrestricted.
				// Convert.ToDateTime parses with the current culture.
				string[] timeFragments = customerPointRule.LimitDate.Split('~');

				if (timeFragments.Length != 2)
				{
					return true;
				}

				DateTime startDay = Convert.ToDateTime(timeFragments[0]);
				DateTime endDay = Convert.ToDateTime(timeFragments[1]);

				// The Date comparison keeps the whole end day open when the end parses to
				// midnight, so an end with no time part still matches at 18:00 that day.
				return calendar >= startDay && (calendar <= endDay || calendar.Date == endDay);
			}
			else if (customerPointRule.LimitDateType != null && customerPointRule.LimitDateType.Value == 2)
			{
				int day = calendar.Day;

				List<string> ableMonthDays = customerPointRule.LimitDate.Split(',').ToList<string>();

				// Matching is done on strings, so an entry such as "05" does not match day 5, and
				// a space after a comma also stops a match.
				return ableMonthDays.Contains(day.ToString());
			}
			else if (customerPointRule.LimitDateType != null && customerPointRule.LimitDateType.Value == 3)
			{
				//这个地方 java与.net不一样
				int dayOfWeek = (int)calendar.DayOfWeek;
				// DayOfWeek numbers Sunday as 0; mapping it to 7 gives Monday=1 through Sunday=7
				// to match the configured list.
				if (dayOfWeek == 0)
				{
					dayOfWeek = 7;
				}

				List<string> weekDays = customerPointRule.LimitDate.Split(',').ToList<string>();

				return weekDays.Contains(dayOfWeek.ToString());
			}

			return false;
		}

		/// <summary>
		/// Splits one item's share into a part on its promotion-enjoying money and the rest on its
		/// non-enjoying money. The second part takes whatever the first did not, so together they
		/// equal exchangeMoney and appliedPoint.
		/// </summary>
		private void doExchangeMoney(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, decimal exchangeMoney, decimal appliedPoint)
		{
			decimal totalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, null, null); //临时算法

			//适用促销的折算
			DiscountComposite enjoyDiscountComposite = addEnjoyDiscountComposite(discountCompositeGroup, basketItem, exchangeMoney, appliedPoint, totalMoney);
			//不适用促销的折算
			addNoEnjoyDiscountComposite(discountCompositeGroup, basketItem, exchangeMoney, appliedPoint, totalMoney, enjoyDiscountComposite);
		}

		/// <summary>
		/// Returns null when the item has no non-enjoying money, or when nothing remains after the
		/// enjoying part.
		/// </summary>
		private DiscountComposite addNoEnjoyDiscountComposite(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, decimal exchangeMoney, decimal appliedPoint, decimal totalMoney, DiscountComposite enjoyDiscountComposite)
		{

			decimal totalNoEnjoyMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion, null);
			if (totalNoEnjoyMoney.CompareTo(0) == 0)
			{
				return null;
			}

			//公平的计算方式
			decimal exchangableMoneyRemained = exchangeMoney;
			decimal appliedPointRemained = appliedPoint;
			// When no enjoying composite was made, the whole share lands here.
			if (enjoyDiscountComposite != null)
			{
				exchangableMoneyRemained = exchangeMoney - enjoyDiscountComposite.MoneyFromCustomerPoint;
				appliedPointRemained = appliedPoint - enjoyDiscountComposite.CustomerPoint;
			}

			if (exchangableMoneyRemained.CompareTo(0) == 0)
			{
				return null;
			}

			DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
			discountComposite.DiscountMode = DiscountMode.No_Enjoy_Promotion;
			discountComposite.CalculateType = CalculateType.Money;
			discountComposite.DiscountType = DiscountType.CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT;
			discountComposite.Quantity = basketItem.Quantity;
			// Discount is the percentage of the portion still paid: a portion of 30 with 10
			// deducted gives 20/30*100, about 66.67 after rate rounding.
			discountComposite.Discount = NumberUtil.getRateAfterRound((totalNoEnjoyMoney - exchangableMoneyRemained) / totalNoEnjoyMoney * 100);
			discountComposite.DiscountMoney = exchangableMoneyRemained;
			// The deduction is spread per unit over the item's full Quantity.
			discountComposite.DiscountPrice = NumberUtil.getPriceAfterRound(exchangableMoneyRemained / basketItem.Quantity);
			discountComposite.CredentialMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion, null);
			discountComposite.CredentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion, null);
			discountComposite.MoneyFromCustomerPoint = exchangableMoneyRemained;
			discountComposite.CustomerPoint = appliedPointRemained;
			basketItem.addDiscountComposite(discountComposite);

			return discountComposite;
		}

		/// <summary>
		/// Takes the enjoying portion's proportional slice: with a share of 10, an item total of 30
		/// and an enjoying total of 18, the money is 10*18/30=6, and the points scale the same way.
		/// Returns null when that part is zero or rounds to zero, which leaves the full share to
		/// the non-enjoying part.
		/// </summary>
		private DiscountComposite addEnjoyDiscountComposite(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, decimal? exchangeMoney, decimal? appliedPoint, decimal? totalMoney)
		{

			decimal totalEnjoyMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
			if (totalEnjoyMoney.CompareTo(0) == 0)
			{
				return null;
			}

			decimal moneyFromCustomerPoint = NumberUtil.getMoneyAfterRound(exchangeMoney * totalEnjoyMoney / totalMoney); //抵扣金额
			decimal pointToBeUsed = NumberUtil.getPointAfterRound(appliedPoint * totalEnjoyMoney / totalMoney); //明积分

			if (moneyFromCustomerPoint.CompareTo(0) == 0)
			{
				return null;
			}

			DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
			discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
			discountComposite.CalculateType = CalculateType.Money;
			discountComposite.DiscountType = DiscountType.CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT;
			discountComposite.Quantity = basketItem.Quantity;
			discountComposite.Discount = NumberUtil.getRateAfterRound((totalEnjoyMoney - moneyFromCustomerPoint) / totalEnjoyMoney * 100);
			discountComposite.DiscountMoney = moneyFromCustomerPoint;
			discountComposite.DiscountPrice = NumberUtil.getPriceAfterRound(moneyFromCustomerPoint / basketItem.Quantity);
			discountComposite.CredentialMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
			discountComposite.CredentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, null);
			discountComposite.MoneyFromCustomerPoint = moneyFromCustomerPoint;
			discountComposite.CustomerPoint = pointToBeUsed;
			basketItem.addDiscountComposite(discountComposite);

			return discountComposite;
		}

		//计算可以抵扣的金额
		private decimal getEquivalentMoney(PointExchangeMoney pointExchangeMoney, decimal? totalAmountAfterDiscountApplied, decimal? customerPoint, RoundingType roundingType)
		{
			// Caps the money three ways, and the smallest wins: by the points (limited by
			// MaxExchangePointOnce), by MaxPercentage of the basket when AmountExchangeMode is 1,
			// and, under rule 1, by the basket rounded down to whole AmountToExchange units.
			// Example: 100 points per 10 money, 250 points, a basket of 60 at 50%. Rule 1 gives 2
			// units, so 20 against 30, and the result is 20. Otherwise 2.5*10=25 against 30, so
			// the result is 25.
			const int percentage = 100;

			decimal? exchangablePoint = customerPoint;

			//顾客可抵扣的积分 和 规则里面规定的单次最大可用积分 比较（WERPTWO-16331）
			if (pointExchangeMoney.MaxExchangePointOnce.HasValue && exchangablePoint > pointExchangeMoney.MaxExchangePointOnce)
			{
				exchangablePoint = pointExchangeMoney.MaxExchangePointOnce;
			}

			decimal equivalentMoneyByCustomerPoint;
			decimal multiple;

			//不能超过顾客能抵扣的最大积分对应的可抵扣金额，这个只是要做提示。代码就不变了
			if (pointExchangeMoney.CalculateRule != null && pointExchangeMoney.CalculateRule == 1) //10抵10
			{
				// Rule 1 counts only whole point units, so leftover points below one unit buy
				// nothing.
				multiple = Math.Truncate((decimal)(exchangablePoint / pointExchangeMoney.PointExchangeAmount));
				equivalentMoneyByCustomerPoint = NumberUtil.getMoneyAfterRound(multiple * pointExchangeMoney.AmountToExchange);
			}
			else //按比例计算
			{
				multiple = (decimal)(exchangablePoint / pointExchangeMoney.PointExchangeAmount);
				equivalentMoneyByCustomerPoint = NumberUtil.getMoneyAfterRound(multiple * pointExchangeMoney.AmountToExchange);
			}

			decimal discountAmount = totalAmountAfterDiscountApplied.GetValueOrDefault();

			if (pointExchangeMoney.AmountExchangeMode != null && pointExchangeMoney.AmountExchangeMode == 1 && pointExchangeMoney.MaxPercentage != null && pointExchangeMoney.MaxPercentage != 0)
			{
				discountAmount = NumberUtil.getMoneyAfterRound((discountAmount * pointExchangeMoney.MaxPercentage) / (decimal)percentage);
			}

			if (pointExchangeMoney.CalculateRule != null && pointExchangeMoney.CalculateRule == 1)
			{//10抵10
				// Rounds the cap down to a multiple of AmountToExchange, so rule 1 never grants a
				// partial unit.
				decimal round = Math.Truncate(discountAmount / pointExchangeMoney.AmountToExchange);
				discountAmount = NumberUtil.getMoneyAfterRound(round * pointExchangeMoney.AmountToExchange);
			}

			if (discountAmount.CompareTo(equivalentMoneyByCustomerPoint) < 0)
			{
				equivalentMoneyByCustomerPoint = discountAmount;
			}

			return equivalentMoneyByCustomerPoint;
		}

		//计算可以抵扣的积分
		//除式先计算的
		private decimal getEquivalentPoint(PointExchangeMoney pointExchangeMoney, decimal? money, decimal customerPoint)
		{
			// Converts the money back at the same ratio, for example 20 money at 100 points per 10
			// is 200 points, and never returns more than the balance passed in.
			decimal equivalentPoint = NumberUtil.getPointAfterRound(money * pointExchangeMoney.PointExchangeAmount / pointExchangeMoney.AmountToExchange);

			if (equivalentPoint < customerPoint)
			{
				return equivalentPoint;
			}

			return customerPoint;
		}

		/// 获取匹配的<积分兑换现金（电子币）明细规则>
		/// <returns> 匹配的<积分兑换现金（电子币）明细规则> </returns>
		private PointExchangeMoney getPointExchangeMoney(CustomerPointRule customerPointRule, decimal? customerPoint, decimal? totalAmount, IList<CustomerPointExchangeAmount> customerPointExchangeAmount)
		{

			// Builds the ratio and its limits from the first matching tier when tiers exist, and
			// from the rule itself otherwise. The rule-level settings come from customerPointRule
			// either way.
			PointExchangeMoney pointExchangeMoney = null;

			if (customerPointExchangeAmount.Count > 0)
			{
				CustomerPointExchangeAmount c = getCustomerPointExchangeAmount(customerPointRule, customerPoint, totalAmount, customerPointExchangeAmount);
				if (c != null)
				{
					pointExchangeMoney = new PointExchangeMoney();
					pointExchangeMoney.PointExchangeAmount = c.PointExchangeAmount;
					pointExchangeMoney.AmountToExchange = c.AmountToExchange;
					pointExchangeMoney.AmountExchangeMode = c.AmountExchangeMode;
					pointExchangeMoney.MaxPercentage = c.MaxPercentage;
					pointExchangeMoney.ShortfallExchangeable = customerPointRule.ShortfallExchangeable;
					pointExchangeMoney.CalculateRule = customerPointRule.CalculateRule;
					pointExchangeMoney.MaxExchangePointOnce = customerPointRule.MaxExchangePointOnce;
				}
			}
			else
			{
				pointExchangeMoney = new PointExchangeMoney();
				pointExchangeMoney.PointExchangeAmount = customerPointRule.PointExchangeAmount.GetValueOrDefault();
				pointExchangeMoney.AmountToExchange = customerPointRule.AmountToExchange.GetValueOrDefault();
				pointExchangeMoney.AmountExchangeMode = customerPointRule.AmountExchangeMode;
				pointExchangeMoney.MaxPercentage = customerPointRule.MaxPercentage;
				pointExchangeMoney.ShortfallExchangeable = customerPointRule.ShortfallExchangeable;
				pointExchangeMoney.CalculateRule = customerPointRule.CalculateRule;
				pointExchangeMoney.MaxExchangePointOnce = customerPointRule.MaxExchangePointOnce;
			}

			// Rejecting zero on either side also keeps the divisions in getEquivalentMoney and
			// getEquivalentPoint away from zero.
			if (pointExchangeMoney == null || pointExchangeMoney.PointExchangeAmount == 0 || pointExchangeMoney.AmountToExchange == 0)
			{
				return null;
			}

			// When shortfall is explicitly turned off, a balance below one unit's points gets no
			// exchange.
			if (customerPointRule.ShortfallExchangeable != null && customerPointRule.ShortfallExchangeable == 0 && customerPoint.GetValueOrDefault().CompareTo(pointExchangeMoney.PointExchangeAmount) < 0)
			{
				return null;
			}

			return pointExchangeMoney;
		}

		/// 获取匹配的<积分兑换现金（电子币）明细规则>
		/// <returns> 匹配的<积分兑换现金（电子币）明细规则> </returns>
		private CustomerPointExchangeAmount getCustomerPointExchangeAmount(CustomerPointRule customerPointRule, decimal? customerPoint, decimal? totalAmount, IList<CustomerPointExchangeAmount> customerPointExchangeAmount)
		{

			// Tiers are tried in list order and the first that fits wins, so list order sets
			// priority. The customer must hold the tier's points and, under rule 1, the basket
			// must reach the tier's money unit.
			foreach (CustomerPointExchangeAmount customerPointExchangeAmount_ in customerPointExchangeAmount)
			{
				if (customerPoint.GetValueOrDefault().CompareTo(customerPointExchangeAmount_.PointExchangeAmount) < 0)
				{
					continue;
				}

				if (customerPointRule.CalculateRule == 1 && totalAmount < customerPointExchangeAmount_.AmountToExchange)
				{
					continue;
				}

				return customerPointExchangeAmount_;
			}

			// A null ShortfallExchangeable also passes this test, since null != 0 is true; the
			// fallback is the last tier.
			if (customerPointRule.ShortfallExchangeable != 0)
			{ //顾客积分低于最小规则
				return customerPointExchangeAmount[customerPointExchangeAmount.Count - 1];
			}

			return null;
		}


		/// <summary>
		/// Carries the chosen ratio together with the rule-level limits into getEquivalentMoney and
		/// getEquivalentPoint.
		/// </summary>
		private class PointExchangeMoney
		{

			private decimal pointExchangeAmount = 0.0M;//对应积分
			private decimal amountToExchange = 0.0M;//对应现金（电子币）
			private int? amountExchangeMode;//兑换方式 1-最大比例2-自动平衡
			private decimal? maxPercentage;//最大比例
			private int? shortfallExchangeable;//顾客积分低于最小规则，可以兑换
			private int? calculateRule;//计算规则 1-抵扣规则顾客每消费yy元才可以抵扣xx金额，抵扣的现金必须为yy的倍数，超出yy按yy计算2-抵扣规则顾客每消费yy元才可以抵扣xx金额，抵扣的现金必须为yy的倍数，超出yy按小比例计算
			private decimal? maxExchangePointOnce;//单笔订单顾客可抵扣分数上限


			public virtual int? ShortfallExchangeable
			{
				get
				{
					return shortfallExchangeable;
				}
				set
				{
					this.shortfallExchangeable = value;
				}
			}


			public virtual decimal? MaxPercentage
			{
				get
				{
					return maxPercentage;
				}
				set
				{
					this.maxPercentage = value;
				}
			}


			public virtual int? AmountExchangeMode
			{
				get
				{
					return amountExchangeMode;
				}
				set
				{
					this.amountExchangeMode = value;
				}
			}


			public virtual decimal AmountToExchange
			{
				get
				{
					return amountToExchange;
				}
				set
				{
					this.amountToExchange = value;
				}
			}


			public virtual decimal PointExchangeAmount
			{
				get
				{
					return pointExchangeAmount;
				}
				set
				{
					this.pointExchangeAmount = value;
				}
			}


			public virtual int? CalculateRule
			{
				get
				{
					return calculateRule;
				}
				set
				{
					this.calculateRule = value;
				}
			}


			public virtual decimal? MaxExchangePointOnce
			{
				get
				{
					return maxExchangePointOnce;
				}
				set
				{
					this.maxExchangePointOnce = value;
				}
			}

		}

	}


}
