/*
 * Builds the checkout's registry of discount rules and turns those rules into ordered handler
 * lists for one checkout context. The single instance is created in the static constructor, before
 * each rule object's init() is called. Rules are stored under string keys that combine a scope
 * (global, or one user) with a discount model type. getRules prefers a user's list and falls back
 * to the global one. getDiscountHandlers wraps each rule in a handler, after a filter for
 * pass-only products. initDiscountHandlerContext fills a before list, an adjustable list ordered
 * by sort rules or a fixed default, and an after list, then calls the handler context's init.
 */
using PosCheckout.cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.rule.point;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.discount.handler;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /**
     * 优惠规则的注册器，第一步加载对应的
     */
    public class DiscountRegistrator
    {

        /// <summary>
        /// The one shared registry; it is set in the static constructor and read only through
        /// Instance.
        /// </summary>
        private static DiscountRegistrator instance; //单例模式

        static DiscountRegistrator()
        {
            // Assigned before any rule's init() runs, so code reached from those calls that reads
            // Instance gets this object rather than null.
            instance = new DiscountRegistrator();

            // Each rule is created and its init() called once, in this order, when the class is
            // first used. Because the per-key lists keep insertion order, this order can fix
            // handler order within one model type.
            new PointExchangeMoneyRule().init();  //积分兑换金额
            new PointExchangeProductAndMoneyRule().init(); //积分兑换商品和金额的对象
            new PointExchangeProductAndMoneyRuleV2().init(); //积分兑换商品和金额的对象
            new PointExchangeProductRuleV2().init(); //积分兑换商品
            new CustomerDiscountRule().init(); //客户的折扣优惠
            new CustomerPassProductDiscountRule().init(); //指定商品，条件优惠
            new EntireDiscountRule().init(); //整单折扣优惠
            new FreeDiscountRule().init(); //抹零优惠
            new ManualGiftRule().init(); //手工送赠品的模式
            new ManualDiscountRule().init(); //手工折扣优惠
            new PaymentDiscountRule().init(); //支付方式优惠
            new ShoppingCardDiscountRule().init(); //满减满折优惠
            new BatchPriceRule().init(); //批量折扣，规则，每一批商品，按照不同的折扣卖
            new PromotionGroupRule().init(); //商品组合优惠规则
            new PromotionCashBackRule().init();
            new PromotionComboRule().init();
            new PromotionGiftRule().init();
            new PromotionGradientDiscountRule().init();
            new PromotionProductDiscountRule().init();
            new PromotionProductRedemptionRule().init();
            new PromotionProductRedemptionWithOptionPackageRule().init();
            new PromotionSecondHalfPriceRule().init();

            // Fully qualified because a class with the same name in the imported promotion.impl
            // namespace is initialized just above; this one comes from the galtebex namespace.
            new cn.dalrerio.peltalin.checkout.discount.rule.promotion.galtebex.PromotionProductRedemptionWithOptionPackageRule().init();

        }

        /**
         * 加载优惠规则【这里存放的是，某个客户，某个类型】
         */
        private IDictionary<string, List<DiscountRule>> ruleDict = new Dictionary<string, List<DiscountRule>>();

        public static DiscountRegistrator Instance
        {
            get { return instance; }
        }

        private DiscountRegistrator()
        { }

        /// <summary>
        /// Registers a rule for every user under "0_" plus its model type. Several rules may share
        /// one key and are kept in call order.
        /// </summary>
        public void addRule(DiscountRule rule)
        {
            //将全局的优惠规则挂载上
            String key = getDefaultRuleKey(rule.getDiscountModelType());

            addRule(key, rule);
        }

        /// <summary>
        /// Registers a rule for one user only. For example, userId 42 with MANUAL_DISCOUNT gives
        /// the key "1_42_MANUAL_DISCOUNT", and once that key exists getRules uses it instead of the
        /// global list.
        /// </summary>
        public void addRule(int userId, DiscountRule rule)
        {
            //将指定用户的优惠规则挂载上
            String key = getUserRuleKey(userId, rule.getDiscountModelType());

            addRule(key, rule);
        }

        private string getDefaultRuleKey(DiscountModelType discountModelType)
        {
            // Uses the enum member name, so keys follow enum names; the "0_" and "1_" prefixes
            // keep global and user keys apart.
            return "0_" + discountModelType.ToString();
        }

        private string getUserRuleKey(int userId, DiscountModelType discountModelType)
        {
            return "1_" + userId + "_" + discountModelType.ToString();
        }

        /// <summary>
        /// Appends to the key's list, creating and storing an empty list on first use. Duplicates
        /// are not checked, so registering the same rule twice makes it appear twice.
        /// </summary>
        private void addRule(String key, DiscountRule rule)
        {
            List<DiscountRule> list;

            if (!ruleDict.TryGetValue(key, out list))
            {
                //不存在则新建，然后添加规则
                list = new List<DiscountRule>();
                this.ruleDict[key] = list;
            }

            list.Add(rule);
        }

        /// <summary>
        /// 获取优惠规则
        /// </summary>
        /// <param name="context"></param>
        /// <param name="discountModelType"></param>
        /// <returns></returns>
        public List<DiscountRule> getRules(DiscountContext context, DiscountModelType discountModelType)
        {
            // The user-scoped lookup uses RootUserId.
            String key = getUserRuleKey(context.RootUserId, discountModelType);
            List<DiscountRule> list;

            if (ruleDict.TryGetValue(key, out list))
            {
                // The user's list replaces the global one entirely, with no merging. It is the
                // same object held in ruleDict, so a caller that changes it changes the registry.
                return list;
            }

            key = getDefaultRuleKey(discountModelType);

            if (ruleDict.TryGetValue(key, out list))
            {
                return list;
            }

            // When neither key exists, a fresh empty list is returned so callers can iterate
            // without a null check.
            return new List<DiscountRule>();
        }

        /// <summary>
        /// 获取单个优惠的Handler，比如客户优惠
        /// </summary>
        /// <param name="context"></param>
        /// <param name="discountModelType"></param>
        /// <returns></returns>
        public List<DiscountHandler> getDiscountHandlers(DiscountContext context, DiscountModelType discountModelType)
        {
            List<DiscountHandler> list = new List<DiscountHandler>();

            //过滤指定的优惠类别
            if (!filterExpectedDiscountType(context, discountModelType))
            {
                return list;
            }

            List<DiscountRule> ruleList = getRules(context, discountModelType);

            foreach (DiscountRule rule in ruleList)
            {
                // SingleDiscountRule is tested first. A rule that matches neither type gets no
                // handler, and the handlers keep the rules' order.
                if (rule is SingleDiscountRule)
                {
                    list.Add(new SingleDiscountHandler(context, rule));
                }
                else if (rule is PromotionDSLRule)
                {
                    list.Add(new PromotionTypeDiscountHandler(context, rule));
                }
            }

            return list;
        }

        /// <summary>
        /// 主要处理特殊的商品，顾客的优惠可能存在一部分的过滤
        /// </summary>
        /// <param name="context"></param>
        /// <param name="discountModelType"></param>
        /// <returns></returns>
        private bool filterExpectedDiscountType(DiscountContext context, DiscountModelType discountModelType)
        {
            //只能打顾客优惠和代金券优惠的商品，这个时候只能进行单品折扣处理
            if (context.IsOnlyPassProduct)
            {
                // With IsOnlyPassProduct set, only these four types pass; a request for
                // MANUAL_DISCOUNT, for example, yields an empty handler list.
                return (discountModelType == DiscountModelType.CUSTOMER_PASS_PRODUCT_DISCOUNT
                    || discountModelType == DiscountModelType.PROMOTION_COMBO
                    || discountModelType == DiscountModelType.PROMOTION_GROUP
                    || discountModelType == DiscountModelType.CUSTOMER_DISCOUNT
                );
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 初始化上下文中的所有优惠处理
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public DiscountHandlerContext initDiscountHandlerContext(DiscountContext context)
        {
            DiscountHandlerContext discountHandlerContext = new DiscountHandlerContext();

            // The three phases are filled in this order: before, adjustable, after.
            discountHandlerContext.BeforeAdjustableHandlers = getBeforeAdjustableDiscountRules(context);

            List<PromotionSortRule> sortRules;

            // sortRules comes back null when promotions are off or only customer discounts apply;
            // otherwise it holds the provider's list, which may be empty.
            discountHandlerContext.AdjustableHandlers = getAdjustableDiscountRules(context, out sortRules);

            discountHandlerContext.SortRules = sortRules;

            discountHandlerContext.AfterAdjustableHandlers = getAfterAdjustableDiscountRules(context);


            // Called only after all three handler lists and the sort rules have been set.
            discountHandlerContext.init(context);

            return discountHandlerContext;
        }

        /// <summary>
        /// 这部分的处理在优惠之前做的
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public List<DiscountHandler> getBeforeAdjustableDiscountRules(DiscountContext context)
        {
            List<DiscountHandler> list = new List<DiscountHandler>();

            // Call order here is the order of the before list.
            list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY));// 积分兑换商品和金额
            list.AddRange(getDiscountHandlers(context, DiscountModelType.MANUAL_GIFT));// 手工送赠品	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.MANUAL_DISCOUNT));// 手工折扣	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT));// 积分兑换商品	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_PASS_PRODUCT_DISCOUNT));// 商品折扣，条件优惠	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.BATCH_PRICE_DISCOUNT));// 商品批量折扣	

            return list;
        }

        public List<DiscountHandler> getAfterAdjustableDiscountRules(DiscountContext context)
        {
            List<DiscountHandler> list = new List<DiscountHandler>();

            // Call order here is the order of the after list.
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PAYMENT_DISCOUNT));// 支付方式优惠
            list.AddRange(getDiscountHandlers(context, DiscountModelType.ENTIRE_DISCOUNT));// 全单折扣	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.FREE_DISCOUNT));// 抹零优惠
            list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_POINT_EXCHANGE_MONEY));// 积分兑换金额
            return list;
        }

        /// <summary>
        /// 优惠算法，按照商品计算，计算过程中会对商品进行调整，会导致商品的成交价与单价不一致 。
        /// 		如果有最优促销，会按最优促销，以及调整后的商品计算其他优惠。
        /// 		如果没有最优促销，会按当前商品计算。
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sortRules"></param>
        /// <returns></returns>
        public List<DiscountHandler> getAdjustableDiscountRules(DiscountContext context, out List<PromotionSortRule> sortRules)
        {
            // The out parameter must be assigned on every path; it stays null on the two early
            // returns below.
            sortRules = null;

            if (!context.IsUsePromotion)
            {
                // With promotions off, no adjustable handlers are built at all.
                return new List<DiscountHandler>();
            }

            //只可以进行客户优惠
            if (context.IsOnlyCustomer)
            {
                // Only customer discount handlers are used here, and they are subject to the
                // pass-product filter as well.
                return new List<DiscountHandler>(getDiscountHandlers(context, DiscountModelType.CUSTOMER_DISCOUNT));
            }

            // Sort rules are fetched by context.UserId, while rule lookup in getRules uses
            // RootUserId.
            sortRules = DataProviderManager.DataProvider.getPromotionSortRules(context.UserId);

            // A non-empty list sets the order: each entry adds the handlers for its ModelType, in
            // list order, and then shopping card, product group and customer handlers always come
            // last. For example, entries [PROMOTION_GIFT, PROMOTION_COMBO] give gift, combo,
            // shopping card, group, then customer handlers.
            if (sortRules.Count > 0)
            {
                List<DiscountHandler> list = new List<DiscountHandler>();

                foreach (PromotionSortRule ruleObj in sortRules)
                {
                    addBaseDiscountRules(context, list, ruleObj);
                }

                list.AddRange(getDiscountHandlers(context, DiscountModelType.SHOPPING_CARD));// 满减满折优惠	
                list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_GROUP));// 商品组合优惠
                list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_DISCOUNT));// 客户优惠

                return list;
            }

            // With no sort rules, the fixed default order is used, and sortRules is left as the
            // empty list returned by the provider.
            return getCurrentAdjustableDiscountRules(context);
        }

        private void addBaseDiscountRules(DiscountContext context, List<DiscountHandler> newList, PromotionSortRule rule)
        {
            // The pass-product filter applies here too, so an entry can contribute nothing.
            List<DiscountHandler> list = getDiscountHandlers(context, rule.ModelType);

            if (!list.Any())
            {
                return;
            }

            foreach (DiscountHandler handler in list)
            {
                // Only promotion handlers receive the sort rule; single-discount handlers are
                // added unchanged.
                if (handler is PromotionTypeDiscountHandler)
                {
                    PromotionTypeDiscountHandler typeHandler = handler as PromotionTypeDiscountHandler;

                    typeHandler.SortRule = rule;
                }

                newList.Add(handler);
            }
        }

        /// <summary>
        /// 获取当前系统支持所有返回的Handler
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private List<DiscountHandler> getCurrentAdjustableDiscountRules(DiscountContext context)
        {
            // Default order: the promotion types come first, then shopping card, product group,
            // and finally customer discount.
            List<DiscountHandler> list = new List<DiscountHandler>();

            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_COMBO));// 特价组合
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_GIFT));// 优惠送赠品	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE));// 第二件半价
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_PRODUCT_DISCOUNT));// 促销商品折扣
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_GRADIENT_DISCOUNT));// 促销商品满量折扣
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_PRODUCT_REDEMPTION));// 赠品换购
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_CASH_BACK));// 返现
            list.AddRange(getDiscountHandlers(context, DiscountModelType.SHOPPING_CARD));// 满减满折优惠	
            list.AddRange(getDiscountHandlers(context, DiscountModelType.PROMOTION_GROUP));// 商品组合优惠
            list.AddRange(getDiscountHandlers(context, DiscountModelType.CUSTOMER_DISCOUNT));// 客户优惠

            return list;
        }
    }
}
