using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销商品选择规则(原始): the rule row and its item rows as stored.
    /// </summary>
    [Serializable]
    public class PromotionProductSelectRule
    {
        public virtual long Uid { get; set; }
        public virtual int? IsIncludeAll { get; set; }
        public virtual List<PromotionProductSelectionRuleItem> Items { get; set; } = new List<PromotionProductSelectionRuleItem>();

        public virtual Dictionary<int, List<long>> IncludeTagGroup
        {
            get { return tagGroup(1); }
        }

        public virtual Dictionary<int, List<long>> ExceptTagGroup
        {
            get { return tagGroup(2); }
        }

        private Dictionary<int, List<long>> tagGroup(int includeType)
        {
            Dictionary<int, List<long>> groups = new Dictionary<int, List<long>>();
            foreach (PromotionProductSelectionRuleItem item in Items)
            {
                if (item.EntityType != "productTag" || item.Group == null || (item.IncludeType == 1) != (includeType == 1))
                {
                    continue;
                }
                List<long> uids;
                if (!groups.TryGetValue(item.Group.Value, out uids))
                {
                    uids = new List<long>();
                    groups[item.Group.Value] = uids;
                }
                uids.Add(item.EntityKey);
            }
            return groups;
        }
    }
}
