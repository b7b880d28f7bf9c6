/*
 * Turns basket items that have manual gift switched on into free items. calculate narrows the
 * basket through RuleFilter to items that may enjoy the MANUAL_GIFT model, then walks them from
 * last to first. Each item whose isOpenManualGift is true gets a Money-type composite whose
 * discount equals its full price and money. In check mode (DoCal false) the first qualifying item
 * ends the run with true and nothing is recorded.
 */
using System.Collections.Generic;

using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;
namespace cn.dalrerio.peltalin.checkout.discount.rule
{
	public class ManualGiftRule : SingleDiscountRule, DiscountRule
	{
        public ManualGiftRule() : base() { }

        public void init()
        {
            // Adds this rule to the shared DiscountRegistrator, which is how the rule becomes
            // known for use.
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.MANUAL_GIFT;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
        {
            // This group exists only so the filter can test items against the MANUAL_GIFT model.
            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }

        public virtual bool calculate(DiscountContext context, DiscountResult result)
        {
            var basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
            if (basketItems.Count == 0)
            {
                return false;
            }

            // One group per calculate call, with a use count of 1, shared by every gifted item of
            // the run.
            var dcg = initDiscountCompositeGroup(context);
            dcg.addUseCount(1);

            bool b = false;
            for (int i = basketItems.Count - 1; i >= 0; i--)
            {
                var bi = basketItems[i];

                if (tryAddManualGift(result, bi, dcg))
                {
                    b = true;
                    if (!result.HandlerContext.DoCal)
                    {
                        return true;
                    }
                }
            }
            // The group is added only when an item became a gift.
            if (b)
            {
                result.addDiscountCompositeGroup(dcg);
            }

            return b;
        }

        private bool tryAddManualGift(DiscountResult result, BasketItem basketItem, DiscountCompositeGroup dcg)
        {
            // Items without manual gift switched on are skipped before the DoCal check, so check
            // mode only reports true for a real gift.
            if (!basketItem.isOpenManualGift())
            {
                return false;
            }
            if (!result.HandlerContext.DoCal)
            {
                return true;
            }

            addManualGift(result, basketItem, dcg);
            return true;
        }

        private void addManualGift(DiscountResult result, BasketItem basketItem, DiscountCompositeGroup dcg)
        {
            // Both totals are read under Enjoy_Promotion mode.
            var discountPrice = basketItem.getTotalPrice(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
            var discountMoney = basketItem.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);

            var dc = new DiscountComposite(dcg, basketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            dc.CalculateType = CalculateType.Money;
            dc.DiscountType = DiscountType.ITEM_MANUAL_GIFT;
            dc.Quantity = basketItem.Quantity;
            // Discount stays 0 and the discount amounts equal the credential amounts, so the
            // item's entire current amount is taken off.
            dc.Discount = 0;
            dc.DiscountMoney = discountMoney;
            dc.DiscountPrice = discountPrice;
            dc.CredentialMoney = discountMoney;
            dc.CredentialPrice = discountPrice;
            basketItem.addDiscountComposite(dc);
        }
	}
}
