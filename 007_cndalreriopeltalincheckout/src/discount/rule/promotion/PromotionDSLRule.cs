/*
 * Selects and applies one kind of promotion rule to a basket, and subclasses supply the
 * rule-specific parts. queryPromotions loads candidate configurations, adds any that belong to
 * coupons in the credential, and refreshes their coupon data. filterPromotions removes entries
 * from that same list in place and records a PromotionReason on the handler context for most
 * removals. sortPromotions reorders the list. For a single configuration, calculate caps the
 * number of uses with getAvaliableTimes, narrows the basket, builds a DiscountPretreatorContext
 * and returns whatever the result's PretreatCalculator reports for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
	using PromotionComboGroup = cn.dalrerio.peltalin.checkout.domain.PromotionComboGroup;
	using PromotionCoupon = cn.dalrerio.peltalin.checkout.domain.PromotionCoupon;
	using PromotionProductScope = cn.dalrerio.peltalin.checkout.domain.PromotionProductScope;
	using PromotionRule = cn.dalrerio.peltalin.checkout.domain.PromotionRule;
	using PromotionRuleConfiguration = cn.dalrerio.peltalin.checkout.domain.PromotionRuleConfiguration;
	using DiscountHandlerContext = cn.dalrerio.peltalin.checkout.discount.handler.DiscountHandlerContext;
	using DataProviderManager = cn.dalrerio.peltalin.checkout.data.DataProviderManager;
	using BasketFilterContext = cn.dalrerio.peltalin.checkout.vo.BasketFilterContext;
	using BasketItem = cn.dalrerio.peltalin.checkout.vo.BasketItem;
	using Coupon = cn.dalrerio.peltalin.checkout.vo.Coupon;
	using CustomerPrivilegeCard = cn.dalrerio.peltalin.checkout.vo.CustomerPrivilegeCard;
	using CustomerPrivilegeCardItem = cn.dalrerio.peltalin.checkout.vo.CustomerPrivilegeCardItem;
	using DiscountCompositeGroup = cn.dalrerio.peltalin.checkout.vo.DiscountCompositeGroup;
	using DiscountContext = cn.dalrerio.peltalin.checkout.vo.DiscountContext;
	using DiscountModelType = cn.dalrerio.peltalin.checkout.vo.DiscountModelType;
	using DiscountModelTypeUtil = cn.dalrerio.peltalin.checkout.vo.DiscountModelTypeUtil;
	using DiscountSwitch = cn.dalrerio.peltalin.checkout.vo.DiscountSwitch;
	using ExpectedMatchingRule = cn.dalrerio.peltalin.checkout.vo.ExpectedMatchingRule;
	using ExpectedMatchingRuleItem = cn.dalrerio.peltalin.checkout.vo.ExpectedMatchingRuleItem;
	using Paymethod = cn.dalrerio.peltalin.checkout.vo.Paymethod;
	using PromotionLimit = cn.dalrerio.peltalin.checkout.vo.PromotionLimit;
	using PromotionReason = cn.dalrerio.peltalin.checkout.vo.PromotionReason;
	using PromotionReasonType = cn.dalrerio.peltalin.checkout.vo.PromotionReasonType;

	/// <summary>
	/// Abstract base for promotion rules. Subclasses supply the model type, the per-promotion stack
	/// count, basket filtering, scope checks and composite group setup. The shared querying,
	/// limiting and filtering pipeline lives here.
	/// </summary>
	public abstract class PromotionDSLRule : DiscountRule
	{
		/*
		 * 初始化
		 */
		public abstract void init();
		public abstract DiscountModelType getDiscountModelType();


		/*
		 * 获取优惠能够叠加次数
		 */
		public abstract int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedItem);

		/*
		 * 执行促销
		 */
		public virtual bool checkCalculate(DiscountContext context, DiscountResult result, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedItem)
		{
			// Default hook that always lets calculate proceed. Subclasses override it to reject a
			// promotion before any basket work is done.
			return true;
		}

		/// <summary>
		/// Receives a pretreat context carrying the filtered basket items, the composite group and
		/// the available times. The returned flag reports whether the promotion took effect.
		/// </summary>
		public abstract bool tryDoPromotion(DiscountPretreatorContext context);

		/// <summary>
		/// Checks happen in cost order. The cheap hook runs first, then the usage limits, then
		/// subclass basket filtering, then the expected-matching filter. Only after all of these
		/// does the pretreat calculator run. Any failure returns false without invoking the
		/// calculator.
		/// </summary>
		public virtual bool calculate(DiscountContext context, DiscountResult result, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedItem)
		{
			if (!checkCalculate(context, result, promotion, expectedItem))
			{
				return false;
			}
			// A result of zero or less, whether from exhausted limits or from uses already taken
			// in this result, stops the calculation before any basket is filtered.
			int times = getAvaliableTimes(context, result, promotion, expectedItem);
			if (times <= 0)
			{
				return false;
			}
			// The subclass filters from the result's current discount basket items, not the raw
			// basket. This means items already claimed in this result can shape what is left.
			List<BasketItem> basketItems = filterBasketItems(context, result.HandlerContext, promotion, result.DiscountBasketItems, expectedItem);

			//effect basketitem
			basketItems = ExpectedMatchingBasketFilter.filter(new BasketFilterContext(context, result, basketItems, this, promotion, expectedItem));
			// Nothing left after the expected-matching filter is recorded on the result as a Mutex
			// reason, so the caller can see why this promotion did not apply.
			if (basketItems.Count <= 0)
			{
				result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.Mutex));
				return false;
			}

			DiscountCompositeGroup promotionGroup = initDiscountCompositeGroup(context, promotion);
			DiscountPretreatorContext pretreatContext = new DiscountPretreatorContext(context, result, promotionGroup, promotion, basketItems, expectedItem, times);
			// Copies the handler's DoCal flag into the context, which tells the calculator whether
			// to perform the promotion.
			pretreatContext.DoPromotion = result.HandlerContext.DoCal;

			return result.PretreatCalculator.invoke(pretreatContext, this);
		}

		/*
		 * 获取优惠能够使用次数
		 */
		public int getAvaliableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedItem)
		{
			// The value is the subclass stack count, narrowed step by step. Example: 5 stackable,
			// CustomerLimitTimes 3 with 1 already used gives min(5,2)=2. UsageLimitType 1 with
			// UsageLimitTimes 4 and DayTotalTimes 3 then gives min(2,1)=1. Subtracting 0 prior
			// uses in this result leaves 1, and a MatchCount of 0 would make it 0. The value can
			// go negative, which calculate treats as unavailable.
			int stacks = getStackableTimes(context, result, promotion, expectedItem);
			// A CustomerLimitTimes of null or 0 means no per-customer cap. Otherwise the remaining
			// cap is the limit minus the customer's recorded total for this rule's Uid.
			if (promotion.PromotionRule.CustomerLimitTimes != null && promotion.PromotionRule.CustomerLimitTimes != 0)
			{
				PromotionLimit limit = context.PromotionLimits.Find(delegate(PromotionLimit i)
				{
					return i.PromotionRuleUid == promotion.PromotionRule.Uid;
				});
				// With no PromotionLimit record for the rule, the customer counts as having used
				// it zero times.
				int d = (limit != null) ? limit.CustomerTotalTimes : 0;
				stacks = Math.Min(stacks, promotion.PromotionRule.CustomerLimitTimes.Value - d);
			}
			// UsageLimitType 1, 2 and 3 select the day, week and month totals. Any other non-zero
			// type leaves the used count at 0, so the cap is UsageLimitTimes itself. Privilege
			// card rules skip this period cap entirely.
			int UsageLimitType = promotion.PromotionRule.UsageLimitType == null ? 0 : promotion.PromotionRule.UsageLimitType.Value;
			int UsageLimitTimes = promotion.PromotionRule.UsageLimitTimes == null ? 0 : promotion.PromotionRule.UsageLimitTimes.Value;
			if (UsageLimitType != 0 && UsageLimitTimes != 0 && !promotion.PromotionRule.isPrivilegeCard())
			{
				PromotionLimit limit = context.PromotionLimits.Find(delegate(PromotionLimit i)
				{
					return i.PromotionRuleUid == promotion.PromotionRule.Uid;
				});
				int times = 0;
				if (UsageLimitType == 1)
				{
					times = (limit != null) ? limit.DayTotalTimes : 0;
				}
				else if (UsageLimitType == 2)
				{
					times = (limit != null) ? limit.WeekTotalTimes : 0;
				}
				else if (UsageLimitType == 3)
				{
					times = (limit != null) ? limit.MonthTotalTimes : 0;
				}
				stacks = Math.Min(stacks, UsageLimitTimes - times);
			}
			// Uses already applied to this result are subtracted only when stacks is not zero, so
			// a zero count stays zero.
			if (stacks != 0)
			{
				stacks -= result.getPromotionCount(promotion);
			}
			// An expected matching item with a MatchCount caps the result further. This applies
			// even when the count is smaller than what the limits allow.
			if (expectedItem != null && expectedItem.MatchCount != null)
			{
				stacks = Math.Min(stacks, expectedItem.MatchCount.Value);
			}
			return stacks;
		}

		/*
		 * 规则查询
		 */
		public virtual List<PromotionRuleConfiguration> queryPromotions(DiscountContext context, DiscountHandlerContext handlerContext)
		{
			// Only the Date part of DiscountDate is passed, so the loader receives midnight of the
			// discount day. The null coupon Uid requests rules that are not tied to a single
			// coupon.
			List<PromotionRuleConfiguration> promotions = loadPromotions(context.UserId, context.DiscountDate.Date, null);
			// Coupon rules are appended before initPromotionCoupon runs, so their coupon data and
			// end dates are refreshed along with everything else.
			addCouponPromotions(context, handlerContext, promotions);
			initPromotionCoupon(context, promotions);
			return promotions;
		}

		abstract public List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid);



		/// <summary>
		/// Appends rules reached through coupons in the credential, skipping coupons without a
		/// coupon or rule, those whose rule type does not match this rule's model type, and those
		/// already present in the list.
		/// </summary>
		private void addCouponPromotions(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			foreach (Coupon coupon in context.DiscountCredential.Coupons)
			{
				if (coupon.PromotionCoupon == null || coupon.PromotionCoupon.PromotionRule == null)
				{
					continue;
				}
				//折扣模型类型是否匹配
				if (!DiscountModelTypeUtil.match(this.getDiscountModelType(), coupon.PromotionCoupon.PromotionRule.Type))
				{
					continue;
				}
				// A coupon is skipped when it has no expiry, or when its expiry is not later than
				// the rule's EndDateTime. Only coupons that outlast their rule are loaded here.
				if (coupon.ExpiredDate == null || coupon.ExpiredDate <= coupon.PromotionCoupon.PromotionRule.EndDateTime)
				{
					continue;
				}
				//券已缓存
				Boolean cached = false;
				// Duplicates are detected by PromotionCoupon.Uid across the whole list, including
				// entries appended by earlier coupons in this loop. A second coupon of the same
				// kind therefore adds nothing.
				foreach (PromotionRuleConfiguration item in items)
				{
					if (item.PromotionCoupon.Uid == coupon.PromotionCoupon.Uid)
					{
						cached = true;
						break;
					}
				}
				if (cached)
				{
					continue;
				}

				//加载优惠券促销规则
				List<PromotionRuleConfiguration> couponPromotions = loadPromotions(context.UserId, null, coupon.PromotionCoupon.Uid);
				if (couponPromotions.Count > 0)
				{
					items.AddRange(couponPromotions);
					//加载优惠券促销关联的规则
					handlerContext.RuleFilter.addSuperRules(context.UserId, coupon.PromotionCoupon.PromotionRule.Uid, coupon.PromotionCoupon.Uid);
				}
			}
		}

		/// <summary>
		/// Replaces each coupon-backed configuration's PromotionCoupon with freshly fetched data in
		/// one batch call. Its EndDateTime is then moved to the earliest expiry among the
		/// credential's matching coupons.
		/// </summary>
		private void initPromotionCoupon(DiscountContext context, List<PromotionRuleConfiguration> items)
		{
			// A Uid above zero marks a configuration as coupon-backed. If none are, the service
			// call is skipped.
			IList<long> promotionCouponUidItems = items.Where(it => it.PromotionCoupon.Uid > 0).Select(it=>it.PromotionCoupon.Uid).ToList();
			if (promotionCouponUidItems.Count <= 0)
			{
				return;
			}
			IDictionary<long, PromotionCoupon> promotionCouponsDict = new Dictionary<long, PromotionCoupon>();
			IList<PromotionCoupon> promotionCoupons = DiscountService.Instance.getPromotionCoupons(context, promotionCouponUidItems);
			foreach (PromotionCoupon item in promotionCoupons)
			{
				promotionCouponsDict[item.Uid] = item;
			}
			foreach (PromotionRuleConfiguration promotionRuleConfiguration in items)
			{
				if (promotionRuleConfiguration.PromotionCoupon.Uid <= 0)
				{
					continue;
				}
				PromotionCoupon item = null;
				if (!promotionCouponsDict.TryGetValue(promotionRuleConfiguration.PromotionCoupon.Uid, out item))
				{
					// When the service returns no coupon for this Uid, the existing object is kept
					// and its Enable is set to 1.
					promotionRuleConfiguration.PromotionCoupon.Enable = 1;
				}
				else
				{
					promotionRuleConfiguration.PromotionCoupon = item;
				}
				// This runs whether or not the coupon was found. Example: a rule ending on the
				// 10th with matching coupons expiring on the 15th and the 12th ends on the 12th.
				// The date filter then checks against that new end.
				DateTime? minExpired = getCouponMinExpired(context, promotionRuleConfiguration);
				if (minExpired.HasValue)
				{
					promotionRuleConfiguration.PromotionRule.EndDateTime = minExpired;
				}
			}
		}

		private DateTime? getCouponMinExpired(DiscountContext context, PromotionRuleConfiguration promotionRuleConfiguration)
		{
			DateTime? expired = null;
			foreach (Coupon item in context.DiscountCredential.Coupons)
			{
				if (item.PromotionCouponUid != promotionRuleConfiguration.PromotionCoupon.Uid)
				{
					continue;
				}
				// Keeps the earliest ExpiredDate among credential coupons whose PromotionCouponUid
				// equals the configuration's coupon Uid. If none match, the result is null.
				if (expired == null || expired.Value.CompareTo(item.ExpiredDate) > 0)
				{
					expired = item.ExpiredDate;
				}
			}
			return expired;
		}


		/*
		 * 规则排序
		 */
		public virtual void sortPromotions(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// The comparator receives the context and the full list, so the ordering can depend on
			// more than a pairwise comparison.
			items.Sort(new PromotionRuleConfigurationDefaultComparator<PromotionRuleConfiguration>(context, items));
		}

		/*
		 * 规则过滤
		 */
		public virtual void filterPromotions(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// Filters run in this fixed order on one shared list, so each filter sees only what
			// earlier ones kept. The expected-rule, coupon, shopping card and privilege card
			// filters remove entries without recording a PromotionReason.
			excludeInvalidPromotionRuleConfigurationsByDateTimeValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsBySkippingMatchingPromotionRuleUids(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByCouponValidation(context, handlerContext, items);

			excludeInvalidPromotionRuleConfigurationsByCustomerValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByShoppingCardValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByCustomerPrivilegeCardValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByPaymethodValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByModeValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByNewCustomerValidation(context, handlerContext, items);
			excludeInvalidPromotionRuleConfigurationsByScopeValidation(context, handlerContext, items);

		}

		/**
		 * 规则适用校验 
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByScopeValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				// Every filter walks the list backwards, so RemoveAt never shifts an entry that
				// has not yet been visited.
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				// Removes rules whose RuleScope differs from the context's scope, with no wildcard
				// value.
				if (rule.RuleScope != context.RuleScope)
				{
					handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.PromotionScope));
					items.RemoveAt(i);
				}
			}
		}

		/**
		 * 规则是否只允许新客户参与校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByNewCustomerValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				// A rule with NewCustomerLimitable null or 0 is open to everyone. Otherwise a
				// customer whose IsNewCustomer is null counts as not new and loses the rule.
				if (rule.NewCustomerLimitable == null || rule.NewCustomerLimitable == 0)
				{
					continue;
				}
				if (context.Customer.IsNewCustomer == null || context.Customer.IsNewCustomer.Value == false)
				{
					handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.ForNewCustomer));
					items.RemoveAt(i);
				}
			}
		}

		/**
		 * 规则模式校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByModeValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			string mode = context.Mode;
			// A null or blank context mode disables this filter, so every rule passes.
			if (mode == null || mode.Trim().Length == 0)
			{
				return;
			}
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				List<string> ruleModes = rule.Modes;
				// A rule with an empty Modes list applies in any mode. Otherwise it needs an exact
				// match with the context mode.
				if (ruleModes.Count == 0)
				{
					continue;
				}
				if ((mode != null) && ruleModes.Contains(mode))
				{ // 符合模式
					continue;
				}
				handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.Mode));
				items.RemoveAt(i);
			}
		}

		/*
		 * 支付方式校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByPaymethodValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			IList<Paymethod> paymethods = context.Paymethods;
			// With no pay methods in the context, rules that list pay methods are removed only
			// when the pay-method limit switch is open for the user. Otherwise every rule is kept.
			if (paymethods.Count == 0)
			{
				if (DiscountSwitch.openPaymethodLimit(context.UserId))
				{
					// iterate count
					for (int i = items.Count - 1; i >= 0; i--)
					{
						PromotionRuleConfiguration item = items[i];
						string ptms = item.PromotionRule.Paymethods;
						if (ptms == null || ptms.Length == 0)
						{
							continue;
						}
						handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.Paymethod));

						items.RemoveAt(i);
					}
				}
				return;
			}
			List<int> contextPaymethods = paymethods.Select(it => it.Code).ToList();
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				string ptms = rule.Paymethods;
				if (ptms == null || ptms.Length == 0)
				{
					continue;
				}
				// Paymethods is a comma-separated list of integer codes compared against each
				// context pay method's Code.
				List<int> ruleModes = ptms.Split(',').Select(paymethod => int.Parse(paymethod)).ToList();
				// Every context pay method must appear in the rule's list. Example: rule "1,3"
				// with context methods [1,2] fails on 2 and is removed. The break ensures the
				// entry is removed only once.
				foreach (int contextPaymethod in contextPaymethods)
				{
					if (ruleModes.Contains(contextPaymethod))
					{
						continue;
					}
					handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.Paymethod));
					items.RemoveAt(i);
					break;
				}
			}
		}

		/*
		 * 根据预期匹配规则跳过匹配明确规则编码的促销规则配置
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsBySkippingMatchingPromotionRuleUids(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			ExpectedMatchingRule ruleMatcher = context.ExpectedRule;
			// Without an expected rule, or with no expected items, nothing is removed.
			if (ruleMatcher == null || ruleMatcher.ExpectedRuleItems.Count == 0)
			{
				return;
			}
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration promotion = items[i];
				// Rules with no expected item for this model type and Uid are kept, as are
				// selected ones. Only matched but unselected rules are dropped, and no reason is
				// recorded.
				ExpectedMatchingRuleItem expectedRuleItem = ruleMatcher.matchRuleItem(this.getDiscountModelType(), promotion.PromotionRule.Uid);
				if (expectedRuleItem == null)
				{
					continue;
				}
				if (expectedRuleItem.Selected)
				{// 是选中的规则，保留
					continue;
				}
				items.RemoveAt(i);
			}
		}

		/*
		 * 客户权限校验, 有为客户规则，有未传递客户信息则整体无效
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByCustomerValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// A customer Uid above zero counts as a known customer. Customer-only rules are
			// removed outright when there is none.
			bool hasCustomer = context.Customer.Uid > 0;
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				// ForCustomer null or 0 marks a rule open to all, which needs no eligibility
				// lookup.
				if (rule.ForCustomer.GetValueOrDefault() == 0)
				{
					continue;
				}
				if (hasCustomer == false)
				{
					handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.ForCustomer));
					items.RemoveAt(i);
					continue;
				}
				bool elligible = isEligibleForForCustomer(context, item);
				if (!elligible)
				{
					handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.ForCustomer));
					items.RemoveAt(i);
					continue;
				}
			}
		}

		private bool isEligibleForForCustomer(DiscountContext context, PromotionRuleConfiguration promotionRuleConfiguration)
		{
			// Scope 1 checks the customer's enterprise category, and any other scope checks the
			// customer category. In both branches, an empty mapping or a rule absent from it means
			// unrestricted. A customer without a category is ineligible, and a category not in the
			// rule's list falls through to false.
			if (context.RuleScope == 1) //企业级，依赖 企业类型
			{
				Dictionary<long, List<long>> enterpriseCategoryDict = DataProviderManager.DataProvider.getPromotionRuleEnterpriseCategoryDict(context.UserId);
				if (enterpriseCategoryDict.Count == 0)
				{
					return true;
				}
				List<long> enterpriseCategoryUids = null;
				if (!enterpriseCategoryDict.TryGetValue(promotionRuleConfiguration.PromotionRule.Uid, out enterpriseCategoryUids))
				{//找不到 规则的企业类型设置，当作不限制
					return true;
				}
				long? customerEnterpriseCategoryUid = context.Customer.EnterpriseCategoryUid;
				if (customerEnterpriseCategoryUid == null)
				{
					return false;
				}
				if (enterpriseCategoryUids.Contains(customerEnterpriseCategoryUid.Value))
				{// 匹配上
					return true;
				}
			}
			else // 门店级，依赖 消费者类型
			{
				Dictionary<long, List<long>> customerCategoryDict = DataProviderManager.DataProvider.getPromotionRuleCustomerCategoryDict(context.UserId);
				if(customerCategoryDict.Count == 0)
				{
					return true;
				}
				List<long> customerCategoryUids = null;
				if (!customerCategoryDict.TryGetValue(promotionRuleConfiguration.PromotionRule.Uid, out customerCategoryUids))
				{//找不到 规则的客户类型设置，当作不限制
					return true;
				}
				long? customerCategoryUid = context.Customer.CustomerCategoryUid;
				if (customerCategoryUid == null)
				{
					return false;
				}
				if (customerCategoryUids.Contains(customerCategoryUid.Value))
				{// 匹配上
					return true;
				}
			}


			return false;
		}

		/*
         * 规则时间校验
         */
		public virtual void excludeInvalidPromotionRuleConfigurationsByDateTimeValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				//end datetime
				if (rule.EndDateTime != null && context.DiscountDate.CompareTo(rule.EndDateTime) > 0)
				{
					handlerContext.addPromotionReason(new PromotionReason(item,PromotionReasonType.DateTime));
					items.RemoveAt(i);
					continue;
				}
				//start datetime
				if (rule.StartDateTime != null && context.DiscountDate.CompareTo(rule.StartDateTime) < 0)
				{
					handlerContext.addPromotionReason(new PromotionReason(item,PromotionReasonType.DateTime));
					items.RemoveAt(i);
					continue;
				}
				//validate effect time range
				bool valid = PromotionUtils.canUseRuleAtTheTime(context.DiscountDate, rule.CronExpression, rule.ExcludeDateTime, rule.CronTimeRanges);
				if (!valid)
				{
					handlerContext.addPromotionReason(new PromotionReason(item,PromotionReasonType.DateTime));
					items.RemoveAt(i);
					continue;
				}
			}
		}

		/*
		 * 优惠券校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByCouponValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// Only configurations with an open promotion coupon are checked. Combo groups with
			// OpenCouponComboPrice are kept. Any other such configuration needs its coupon Uid in
			// the credential's CouponUids.
			IList<long?> couponUids = context.DiscountCredential.CouponUids;
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				if (!item.isOpenPromotionCoupon())
				{
					continue;
				}
				if (item is PromotionComboGroup && ((PromotionComboGroup)item).OpenCouponComboPrice)
				{
					continue;
				}
				if (!couponUids.Contains(item.PromotionCoupon.Uid))
				{//优惠券券未添加
					items.RemoveAt(i);
				}
			}
		}

		/*
		 * 购物卡校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByShoppingCardValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// A configuration whose shopping card rule Uid is null or 0 needs no card. Otherwise
			// the credential must both apply a shopping card and list that rule Uid.
			IList<long?> shoppingCardRuleUids = context.DiscountCredential.ShoppingCardRuleUids;
			bool applyShoppingCard = context.DiscountCredential.ApplyShoppingCard;
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				long? uid = item.ShoppingCardRule.Uid;
				if (uid == null || uid == 0)
				{
					continue;
				}
				if (applyShoppingCard == false || !shoppingCardRuleUids.Contains(uid))
				{//购物卡未添加
					items.RemoveAt(i);
				}
			}
		}

		/*
		 * 客户权益卡校验
		 */
		public virtual void excludeInvalidPromotionRuleConfigurationsByCustomerPrivilegeCardValidation(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
		{
			// Gathers every non-zero targetRuleUid across all items of all privilege cards in the
			// credential.
			List<long> privilegeCardRuleUids = context.DiscountCredential.CustomerPrivilegeCards.SelectMany(i => i.items.Where(j => j.targetRuleUid != 0).Select(j => j.targetRuleUid)).ToList();
			// iterate count
			for (int i = items.Count - 1; i >= 0; i--)
			{
				PromotionRuleConfiguration item = items[i];
				PromotionRule rule = item.PromotionRule;
				if (!rule.isPrivilegeCard())
				{
					continue;
				}

				// A privilege card rule is kept only when some card item targets its Uid. Rules
				// that are not privilege card rules were already passed over above.
				if (privilegeCardRuleUids.Contains(rule.Uid))
				{
					continue;
				}
				items.RemoveAt(i);
			}
		}

		/*
		 * 过滤符合折扣商品
		 */
		public abstract List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem);

		/*
		 * 优惠商品
		 */
		public abstract bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem);

		/*
         * 初始化促销组基础数据
         */
		public abstract DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false);

		public abstract PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion);

		public abstract void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items);

	}
}
