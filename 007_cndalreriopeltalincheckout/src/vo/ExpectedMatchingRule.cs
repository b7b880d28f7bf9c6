/*
 * Keeps the list of candidate discount rule items for one checkout, each identified by the pair of
 * discount type and rule uid. Callers add items through the addIfNotMatch overloads, find them by
 * linear scan, and read filtered views from them: selected items by type, selected items that hold
 * basket lines, and unselected items. getRemainCount subtracts counts already consumed, looked up
 * by item reference, from an item's MatchCount. openRequiredRuleItems and closeRequiredRuleItems
 * swap the list out and back, so they must be called in that order. ExpectedMatchingRuleItem
 * carries each rule's flags, counts and bound basket items, and it merges bind items by match key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class ExpectedMatchingRule
    {
        public List<ExpectedMatchingRuleItem> ExpectedRuleItems { get; set; } = new List<ExpectedMatchingRuleItem>();
        /// <summary>
        /// Hides the backing field in the debugger, so only TotalAmount is shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal totalAmount = default;
        public decimal TotalAmount
        {
            get =>  totalAmount;
            set => totalAmount = value;
        }

        public ExpectedMatchingRuleItem OperateExpectedRuleItem { get; set; }
        public bool Operated { get; set; } = false;

        /// <summary>
        /// Stores the full list while openRequiredRuleItems has it swapped out; it starts empty, so
        /// calling closeRequiredRuleItems first leaves ExpectedRuleItems empty.
        /// </summary>
        private List<ExpectedMatchingRuleItem> OrgExpectedRuleItems = new List<ExpectedMatchingRuleItem>();

        /// <summary>
        /// Builds a detached item; it is not added to ExpectedRuleItems, so the caller still has to
        /// pass it to addIfNotMatch.
        /// </summary>
        public virtual ExpectedMatchingRuleItem initRuleItem ( DiscountModelType discountType, long ruleUid ,int? matchCount)
        {
            var expectedRuleItem =  new ExpectedMatchingRuleItem();
            expectedRuleItem.DiscountType = discountType;
            expectedRuleItem.RuleUid = ruleUid;
            expectedRuleItem.MatchCount = matchCount;
            return expectedRuleItem;
        }

        /// <summary>
        /// Finds an item by type and uid, or appends a new one with only those two set, so each
        /// pair appears at most once when added through here.
        /// </summary>
        public virtual ExpectedMatchingRuleItem addIfNotMatch(DiscountModelType discountType, long ruleUid)
        {
            var expectedRuleItem = matchRuleItem(discountType, ruleUid);
            if ( expectedRuleItem == null )
            {
                expectedRuleItem = new ExpectedMatchingRuleItem();
                expectedRuleItem.DiscountType = discountType;
                expectedRuleItem.RuleUid = ruleUid;
                ExpectedRuleItems.Add(expectedRuleItem);
            }
            return expectedRuleItem;
        }
         /// <summary>
         /// If the pair already exists, the argument is dropped and the existing item is returned,
         /// so callers must use the return value and not their own instance.
         /// </summary>
         public virtual ExpectedMatchingRuleItem addIfNotMatch(ExpectedMatchingRuleItem expectedRuleItem)
        {
            var matchedExpectRuleItem = matchRuleItem(expectedRuleItem.DiscountType, expectedRuleItem.RuleUid );
            if ( matchedExpectRuleItem == null )
            {
                this.ExpectedRuleItems.Add(expectedRuleItem);
                return expectedRuleItem;
            }
            else {
                return matchedExpectRuleItem;
            }
        }
        public bool hasRuleItem(DiscountModelType modelType, long ruleUid)
        {
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (ruleItem.DiscountType == modelType && ruleItem.RuleUid == ruleUid)
                {
                    return true;
                }
            }
            return false;
        }

        public ExpectedMatchingRuleItem matchRuleItem(DiscountModelType modelType, long ruleUid)
        {
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (ruleItem.DiscountType == modelType && ruleItem.RuleUid == ruleUid)
                {
                    return ruleItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Casting to object forces a reference comparison, so it matches only the very same item
        /// instance and never an equal-looking copy such as a Clone result.
        /// </summary>
        ExpectedMatchedRuleItem matchExcludeRuleItem(ExpectedMatchingRuleItem expectedRuleItem, List<ExpectedMatchedRuleItem> excludeRuleItems)
        {
            if (excludeRuleItems == null || !(excludeRuleItems.Count > 0))
            {
                return null;
            }
            foreach (var rule in excludeRuleItems)
            {
                if ((object)rule.ExpectedRuleItem == (object)expectedRuleItem)
                {
                    return rule;
                }
            }
            return null;
        }
        /// <summary>
        /// With no consumed entry, MatchCount is returned as is, null included. Otherwise it is
        /// MatchCount minus ExpectedCount: 3 minus 1 gives 2, a null MatchCount gives 0, and the
        /// result is negative when more was consumed than allowed.
        /// </summary>
        public int? getRemainCount(ExpectedMatchingRuleItem expectedRuleItem, List<ExpectedMatchedRuleItem> excludeRuleItems)
        {
            var excludeRule = this.matchExcludeRuleItem(expectedRuleItem, excludeRuleItems);
            if (excludeRule == null)
            {
                return expectedRuleItem.MatchCount;
            }
            var limitCount = expectedRuleItem.MatchCount;
            var excludeCount = excludeRule.ExpectedCount;
            return limitCount.HasValue ? limitCount - excludeCount : 0;
        }

        /// <summary>
        /// Keyed by RuleUid; if two selected items of the same type share a uid, the later one in
        /// the list overwrites the earlier.
        /// </summary>
        public virtual Dictionary<long, ExpectedMatchingRuleItem> getEnableRuleItemDict(DiscountModelType modelType)
        {
            var itemDict = new Dictionary<long, ExpectedMatchingRuleItem>();
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (!ruleItem.Selected)
                {
                    continue;
                }
                if (!(ruleItem.DiscountType == modelType))
                {
                    continue;
                }
                itemDict[ruleItem.RuleUid] = ruleItem;
            }
            return itemDict;
        }

        /// <summary>
        /// Returns null both when no item matches and when the matching item is deselected, so
        /// callers cannot tell those two cases apart.
        /// </summary>
        public virtual ExpectedMatchingRuleItem getEnableRuleItem(DiscountModelType modelType, long ruleUid)
        {
            var ruleItem = this.matchRuleItem(modelType, ruleUid);
            if (ruleItem == null || !(ruleItem.Selected))
            {
                return null;
            }
            return ruleItem;
        }

        /// <summary>
        /// Keeps only selected items that hold at least one bind item or assigned basket item; this
        /// relies on AssignItem being non-null, which the item's initializer provides.
        /// </summary>
        public List<ExpectedMatchingRuleItem> getSelectedBasket()
        {
            var basketRuleItems = new List<ExpectedMatchingRuleItem>();
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (!(ruleItem.Selected))
                {
                    continue;
                }
                if (!(ruleItem.BindItems.Count > 0 || ( ruleItem.AssignItem.BasketItems.Count > 0 ) ))
                {
                    continue;
                }
                basketRuleItems.Add(ruleItem);
            }
            return basketRuleItems;
        }

        /// <summary>
        /// Deselected items count as excludes, the complement of the selected views above.
        /// </summary>
        public List<ExpectedMatchingRuleItem> getExcludes()
        {
            var excludeRuleItems = new List<ExpectedMatchingRuleItem>();
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (!(ruleItem.Selected))
                {
                    excludeRuleItems.Add(ruleItem);
                }
            }
            return excludeRuleItems;
        }

        /// <summary>
        /// Walks backwards so that removing an element does not shift the unvisited ones; every
        /// item with this uid is removed, whatever its discount type.
        /// </summary>
        public virtual void removeExpectMatch(long ruleUid)
        {
            for (int idx = this.ExpectedRuleItems.Count - 1 ; idx >= 0 ; idx-- )
            {
                var ruleItem = this.ExpectedRuleItems[idx] ;
                if (ruleItem.RuleUid == ruleUid)
                {
                    this.ExpectedRuleItems.Remove(ruleItem);
                }
            }
        }

        /// <summary>
        /// Returns a copy of each cleared item's bind items, keyed by the item itself, so a caller
        /// can restore or compare them after the clear.
        /// </summary>
        public virtual Dictionary<ExpectedMatchingRuleItem, List<ExpectedMatchingBindItem>>   clearExpectBindItem(DiscountModelType discountType)
        {
            var bindItemDict = new Dictionary<ExpectedMatchingRuleItem, List<ExpectedMatchingBindItem>>();
            for (int idx = this.ExpectedRuleItems.Count - 1 ; idx >= 0 ; idx--)
            {
                var ruleItem = ExpectedRuleItems[idx];
                if (ruleItem.DiscountType == discountType)
                {
                    bindItemDict[ruleItem] = new List<ExpectedMatchingBindItem>( ruleItem.BindItems );
                    ruleItem.BindItems.Clear();
                }
            }
            return bindItemDict;
        }

        /// <summary>
        /// Narrows the list to items that have sub, bind or basket items, keeping the same item
        /// objects, so edits to them persist after the close. Calling it twice in a row replaces
        /// the saved full list with the narrowed one.
        /// </summary>
        public void openRequiredRuleItems()
        {
            var subItems = new List<ExpectedMatchingRuleItem>();
            foreach (var ruleItem in this.ExpectedRuleItems)
            {
                if (ruleItem.SubItems.Any() || ruleItem.BindItems.Any() || ruleItem.AssignItem.BasketItems.Any())
                {
                    subItems.Add(ruleItem);
                }
            }
            this.OrgExpectedRuleItems = this.ExpectedRuleItems;
            this.ExpectedRuleItems = subItems;
        }
        /// <summary>
        /// Restores the saved list; items added to ExpectedRuleItems while it was narrowed are
        /// lost.
        /// </summary>
        public void closeRequiredRuleItems()
        {
            this.ExpectedRuleItems = this.OrgExpectedRuleItems;
        }
    }

    [Serializable]
    public class ExpectedMatchingRuleItem : ICloneable
    {
        public DiscountModelType DiscountType { get; set; }
        public string RuleName { get; set; }
        public long RuleUid { get; set; }

        /// <summary>
        /// The list, bag and assign item initializers keep these members non-null for new items.
        /// </summary>
        public PropertyBag PropertyBag { get; set; } = new PropertyBag();
        public int? MatchCount { get; set; }

        public List<ExpectedMatchingRuleItem> SubItems { get; set; } = new List<ExpectedMatchingRuleItem>();
        public List<ExpectedMatchingBindItem> BindItems { get; set; } = new List<ExpectedMatchingBindItem>();
        public ExpectedMatchingAssignItem AssignItem { get; set; } = new ExpectedMatchingAssignItem();

        /// <summary>
        /// Every flag starts true, so a new item is selected, shown, in effect and operable until a
        /// caller clears it.
        /// </summary>
        public bool Selected { get; set; } = true;
        public bool Display { get; set; } = true;
        public bool Effect { get; set; } = true;
        public bool Operable { get; set; } = true;

        /// <summary>
        /// A public field, not a property, that starts at zero.
        /// </summary>
        public decimal DiscountMoney = default;

        /// <summary>
        /// Compares getMatchKey results with ==, so the result depends on how that key type defines
        /// equality.
        /// </summary>
        public ExpectedMatchingBindItem matchBindItem(ExpectedMatchingBindItem tgBindItem)
        {
            foreach (var bindItem in this.BindItems)
            {
                if ( bindItem.getMatchKey() == tgBindItem.getMatchKey())
                {
                    return bindItem;
                }
            }
            return null;
        }

        public ExpectedMatchingBindItem addBindItemIfNotMatch(ExpectedMatchingBindItem tgBindItem)
        {
            var macthedBindItem = this.matchBindItem(tgBindItem);
            if ( macthedBindItem == null)
            {
                this.BindItems.Add(tgBindItem);
                return tgBindItem;
            }
            else
            {
                return macthedBindItem;
            }
        }
        /// <summary>
        /// Unlike addBindItemIfNotMatch, a match here is not returned unchanged: the incoming
        /// MatchCount is added to it, so 2 plus 3 leaves the existing item at 5, and the argument
        /// is dropped.
        /// </summary>
        public void addBindItem(ExpectedMatchingBindItem tgBindItem)
        {
            var macthedBindItem = this.matchBindItem(tgBindItem);
            if ( macthedBindItem == null)
            {
                this.BindItems.Add(tgBindItem);
            }
            else
            {
                macthedBindItem.MatchCount += tgBindItem.MatchCount;
            }
        }

        /// <summary>
        /// The clone is shallow, so it shares SubItems, BindItems, AssignItem and PropertyBag with
        /// the original, and changes through either one show in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
