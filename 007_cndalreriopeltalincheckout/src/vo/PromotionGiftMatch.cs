using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// 赠品活动匹配: the lines (and quantities) a gift promotion takes as required goods and as
    /// gifts over Quantity rounds, with the bind items of the chosen offer it used, and, for the
    /// gifts still to claim, the fixed gift products or the quantity to pick by its selection rule.
    /// </summary>
    public class PromotionGiftMatch : PromotionMatch
    {
        /// <summary>赠品类型: 1 固定商品 2 任选 3 按选择规则</summary>
        public const int GIFT_TYPE_NONE = 1;
        public const int GIFT_TYPE_OPTION = 2;
        public const int GIFT_TYPE_SELECTION = 3;

        /// <summary>选项: 0 固定赠品 1 按规则挑选 2 按数量挑选</summary>
        public const int OPTION_TYPE_FIXED = 0;
        public const int OPTION_TYPE_SELECTION = 1;
        public const int OPTION_TYPE_QUANTITY = 2;

        public PromotionGiftMatch(PromotionGift promotion, int quantity, ExpectedMatchingBindItem expectSelect)
        {
            Promotion = promotion;
            Quantity = quantity;
            if (expectSelect != null)
            {
                addExpectBindItem(expectSelect, quantity);
            }
        }

        public PromotionGift Promotion { get; private set; }

        public int Quantity { get; private set; }

        public int Type { get; set; } = GIFT_TYPE_NONE;

        public Dictionary<BasketItem, decimal> RequireDict { get; set; } = new Dictionary<BasketItem, decimal>();

        public Dictionary<BasketItem, decimal> GiftDict { get; set; } = new Dictionary<BasketItem, decimal>();

        public Dictionary<ExpectedMatchingBindItem, int> ExpectedItemDict { get; } = new Dictionary<ExpectedMatchingBindItem, int>();

        /// <summary>按固定商品: product uid → quantity still to give / required.</summary>
        public Dictionary<long, decimal> GiftWithFixed { get; } = new Dictionary<long, decimal>();

        public Dictionary<long, decimal> RequireWithFixed { get; } = new Dictionary<long, decimal>();

        /// <summary>按选择规则挑选的数量</summary>
        public decimal GiftQtyWithSelect { get; set; }

        public decimal RequireQtyWithSelect { get; set; }

        public void addQuantity(int quantity)
        {
            Quantity += quantity;
        }

        public void addGift(BasketItem basketItem, decimal quantity)
        {
            add(GiftDict, basketItem, quantity);
        }

        public void addRequire(BasketItem basketItem, decimal quantity)
        {
            add(RequireDict, basketItem, quantity);
        }

        public void addGiftWithFixed(long productUid, decimal quantity)
        {
            add(GiftWithFixed, productUid, quantity);
        }

        public void addRequireWithFixed(long productUid, decimal quantity)
        {
            add(RequireWithFixed, productUid, quantity);
        }

        public void addExpectBindItem(ExpectedMatchingBindItem bindItem, int count)
        {
            int existing;
            ExpectedItemDict.TryGetValue(bindItem, out existing);
            ExpectedItemDict[bindItem] = existing + count;
        }

        private static void add<K>(Dictionary<K, decimal> dict, K key, decimal quantity)
        {
            decimal existing;
            dict.TryGetValue(key, out existing);
            dict[key] = existing + quantity;
        }

        /// <summary>
        /// The quantity of the line this match has taken, as required goods and as gifts.
        /// </summary>
        public decimal getMatchQuantity(BasketItem basketItem)
        {
            decimal quantity = 0;
            decimal value;
            if (RequireDict.TryGetValue(basketItem, out value))
            {
                quantity += value;
            }
            if (GiftDict.TryGetValue(basketItem, out value))
            {
                quantity += value;
            }
            return quantity;
        }

        /// <summary>
        /// The quantity this match has taken of the lines the expected item names.
        /// </summary>
        public decimal getMatchQuantity(ExpectedMatchingBasketItem expectedItem)
        {
            decimal quantity = 0;
            foreach (BasketItem basketItem in RequireDict.Keys.Concat(GiftDict.Keys).Distinct())
            {
                if (expectedItem.isMatch(basketItem))
                {
                    quantity += getMatchQuantity(basketItem);
                }
            }
            return quantity;
        }

        public override string GetTitle()
        {
            return Promotion.PromotionRule.Name;
        }

        /// <summary>
        /// Shown while there are gifts to claim.
        /// </summary>
        public override bool IsDisplay()
        {
            return GiftWithFixed.Count > 0 || GiftQtyWithSelect > 0 || GiftDict.Count > 0;
        }

        public override int OptionType()
        {
            if (Type == GIFT_TYPE_SELECTION)
            {
                return OPTION_TYPE_SELECTION;
            }
            if (Type == GIFT_TYPE_OPTION)
            {
                return OPTION_TYPE_QUANTITY;
            }
            return OPTION_TYPE_FIXED;
        }

        public override PromotionProductSelectionRule GetSelectionRule()
        {
            return Promotion.GiftSelectionRule;
        }

        public override decimal? GetOptionQuantity()
        {
            if (Type == GIFT_TYPE_SELECTION)
            {
                return GiftQtyWithSelect;
            }
            if (Type == GIFT_TYPE_OPTION)
            {
                return Promotion.GiftItemsQuorumQuantity * Quantity;
            }
            return null;
        }
    }
}
