/*
 * Describes one discount with its amounts, labels and line items. The sell total is recomputed
 * from the items on every read, and a lookup reports whether any combo item belongs to a given
 * combo group.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class ThirdDiscount
    {
        private decimal _discountAmount = 0;
        private decimal _incomeAmount = 0;

        public decimal discountAmount
        {
            get => _discountAmount;
            set => _discountAmount = value;
        }

        public decimal incomeAmount
        {
            get => _incomeAmount;
            set => _incomeAmount = value;
        }

        public List<ThirdDiscountItem> items { get; set; } = new List<ThirdDiscountItem>();

        public string discountType { get; set; }

        public string discountCode { get; set; }

        public string discountGroupName { get; set; }

        public string discountName { get; set; }

        public int discountTimes { get; set; }

        public long discountRuleUid { get; set; }
        public long promotionRuleUserId { get; set; }

        public decimal totalSellAmount
        {
            get
            {
                // Sums sellAmount over the items; an empty list gives 0.
                decimal amount = 0;
                foreach (var item in this.items)
                {
                    amount += item.sellAmount;
                }
                return amount;
            }
        }
        public bool hasComboGroupUid(long comboGroupUid)
        {
            // Only ThirdDiscountComboItem entries are checked, and the first match returns true.
            // No items, or no match, returns false.
            foreach (var item in this.items)
            {
                if (item is ThirdDiscountComboItem)
                {
                    ThirdDiscountComboItem comboItem = item as ThirdDiscountComboItem;
                    if(comboItem.promotionComboGroupUId == comboGroupUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
