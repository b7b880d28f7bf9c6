/*
 * Holds one priced line used for price adjustment: unit price, quantity, basket-unit quantities,
 * and prices and money after discount allocation, with and without tax. initDiscounted sets the
 * starting values that discount allocation later adjusts. The per-unit getters divide those values
 * back by BasketUnitQty. getMatchKey builds a cached text key from five fields so that equal items
 * can be recognised.
 */
using System;
using System.Linq;
using System.Text;
using cn.dalrerio.peltalin.checkout.service;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.model;

/**
* 改价项基类
*/
namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class AdditionalPriceItem : ICloneable
    {
        /**
         * 商品单价
         */
        public decimal Price { get; set; }

        /**
         * 商品数量
         */
        public decimal Quantity { get; set; }

        /**
         * 商品金额
         */
        public decimal Money { get; set; }

        /**
         * 是否参与折扣
         */
        public bool EnjoyDiscount { get; set; }

        /**
         * 商品属性标识Key
         */
        public String Key { get; set; }

        /**
         * 组合包uid
         */
        public long PackageUid { get; set; }

        /**
         * 固定价格标识
         */
        public bool FixedPrice { get; set; }

        /**
         * 购物篮基本单位指定数量
         */
        public decimal BasketUnitQty { get; set; }

        /**
         * 购物篮中商品实际数量（基本单位）
         */
        public decimal BasketQuantity { get; set; }

        /**
         * 购物篮商品单价（基本单位）
         */
        public decimal BasketPrice { get; set; }

        /**
         * 分摊后价格
         */
        public decimal DiscountedPrice { get; set; }

        /**
         * 分摊后金额
         */
        public decimal DiscountedMoney { get; set; }

        /**
         * 分摊后含税单价
         */
        public decimal DiscountedTaxPrice { get; set; }

        /**
         * 分摊后含税金额
         */
        public decimal DiscountedTaxMoney { get; set; }

        /**
         * 一键组合条件
         */
        public ProductAttrPackPartRule PartRule { get; set; }

        /// <summary>
        /// Cache for getMatchKey. It is filled on the first call and never cleared, so later
        /// changes to Key, Price, EnjoyDiscount, PackageUid or BasketUnitQty do not change the key
        /// that is returned.
        /// </summary>
        private String matchKey = null;
        
        public AdditionalPriceItem() { }

        public PropertyBag PropertyBag { get; set; } = new PropertyBag();

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares PropertyBag and PartRule with this item and
        /// also carries over an already built matchKey.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /**
         * 矫正优惠金额前改价值
         */
        public virtual void initDiscounted()
        {
            // Resets values before discounts are allocated. Money is rounded Price times Quantity,
            // and DiscountedMoney starts equal to it. DiscountedPrice is the price of one basket
            // unit, e.g. Price 2.5 with BasketUnitQty 4 gives 10 before rounding.
            Money = NumberUtil.getMoneyAfterRound(Price * Quantity);
            DiscountedPrice = NumberUtil.getPriceAfterRound(Price * BasketUnitQty);
            DiscountedMoney = Money;
        }

        /**
         * 单个商品优惠金额之和
         * 
         * @return
         */
        public decimal getOneDiscountedPrice()
        {
            // Turns the per-basket-unit value back into a single-item price, e.g. DiscountedPrice
            // 10 over BasketUnitQty 4 gives 2.5. Decimal division throws DivideByZeroException
            // when BasketUnitQty is 0.
            return NumberUtil.getPriceAfterRound(DiscountedPrice / BasketUnitQty);
        }
        /**
         * 单个商品优惠税额之和
         * 
         * @return
         */
        public decimal getOneDiscountedTaxPrice()
        {
            return NumberUtil.getPriceAfterRound(DiscountedTaxPrice / BasketUnitQty);
        }

        /**
         * 获取商品匹配标识
         */
        public String getMatchKey()
        {
            if (matchKey == null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Key).Append(";");
                sb.Append(Price).Append(";");
                sb.Append(EnjoyDiscount).Append(";");
                sb.Append(PackageUid).Append(";");
                // Strips trailing zeros so that equal quantities written with different scale give
                // the same key, e.g. 2.500 becomes 2.5 and 3.00 becomes 3. Text without a dot is
                // left as it is.
                String basketUnitQty = BasketUnitQty.ToString();
                if (basketUnitQty.Contains("."))
                {
                    basketUnitQty = basketUnitQty.TrimEnd('0').TrimEnd('.');
                }
                sb.Append(basketUnitQty).Append(";");
                matchKey = sb.ToString();
            }
            return matchKey;
        }
    }
}
