/*
 * Computes tax for basket items and, optionally, for the service fee. calculate groups taxable
 * objects by tax rate. Basket items with a nonzero TaxFeeRate are included, and so is a private
 * ServiceFeeItem wrapping result.ServiceFee when the serviceFeeLevyTax switch is on and the
 * context's rate is nonzero. Each rate group's tax is computed once on the group total with
 * BasketItemUtil.getTax and then split item by item, with a remainder rule that makes the shares
 * add up to the group tax. Every item's tax and the result's ServiceTaxFee are reset to zero
 * before grouping, so untaxed objects end with zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    public class TaxCalculator
    {
        private DiscountContext context;
        private DiscountResult result;
        /// <summary>
        /// Read once at construction and passed to every getTax call, for the group totals as well
        /// as the item shares.
        /// </summary>
        private bool isContainsTaxFee;
        /// <summary>
        /// Chooses the item base: original money when the switch is on, otherwise
        /// TotalBasketAmount.
        /// </summary>
        private bool taxByOriginal;

        public TaxCalculator(DiscountContext context, DiscountResult result)
        {
            this.context = context;
            this.result = result;
            isContainsTaxFee = context.IsContainsTaxFee;
            taxByOriginal = DiscountSwitch.openTaxByOriginal(context.UserId);
        }

        public void calculate()
        {
            // Keyed by decimal value, so rates such as 0.1 and 0.10 share one list.
            Dictionary<decimal, List<Object>> biMap = new Dictionary<decimal, List<object>>();
            addNeedCalBasketItems(biMap);
            addServiceFeeItem(biMap);
            // With nothing taxable the resets done while grouping are the only effect.
            if (!biMap.Any())
            {
                return;
            }
            foreach (KeyValuePair<decimal, List<object>> entry in biMap)
            {
                calByTaxRate(entry.Key, entry.Value);
            }

        }

        private void calByTaxRate(decimal taxRate, List<Object> bis)
        {
            decimal totalMoney = getTotalMoney(bis);
            decimal totalTax = BasketItemUtil.getTax(isContainsTaxFee, totalMoney, taxRate);
            decimal calMoney = totalMoney;
            decimal calTax = totalTax;
            // Walks the list backwards; the item whose money equals the remaining money takes the
            // remaining tax. Example: items 100 then 50. The walk starts at 50, which is not the
            // remaining 150, so it gets its own tax. The 100 then equals the remaining 100 and
            // takes total tax minus that share.
            for (int i = bis.Count - 1; i >= 0; i--)
            {
                Object bi = bis[i];
                decimal itemMoney = getItemMoney(bi);
                decimal itemTax;
                if (calMoney == itemMoney)
                {
                    itemTax = calTax;
                }
                else
                {
                    itemTax = BasketItemUtil.getTax(isContainsTaxFee, itemMoney, taxRate);
                }
                setItemTax(bi, itemTax);
                calMoney -= itemMoney;
                calTax -= itemTax;
            }
        }

        /// <summary>
        /// Basket items store their share themselves; the service fee's share goes to
        /// result.ServiceTaxFee, and objects of any other type are ignored.
        /// </summary>
        private void setItemTax(Object bi, decimal itemTax)
        {
            if (bi is BasketItem)
            {
                BasketItem entry = (BasketItem)bi;
                entry.setTax(itemTax);
            }
            else if (bi is ServiceFeeItem)
            {
                result.ServiceTaxFee = itemTax;
            }

        }

        /// <summary>
        /// Objects of unknown type count as zero money.
        /// </summary>
        private decimal getItemMoney(Object bi)
        {
            if (bi is BasketItem)
            {
                BasketItem entry = (BasketItem)bi;
                if (taxByOriginal)
                {
                    return entry.getTotalOriginalMoney(null, null, null);
                }
                else
                {
                    return entry.TotalBasketAmount;
                }
            }
            else if (bi is ServiceFeeItem)
            {
                ServiceFeeItem serviceFeeItem = (ServiceFeeItem)bi;
                return serviceFeeItem.ServiceFee;
            }
            return 0;
        }

        private decimal getTotalMoney(List<object> bis)
        {
            decimal totalMoney = 0;
            foreach (Object bi in bis)
            {
                decimal itemMoney = getItemMoney(bi);
                totalMoney += itemMoney;
            }
            return totalMoney;
        }

        private void addNeedCalBasketItems(Dictionary<decimal, List<Object>> biMap)
        {
            foreach (BasketItem bi in result.DiscountBasketItems)
            {
                // Reset before the rate check, so items with a zero or missing rate still end with
                // zero tax.
                bi.setTax(0);
                decimal taxRate = bi.TaxFeeRate.GetValueOrDefault();
                if (taxRate == 0)
                {
                    continue;
                }
                List<object> list;
                if (!biMap.TryGetValue(taxRate, out list))
                {
                    list = new List<object>();
                    biMap[taxRate] = list;
                }
                list.Add(bi);
            }
        }

        private void addServiceFeeItem(Dictionary<decimal, List<Object>> biMap)
        {
            // Reset first, so a switch that is off or a zero rate leaves the service tax at 0
            // instead of a stale value.
            result.ServiceTaxFee = 0;
            if (!DiscountSwitch.serviceFeeLevyTax(context.UserId))
            {
                return;
            }
            decimal taxRate = context.TaxFeeRate.GetValueOrDefault();
            if (taxRate == 0)
            {
                return;
            }
            List<object> list;
            if (!biMap.TryGetValue(taxRate, out list))
            {
                list = new List<object>();
                biMap[taxRate] = list;
            }
            // The fee joins the list of items with the same rate and is added last, so the
            // backward walk visits it first. It gets its own computed tax unless its fee equals
            // the whole group total.
            list.Add(new ServiceFeeItem(result.ServiceFee));
        }

        /// <summary>
        /// Wrapper that lets the service fee sit in the same object list as basket items.
        /// </summary>
        private class ServiceFeeItem
        {
            public decimal ServiceFee { get; set; }
            public ServiceFeeItem(decimal serviceFee)
            {
                ServiceFee = serviceFee;
            }
        }
    }
}
