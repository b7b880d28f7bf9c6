/*
 * Applies a customer's pass products as a goods discount on basket lines. calculate fetches the
 * customer's passes, caps their remaining times by usage limits, drops excluded or unrequested
 * ones, and sorts the rest so passes named in ExpectedCustomerPassProducts come first, in that
 * order. Passes bound to a promotion rule are skipped. Each other pass goes through
 * addPassProductDiscount, which filters and trims the basket lines, works out how many uses each
 * line takes, and prices those uses with getPassMoney as a share of the pass price. A
 * productUseTimes dictionary, created fresh for each pass, carries the use counts from one line to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;
using PeltaLin;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    public class CustomerPassProductDiscountRule : SingleDiscountRule
    {
        public CustomerPassProductDiscountRule()
        {

        }

        public void init()
        {
            // Hands this instance to the singleton DiscountRegistrator.
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.CUSTOMER_PASS_PRODUCT_DISCOUNT;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }
        /// <summary>
        /// Copies the pass's promotion rule uid (0 when null) and its customer pass uid into the
        /// new model, so the group records which pass produced its discounts.
        /// </summary>
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PassProduct passProduct)
        {
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context);
            dcg.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid = passProduct.PromotionRuleUid.GetValueOrDefault();
            dcg.DiscountModel.PromotionRuleConfiguration.CustomerPassProduct.Uid = passProduct.CustomerPassProductUid;
            return dcg;
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
        {
            // The group is built from an empty PassProduct, so only the model type and default
            // uids reach RuleFilter; the filter result does not depend on which pass is being
            // applied.
            var dcg = initDiscountCompositeGroup(context, new PassProduct());
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems,dcg);
        }


        public bool calculate(DiscountContext context, DiscountResult result)
        {
            if (!context.ApplyPassProduct)
            {
                return false;
            }
            var lstPassProduct = getAvailablePassProducts(context);
            var flag = false;
            foreach (var passProduct in lstPassProduct)
            {
                // A null PromotionRuleUid counts as 0, so such passes are processed here.
                if (passProduct.PromotionRuleUid.GetValueOrDefault() > 0)
                {
                    continue;//有促销约束的情况下走另外的逻辑
                }
                if (addPassProductDiscount(context, result, passProduct))
                {
                    flag = true;
                    // With DoCal false the caller only needs to know whether any pass applies, so
                    // the first success ends the loop; otherwise every remaining pass is tried in
                    // sorted order.
                    if (!result.HandlerContext.DoCal)
                    {
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Orders passes by their position in ExpectedCustomerPassProducts, places unlisted passes
        /// after all listed ones, and keeps the incoming order among equal weights. Example:
        /// expected uids [7, 3]; passes 3, 9, 7, 5 get weights 1, 2, 0, 2 and sort to 7, 3, 9, 5.
        /// </summary>
        private class PassProductComparator : System.Collections.Generic.IComparer<PassProduct>
        {
            private DiscountContext context;
            /// <summary>
            /// Holds each pass's index in the list before sorting; Compare uses it to break ties,
            /// since List.Sort by itself is not stable.
            /// </summary>
            private System.Collections.Generic.Dictionary<PassProduct, int> passProductDict;
            private System.Collections.Generic.List<long> expectedCustomerPassProductUids;
            public PassProductComparator(DiscountContext context, IList<PassProduct> finalPassProducts)
            {
                this.context = context;
                this.passProductDict = new Dictionary<PassProduct, int>(finalPassProducts.Count);
                for (int i = 0; i < finalPassProducts.Count; i++)
                {
                    this.passProductDict[finalPassProducts[i]] = i;
                }
                this.expectedCustomerPassProductUids = context.ExpectedCustomerPassProducts.Select(i => i.CustomerPassProductUid).ToList();
            }
            public virtual int Compare(PassProduct l, PassProduct r)
            {
                int leftWeight = getWeight(l);
                int rightWeight = getWeight(r);
                int compareRes = leftWeight - rightWeight;
                if (compareRes == 0)
                {
                    compareRes = this.passProductDict[l] - this.passProductDict[r];
                }
                return compareRes;
            }

            private int getWeight(PassProduct passProduct)
            {
                var customerPassProductUid = passProduct.CustomerPassProductUid;
                if (this.expectedCustomerPassProductUids.Contains(customerPassProductUid))
                {
                    // If a uid appears twice in the expected list, IndexOf returns its first
                    // position.
                    return this.expectedCustomerPassProductUids.IndexOf(customerPassProductUid);
                }
                else
                {
                    var extraWeight = this.expectedCustomerPassProductUids.Count;
                    return extraWeight;
                }
            }
        }

        /// <summary>
        /// 获取期望次卡商品数量字典
        /// </summary>
        /// <param name="context"></param>
        /// <param name="selectBasketItem"></param>
        /// <returns></returns>
        private decimal getSelectBasketItemQuantity(SelectBasketItem selectBasketItem, Dictionary<long, decimal> expectedQuantityDict)
        {
            // Consumes the expected quantity for this line's product from expectedQuantityDict and
            // returns how much of the line may be used. An empty dict means no expectation, so the
            // full UseQuantity comes back. A product missing from a non-empty dict gets 0, which
            // drops the line. Example: expected 3 for product A and two lines of A with 2 each:
            // the first line processed gets 2, leaving 1; the next gets 1, leaving 0; any further
            // line gets 0.
            var quantity = selectBasketItem.UseQuantity;
            if (expectedQuantityDict.Count == 0)
            {
                return quantity;
            }
            var expectedQuantity = decimal.Zero;
            if (!expectedQuantityDict.TryGetValue(selectBasketItem.BasketItem.ProductUid, out expectedQuantity))
            {
                return decimal.Zero;
            }
            if (expectedQuantity < quantity)
            {
                quantity = expectedQuantity;
                expectedQuantityDict[selectBasketItem.BasketItem.ProductUid] = decimal.Zero;
            }
            else
            {
                expectedQuantityDict[selectBasketItem.BasketItem.ProductUid] = expectedQuantity - quantity;
            }
            return quantity;
        }

        /// <summary>
        /// 获取次卡期望的商品数量分布
        /// </summary>
        /// <param name="context"></param>
        /// <param name="expectedCustomerPassProduct"></param>
        /// <returns></returns>
        private Dictionary<long, decimal> getExpectedBasketItemQuantity(ExpectedCustomerPassProduct expectedCustomerPassProduct)
        {
            // With no expected entry for this pass, an empty dictionary is returned, and
            // getSelectBasketItemQuantity treats that as no limit.
            if (expectedCustomerPassProduct == null)
            {
                return new Dictionary<long, decimal>();
            }
            return BasketItemUtil.groupQuantityByProductUid(expectedCustomerPassProduct.BasketItems);
        }

        /// <summary>
        /// 获取可用次卡商品
        /// </summary>
        /// <param name="context"></param>
        /// <param name="selectBasketItem"></param>
        /// <returns></returns>
        private IList<SelectBasketItem> getSelectBasketItems(DiscountContext context, IList<BasketItem> basketItems, ExpectedCustomerPassProduct expectedCustomerPassProduct)
        {
            IList<SelectBasketItem> selectBasketItems = new List<SelectBasketItem>();
            foreach (var item in basketItems)
            {
                // Each line starts at its UsableQuantity before the expected quantities trim it.
                SelectBasketItem selectBasketItem = new SelectBasketItem(item, item.UsableQuantity);
                selectBasketItems.Add(selectBasketItem);
            }
            var expectedQuantityDict = getExpectedBasketItemQuantity(expectedCustomerPassProduct);
            // Walks backwards so that RemoveAt does not shift lines still to be visited; as a
            // result, later basket lines claim the expected quantities first.
            for (var i = selectBasketItems.Count - 1; i >= 0; i--)
            {
                var selectBasketItem = selectBasketItems[i];
                var quantity = getSelectBasketItemQuantity(selectBasketItem, expectedQuantityDict);
                if (quantity == decimal.Zero)
                {
                    selectBasketItems.RemoveAt(i);
                    continue;
                }
                selectBasketItem.UseQuantity = quantity;
            }
            return selectBasketItems;
        }

        private ExpectedCustomerPassProduct getExpectedCustomerPassProduct(DiscountContext context, PassProduct passProduct)
        {
            // Returns the first expected entry with the same customer pass uid, or null when the
            // caller did not name this pass.
            foreach (var expectedCustomerPassProduct in context.ExpectedCustomerPassProducts)
            {
                if (expectedCustomerPassProduct.CustomerPassProductUid == passProduct.CustomerPassProductUid)
                {
                    return expectedCustomerPassProduct;
                }
            }
            return null;
        }

        private bool addPassProductDiscount(DiscountContext context, DiscountResult result, PassProduct passProduct)
        {
            //初始化优惠组合
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context,passProduct);
            //过滤供当前优惠规则满足的商品
            List<BasketItem> availableList = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);

            //促销约束
            availableList = ExpectedMatchingBasketFilter.filter(new BasketFilterContext(context, result, availableList, this, dcg.DiscountModel.PromotionRuleConfiguration, null));
            // After the rule filter and ExpectedMatchingBasketFilter, an empty list means this
            // pass covers nothing, so nothing is added to result.
            if (availableList.Count <= 0)
            {
                return false;
            }
            var expectedCustomerPassProduct = getExpectedCustomerPassProduct(context, passProduct);
            IList<SelectBasketItem> selectBasketItems = getSelectBasketItems(context, availableList, expectedCustomerPassProduct);
            // Holds the uses booked so far for this pass, keyed by product uid. getCurrentTimes
            // and getPassMoney read it to subtract earlier uses, and it is updated at the end of
            // each line.
            IDictionary<long, int> productUseTimes = new Dictionary<long, int>();
            bool flag = false;
            foreach (var selectBasketItem in selectBasketItems)
            {
                if (!isMatchProduct(selectBasketItem, passProduct))
                {
                    continue;
                }
                //当前的购物车商品，符合可以匹配的次卡情况，继续走处理逻辑
                int currentTimes = getCurrentTimes(selectBasketItem, passProduct, productUseTimes);
                if (currentTimes <= 0)
                {
                    continue;
                }
                flag = true;
                // With DoCal false the first usable line is enough; returning here happens before
                // dcg is counted or added to result.
                if (!result.HandlerContext.DoCal)
                {
                    return true;
                }
                dcg.addUseCount(currentTimes);
                bool calculateCutQuantity = false;
                // Asks BasketItemUtil for a line of currentTimes units to price; the discount
                // composite is attached to that returned line, not to the original.
                BasketItem biToCal = BasketItemUtil.splitBasketItem(result, selectBasketItem.BasketItem, currentTimes, calculateCutQuantity);
                //根据优惠的价钱情况进行计算，该计算只有一条组合优惠
                var dc = new DiscountComposite(dcg, biToCal);
                dc.DiscountMode = DiscountMode.Enjoy_Promotion;
                dc.SubjectType = SubjectType.Goods;
                dc.DiscountType = DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT;
                dc.Quantity = biToCal.Quantity;
                var totalOriginalPrice = biToCal.getTotalOriginalPrice
                    (dcg.DiscountModel, null , SubjectType.Goods);//先算出折扣的总额，后面需要进行折扣分摊其他优惠的金额
                var passMoney = getPassMoney(context, currentTimes, passProduct, biToCal, productUseTimes);
                // Gives the price per use. Example: passMoney 66.66 over 2 uses gives 33.33.
                var passPrice = NumberUtil.getPriceAfterRound(passMoney / currentTimes);
                if (totalOriginalPrice > 0)
                {
                    dc.CalculateType = CalculateType.Money;
                    // Gives the rate as the per-use pass price over the original total, times 100.
                    // Example: passPrice 30 against 120 gives 25.
                    decimal calRate = NumberUtil.getRateAfterRound((passPrice / totalOriginalPrice) * 100);
                    var priceTotal = biToCal.getTotalPrice
                        (dcg.DiscountModel, null, SubjectType.Goods);//原单价总计
                    var moneyTotal = biToCal.getTotalMoney
                        (dcg.DiscountModel, null, SubjectType.Goods);//原金额总计

                    dc.Discount = calRate;
                    // DiscountPrice subtracts the per-use price from the unit-price total, while
                    // DiscountMoney subtracts the whole pass charge from the money total, so
                    // moneyTotal minus DiscountMoney equals passMoney.
                    dc.DiscountPrice = priceTotal - passPrice;
                    dc.DiscountMoney = moneyTotal - passMoney;
                    dc.CredentialPrice = priceTotal;
                    dc.CredentialMoney = moneyTotal;
                    biToCal.addDiscountComposite(dc);
                }
                else
                {
                    //如果规则折后价为0的情况下，就说明该规则已经经过了更高优先规则卡降价到了一个最佳的状况
                    //在此基础上用优惠券获得更多优惠也是合理的----平台过程会根据优先级排序之后自动计算的
                    dc.CalculateType = CalculateType.Money;
                    var priceTotal = biToCal.getTotalPrice
                        (dcg.DiscountModel, null, SubjectType.Goods);//原单价总计
                    var moneyTotal = biToCal.getTotalMoney
                        (dcg.DiscountModel, null, SubjectType.Goods);//原金额总计

                    // Division by a zero original total is not possible here, so a fixed rate of
                    // 100 is used; the price and money differences are computed the same way as
                    // above.
                    dc.Discount = 100;//新增一个100%再平掉
                    dc.DiscountPrice = priceTotal - passPrice;
                    dc.DiscountMoney = moneyTotal - passMoney;
                    dc.CredentialPrice = priceTotal;
                    dc.CredentialMoney = moneyTotal;
                    biToCal.addDiscountComposite(dc);
                }
                int productTimes = 0;
                if (!productUseTimes.TryGetValue(selectBasketItem.BasketItem.ProductUid, out productTimes))
                {
                    productTimes = 0;
                }
                // Adds this line's uses to its product's running count, so later lines of the same
                // product see fewer remaining times.
                productUseTimes[selectBasketItem.BasketItem.ProductUid] = productTimes + currentTimes;
            }
            // The group is added once per pass, after all lines, carrying the use counts summed by
            // addUseCount.
            result.addDiscountCompositeGroup(dcg);
            return flag;
        }

        /// <summary>
        /// 获取当前次卡可以用的次数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="passProduct"></param>
        /// <param name="availableList"></param>
        /// <param name="productUseTimes"></param>
        /// <returns></returns>
        private int getCurrentTimes(SelectBasketItem selectBasketItem, PassProduct passProduct, IDictionary<long, int> productUseTimes)
        {
            // Starts from the pass's AvailableTimes minus every use already booked in this call
            // across all products, then caps by the line's quantity truncated to whole uses (2.5
            // becomes 2).
            var currentTimes = passProduct.AvailableTimes;
            foreach (var usedTimes in productUseTimes.Values)
            {
                currentTimes -= usedTimes;
            }
            currentTimes = Math.Min(currentTimes, (int)selectBasketItem.UseQuantity);

            // If an item of the pass with remaining times has this product, the cap also includes
            // that item's remaining times less its booked uses. Example: pass at 5 times, 2 uses
            // booked on product A, a line of product B with quantity 4, item B at 2 times: 5-2=3,
            // min(3,4)=3, min(3,2)=2.
            foreach (var ppi in passProduct.Items)
            {
                if (ppi.AvailableTimes <= 0)
                {
                    continue;
                }
                if (selectBasketItem.BasketItem.ProductUid == ppi.ProductUid)
                {
                    int usedTimes = 0;
                    if (!productUseTimes.TryGetValue(selectBasketItem.BasketItem.ProductUid, out usedTimes))
                    {
                        usedTimes = 0;
                    }
                    currentTimes = Math.Min(currentTimes, ppi.AvailableTimes - usedTimes);
                    break;
                }
            }

            // The result can be zero or negative, which addPassProductDiscount treats as no use.
            return currentTimes;
        }

        /// <summary>
        /// 次卡是否可以匹配到指定的商品
        /// </summary>
        /// <param name="passProduct"></param>
        /// <param name="bi"></param>
        /// <returns></returns>
        private bool isMatchProduct(SelectBasketItem selectBasketItem, PassProduct passProduct)
        {
            // A line matches when an item with remaining times has its product. Items with no
            // times left are ignored, but the pass's own ProductUid check below can still accept
            // the line.
            foreach (var ppi in passProduct.Items)
            {
                if (ppi.AvailableTimes <= 0)
                {
                    continue;
                }
                if (selectBasketItem.BasketItem.ProductUid == ppi.ProductUid)
                {
                    return true;
                }
            }
            if (selectBasketItem.BasketItem.ProductUid == passProduct.ProductUid)
            {
                return true;
            }
            return false;
        }

        private PassProductItem getMatchPassProductItem(PassProduct passProduct, BasketItem bi)
        {
            // Uses the same item test as isMatchProduct; a null result sends getPassMoney down the
            // whole-pass pricing branch.
            foreach (var ppi in passProduct.Items)
            {
                if (ppi.AvailableTimes <= 0)
                {
                    continue;
                }
                if (bi.ProductUid == ppi.ProductUid)
                {
                    return ppi;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取当前次卡使用中，当前商品应当支出的金额
        /// 设计方案为：
        /// (1)已使用次数为0。
        /// 此时，应当计算次卡使用的次数。
        /// 小计金额部分：计算时，前 总次数-1 次扣除的部分，实际金额直接使用 【 次卡每次支付的金额 X 次数 】 计算，
        /// 而最后一次使用次卡的时候，应当直接计算总价-已经扣除的金额即可。
        /// (2)已使用次数大于0.
        /// 此时分为非最后一次使用次卡的情况和最后一次使用次卡的情况。
        /// a.当前次卡使用次数尚未到总次数的时候，对每次的金额进行四舍五入计算得到对应的费用数额即可
        /// b.当前次卡使用次数恰好是总次数的时候，计算应当支付的费用 = 次卡使用应付的金额 - 次卡除了当前商品外已经使用的金额总计
        /// ！！！注意：如果没有开启一品多价的选项，则一品多价将自动计算成一品一价的情况
        /// </summary>
        /// <param name="currentTimes">前次卡可使用次数</param>
        /// <param name="passProduct">次卡信息</param>
        /// <param name="bi">商品信息</param>
        /// <param name="productUseTimes">已使用次数信息</param>
        /// <returns></returns>
        private decimal getPassMoney(DiscountContext context, int currentTimes, PassProduct passProduct, BasketItem bi, IDictionary<long, int> productUseTimes)
        {
            // The base amount is ActualPrice when set, otherwise Price.
            decimal? productPrice = passProduct.ActualPrice??passProduct.Price;//次卡折后价格基数
            var ppi = getMatchPassProductItem(passProduct, bi);

            decimal payMoney;
            if (ppi != null)//使用项目商品
            {
                // Item prices weighted by their times give a total that is used to split
                // productPrice between items in proportion to each ProductPrice.
                var ppiProductPriceTotalSum = passProduct.Items.Sum(i => i.ProductPrice * i.Times);
                var ppiTimesSum = passProduct.Items.Sum(i => i.Times);
                if (ppiTimesSum == 0)
                {
                    // Setting int.MaxValue avoids dividing by zero when the items carry no times;
                    // the equal share then becomes near zero.
                    ppiTimesSum = int.MaxValue;//不能出现计算异常
                }
                // This is zero when currentTimes plus the uses already booked in this call equal
                // TotalAvailableTimes, meaning this line takes the pass's last remaining uses.
                var usedTimesSum = passProduct.TotalAvailableTimes - currentTimes - productUseTimes.Values.Sum();
                if (usedTimesSum == 0)
                {
                    //最后一次承担次卡金额差异
                    decimal eachItemPassTotalSum = 0;
                    // Sums what every other use of the pass costs at the rounded per-use share,
                    // counting the current item at Times minus currentTimes, and charges the rest
                    // of productPrice to these final uses. Example with two-decimal rounding:
                    // price 100, one item priced 10 with Times 3, final currentTimes 1: share
                    // 100*10/30=33.33, other uses 2*33.33=66.66, payMoney 33.34.
                    foreach (var item in passProduct.Items)
                    {
                        decimal eachPpiPassPrice = 0;
                        if (ppiProductPriceTotalSum == decimal.Zero)
                        {
                            eachPpiPassPrice = NumberUtil.getMoneyAfterRound(productPrice / ppiTimesSum);
                        }
                        else
                        {
                            eachPpiPassPrice = NumberUtil.getMoneyAfterRound(productPrice * item.ProductPrice / ppiProductPriceTotalSum);
                        }
                        int eachPpiTimes = Object.ReferenceEquals(ppi, item) ? item.Times - currentTimes : item.Times;
                        eachItemPassTotalSum += NumberUtil.getMoneyAfterRound(eachPpiPassPrice * eachPpiTimes);
                    }
                    payMoney = (productPrice - eachItemPassTotalSum).GetValueOrDefault();
                }
                else if (ppiProductPriceTotalSum == decimal.Zero)
                {
                    // All item prices are zero, so productPrice is split equally across all item
                    // times.
                    decimal ppiEachPassPrice = NumberUtil.getMoneyAfterRound(productPrice / ppiTimesSum);
                    payMoney = NumberUtil.getMoneyAfterRound(ppiEachPassPrice * currentTimes);
                }
                else
                {
                    // Each use of the matched item costs its price share, rounded before it is
                    // multiplied by currentTimes.
                    decimal ppiEachPassPrice = NumberUtil.getMoneyAfterRound(productPrice * ppi.ProductPrice / ppiProductPriceTotalSum);
                    payMoney = NumberUtil.getMoneyAfterRound(ppiEachPassPrice * currentTimes);
                }
            }
            else
            {
                //不使用项目商品
                int totalTimes = passProduct.getTimes(context);
                // No item matched, so the line is the pass's own product, and the per-use price is
                // productPrice divided by getTimes.
                decimal eachPassProductPrice = NumberUtil.getMoneyAfterRound(productPrice / totalTimes);
                int passTimesLeft = passProduct.TotalAvailableTimes - currentTimes;

                // The final uses take productPrice minus the rounded cost of the other totalTimes
                // - currentTimes uses. Example: price 100, 3 times, last 1 use: 33.33 each, so 100
                // - 66.66 = 33.34.
                if (passTimesLeft == 0)
                {
                    //最后一次使用次卡的情况
                    decimal spareTimesPayMoney = NumberUtil.getMoneyAfterRound(eachPassProductPrice * (totalTimes - currentTimes));
                    payMoney = (productPrice - spareTimesPayMoney).GetValueOrDefault();
                }
                else
                {
                    //不是最后一次使用次卡的情况
                    payMoney = NumberUtil.getMoneyAfterRound(eachPassProductPrice * currentTimes);
                }
            }
            return payMoney;
        }

        public virtual IList<PassProduct> getAvailablePassProducts(DiscountContext context)
        {
            List<PassProduct> finalPassProducts = new List<PassProduct>();

            // An empty basket or a customer uid of 0 yields an empty list without calling the data
            // provider.
            if (context.Basket.BasketItems.Count == 0||context.Customer.Uid == 0)
            {
                return finalPassProducts;
            }


            IList<PassProduct> passProducts = DataProviderManager.DataProvider.getPassProducts(context.Customer.Uid, context.UserId);
            // Caps the times on the fetched objects themselves, before any filtering.
            validatePassProductsAvailableTimes(passProducts, context.Customer.CustomerPassProductUsages);
            finalPassProducts.AddRange(passProducts);
            
            if (context.ExcludeCustomerPassProductUids.Count > 0)
            {
                for (var i = finalPassProducts.Count - 1; i >= 0; i--)
                {
                    if (context.ExcludeCustomerPassProductUids.Contains(finalPassProducts[i].CustomerPassProductUid))
                    {
                        finalPassProducts.RemoveAt(i);
                    }
                }
            }

            // When automatic matching is off, only the passes the caller named in
            // ExpectedCustomerPassProducts remain.
            if (!context.PassProductShallAutoMatch)
            {
                List<long> customerPassProductUids = context.ExpectedCustomerPassProducts.Select(i => i.CustomerPassProductUid).ToList();
                for (var i = finalPassProducts.Count - 1; i >= 0; i--)
                {
                    if (!customerPassProductUids.Contains(finalPassProducts[i].CustomerPassProductUid))
                    {
                        finalPassProducts.RemoveAt(i);
                    }
                }
            }
            //此处用一种优先级较为高的方式进行优先级筛选
            finalPassProducts.Sort(new PassProductComparator(context, finalPassProducts));


            // The returned list is in comparator order, and calculate tries the passes in that
            // order.
            return finalPassProducts;
        }

        private void validatePassProductsAvailableTimes(IList<PassProduct> lstPassProduct, IEnumerable<CustomerPassProductUsage> customerPassProductUsages)
        {
            // Null usages leave the passes as fetched.
            if (customerPassProductUsages == null)
            {
                return;
            }
            foreach (var customerPassProductUsage in customerPassProductUsages)
            {
                foreach (var passProduct in lstPassProduct)
                {
                    if (passProduct.CustomerPassProductUid == customerPassProductUsage.customerPassproductUid)
                    {
                        // A canUse of 0 blocks the pass entirely; otherwise the remaining times
                        // are capped by the limit minus the uses since the counting start.
                        // Example: AvailableTimes 10, limit 8, used 5 gives 3. Uses beyond the
                        // limit give a negative value, which getCurrentTimes passes on and
                        // addPassProductDiscount skips.
                        if (customerPassProductUsage.canUse == 0)
                        {
                            passProduct.AvailableTimes = 0;
                        }
                        else
                        {
                            passProduct.AvailableTimes = Math.Min(passProduct.AvailableTimes, customerPassProductUsage.usageLimitTimes - customerPassProductUsage.useTimesFromCountStartTime);
                        }
                    }
                }
            }
        }
    }
}
