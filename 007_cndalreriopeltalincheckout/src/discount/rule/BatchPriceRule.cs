/*
 * Prices basket items from per-batch prices. calculate narrows the basket to items that may enjoy
 * the BATCH_PRICE_DISCOUNT model, then for each item with a batch number asks the data provider
 * for a batch price. Any item with a price gets a Price-type composite that takes the current
 * goods price down to that batch price. When HandlerContext.DoCal is false the run only checks: it
 * returns true at the first item that would qualify and records nothing. The group is added to the
 * result only when at least one item was handled in a calculating run.
 */
using System.Collections.Generic;

using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.domain;
namespace cn.dalrerio.peltalin.checkout.discount.rule
{
	public class BatchPriceRule : SingleDiscountRule, DiscountRule
	{

        public BatchPriceRule() : base() { }

        public void init()
        {
            // Registers this instance with the shared DiscountRegistrator singleton, so the rule
            // is only used after init has run.
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.BATCH_PRICE_DISCOUNT;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems) {
            // A fresh group is built here only to hand the filter the model to test against; it is
            // not the group used for results.
            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }

        /// <summary>
        /// Batch price discount
        /// </summary>
        /// <param name="context"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public virtual bool calculate(DiscountContext context, DiscountResult result)
        {
            var basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
            if (basketItems.Count == 0) {
                return false;
            }

            // Each calculate call uses its own group with a use count of 1.
            var dcg = initDiscountCompositeGroup(context);
            dcg.addUseCount(1);

            bool handled = false;
            foreach (var bi in basketItems)
            {
                if (tryHandleDiscount(context, result, dcg, bi))
                {
                    handled = true;
                    if (!result.HandlerContext.DoCal)
                    {
                        return true;
                    }
                }
            }
            if (handled && result.HandlerContext.DoCal) {
                result.addDiscountCompositeGroup(dcg);
            }
            return handled;
        }

        private bool tryHandleDiscount(DiscountContext context, DiscountResult result, DiscountCompositeGroup dcg, BasketItem bi)
        {
            // Items without a batch number are skipped, as are items that already carry this
            // model, so a repeated run does not stack a second batch discount.
            if (string.IsNullOrEmpty(bi.ProductBatchNo) || bi.hasDiscountModel(dcg.DiscountModel))
            {
                return false;
            }

            // The lookup is keyed by user, the date part of the discount date, product and batch
            // number.
            ProductBatchPrice productBatchPrice = DataProviderManager.DataProvider.getProductBatchPrice(context.UserId, context.DiscountDate.Date, bi.ProductUid, bi.ProductBatchNo);

            // A missing record or a null BatchPrice both leave the item untouched.
            if (productBatchPrice?.BatchPrice == null)
            {
                return false;
            }
            // In check mode, a price existing is enough; nothing is computed or recorded.
            if (!result.HandlerContext.DoCal)
            {
                return true;
            }

            var m = bi.getTotalMoney(dcg.DiscountModel, null, SubjectType.Goods);
            var p = bi.getTotalPrice(dcg.DiscountModel, null, SubjectType.Goods);

            // Worked numbers: batch price 8, quantity 3, current price p 10, current money m 30
            // give dm 24 (new total), dp 2 (per-unit reduction), discountMoney 6 and discountRate
            // 80.
            decimal dm = NumberUtil.getMoneyAfterRound(productBatchPrice.BatchPrice * bi.Quantity); // discount money;
            decimal dp = p - productBatchPrice.BatchPrice.Value; // discount price;

            decimal discountMoney = m - dm;
            // Discount is the batch price as a percentage of the current price, or 100 when the
            // current price is zero.
            decimal discountRate = p == 0m ? 100m : NumberUtil.getRateAfterRound(productBatchPrice.BatchPrice / p * 100);

            // Credential values keep the pre-discount price and money so the reduction can be
            // traced back to them.
            var dc = new DiscountComposite(dcg, bi);
            dc.DiscountType = DiscountType.BATCH_PRICE_DISCOUNT;
            dc.CalculateType = CalculateType.Price;
            dc.SubjectType = SubjectType.Goods;
            dc.Quantity = bi.Quantity;
            dc.Discount = discountRate;
            dc.DiscountPrice = dp;
            dc.DiscountMoney = discountMoney;

            dc.CredentialPrice = p;
            dc.CredentialMoney = m;
            bi.addDiscountComposite(dc);
            return true;
        }
	}
}
