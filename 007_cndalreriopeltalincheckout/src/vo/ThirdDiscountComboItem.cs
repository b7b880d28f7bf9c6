/*
 * A line item that groups product items under a combo group uid and a combo batch uid.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class ThirdDiscountComboItem : ThirdDiscountItem
    {
        /// <summary>
        /// 套餐关系
        /// </summary>
        public long promotionComboGroupUId { get; set; }

        /// <summary>
        /// 套餐关系
        /// </summary>
        public long promotionComboGroupBatchUid { get; set; }

        /// <summary>
        /// Sums the products' sellAmount without using this item's own quantity or sellPrice.
        /// Products of 10 and 6.5 give 16.5.
        /// </summary>
        public decimal totalSellAmount
        {
            get
            {
                decimal amount = 0;
                foreach (var product in this.products)
                {
                    amount += product.sellAmount;
                }
                return amount;
            }
        }

        public List<ThirdDiscountProductItem> products { get; set; } = new List<ThirdDiscountProductItem>();
    }
}
