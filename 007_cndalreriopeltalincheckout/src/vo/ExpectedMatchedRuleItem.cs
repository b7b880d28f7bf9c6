/*
 * Records, for one expected rule item and its expected count, how many of each bind item have been
 * matched to it. Repeated calls to addBindItem add up the counts per bind item.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class ExpectedMatchedRuleItem
    {
        public Dictionary<ExpectedMatchingBindItem, int> BindItemDict = new Dictionary<ExpectedMatchingBindItem, int>();

        private ExpectedMatchingRuleItem expectedRuleItem;
        private int expectedCount;

        public ExpectedMatchedRuleItem(ExpectedMatchingRuleItem expectedRuleItem, int expectedCount)
        {
            this.expectedRuleItem = expectedRuleItem;
            this.expectedCount = expectedCount;
        }
        
        /// <summary>
        /// Adds counts per key. A missing key starts from 0, because TryGetValue leaves count at 0.
        /// For example, {A:2} merged with {A:3, B:1} gives {A:5, B:1}.
        /// </summary>
        public void addBindItem(Dictionary<ExpectedMatchingBindItem, int> tgBindItems)
        {
            foreach (KeyValuePair<ExpectedMatchingBindItem, int> item in tgBindItems)
            {
                int count;
                BindItemDict.TryGetValue(item.Key, out count);
                BindItemDict[item.Key] = count + item.Value;
            }
        }

        /**
        * @return the expectedRuleItem
        */
        public ExpectedMatchingRuleItem ExpectedRuleItem
        {
            get { return expectedRuleItem; }
            set { expectedRuleItem = value; }
        }

        /**
        * @return the expectedCount
        */
        public virtual int ExpectedCount
        {
            get { return expectedCount; }
            set { expectedCount = value; }
        }

    }

}
