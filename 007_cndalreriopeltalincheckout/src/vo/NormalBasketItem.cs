using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /**
     * 普通购物篮商品: the product at its sell price plus its additional price items (attribute
     * packages). Each part keeps its discounted price and money; every discount detail added to the
     * line is shared over the parts it covers (its discount mode and subject), in the order added.
     */
    [Serializable]
    public class NormalBasketItem : BasketItem
    {
        /**
         * 商品售价
         */
        public decimal SellPrice { get; set; }

        /**
         * 附加价格项(加料、口味包等)
         */
        public List<AdditionalPriceItem> AdditionalPriceItems { get; set; } = new List<AdditionalPriceItem>();

        /**
         * 税额
         */
        public decimal Tax { get; protected set; }

        /**
         * 商品部分折后单价、折后金额
         */
        protected decimal goodsDiscountedPrice;
        protected decimal goodsDiscountedMoney;

        public NormalBasketItem() { }

        public NormalBasketItem(long productUid, string name, decimal sellPrice, decimal quantity)
        {
            ProductUid = productUid;
            Name = name;
            SellPrice = sellPrice;
            Quantity = quantity;
            UsableQuantity = quantity;
            initDiscounted();
        }

        /**
         * 按数量重算附加项数量
         */
        public override void resetQuantity(decimal quantity)
        {
            base.resetQuantity(quantity);
            foreach (AdditionalPriceItem item in AdditionalPriceItems)
            {
                item.BasketQuantity = quantity;
                item.Quantity = NumberUtil.getQtyAfterRound(item.BasketUnitQty * quantity);
            }
        }

        public override BasketItem Clone()
        {
            NormalBasketItem item = (NormalBasketItem)base.Clone();
            item.AdditionalPriceItems = AdditionalPriceItems.Select(i => (AdditionalPriceItem)i.Clone()).ToList();
            return item;
        }

        /**
         * 原始单价与金额(商品部分)
         */
        protected virtual decimal getGoodsOriginalPrice()
        {
            return SellPrice;
        }

        protected virtual decimal getGoodsOriginalMoney()
        {
            return NumberUtil.getMoneyAfterRound(getGoodsOriginalPrice() * Quantity);
        }

        public override void initDiscounted()
        {
            goodsDiscountedPrice = getGoodsOriginalPrice();
            goodsDiscountedMoney = getGoodsOriginalMoney();
            foreach (AdditionalPriceItem item in AdditionalPriceItems)
            {
                if (item.BasketUnitQty == 0 && Quantity != 0)
                {
                    item.BasketUnitQty = item.Quantity / Quantity;
                }
                item.initDiscounted();
            }
            // The details already on the line are shared again over the reset amounts.
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                shareDiscount(discountComposite.DiscountCompositeGroup.DiscountModel, discountComposite.DiscountMode, discountComposite.SubjectType, discountComposite.DiscountMoney, discountComposite.DiscountPrice);
            }
        }

        public override void addDiscountComposite(DiscountComposite discountComposite)
        {
            discountComposite.BasketItem = this;
            if (DiscountComposites.Contains(discountComposite))
            {
                return;
            }
            discountComposite.bind();
            shareDiscount(discountComposite.DiscountCompositeGroup.DiscountModel, discountComposite.DiscountMode, discountComposite.SubjectType, discountComposite.DiscountMoney, discountComposite.DiscountPrice);
        }

        /**
         * 分摊优惠: the money and unit price taken off are shared over the parts that the mode and
         * subject cover, in proportion to what each still holds; the last part takes the remainder.
         */
        public override void shareDiscount(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, decimal discountMoney, decimal discountPrice)
        {
            List<Part> parts = getParts(discountMode, subjectType);
            if (parts.Count == 0)
            {
                return;
            }
            decimal totalMoney = parts.Sum(p => p.Money);
            decimal totalPrice = parts.Sum(p => p.Price);
            decimal restMoney = discountMoney;
            decimal restPrice = discountPrice;
            for (int i = 0; i < parts.Count; i++)
            {
                Part part = parts[i];
                decimal money, price;
                if (i == parts.Count - 1)
                {
                    money = restMoney;
                    price = restPrice;
                }
                else
                {
                    money = totalMoney == 0 ? 0 : NumberUtil.getMoneyAfterRound(discountMoney * part.Money / totalMoney);
                    price = totalPrice == 0 ? 0 : NumberUtil.getPriceAfterRound(discountPrice * part.Price / totalPrice);
                }
                part.Apply(money, price);
                restMoney -= money;
                restPrice -= price;
            }
        }

        public override bool isOpenCustomerPrice()
        {
            return CustomerPrice != null;
        }

        public override bool isOpenCustomerDiscount()
        {
            return CustomerDiscount != null && CustomerDiscount != 100;
        }

        public override bool isOpenManualPrice()
        {
            return ManualPrice != null;
        }

        public override bool isOpenManualDiscount()
        {
            return ManualDiscount != null;
        }

        public override bool isOpenManualAmount()
        {
            return ManualAmount != null;
        }

        public override bool isOpenManualGift()
        {
            return ManualGift == true;
        }

        public override void setTax(decimal tax)
        {
            Tax = tax;
        }

        public override decimal getTotalMoneyWithoutPaid(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            decimal money = getTotalMoney(model, discount, subject);
            if (PaidState == 0 || PaidAmount == 0)
            {
                return money;
            }
            decimal lineMoney = getTotalMoney(model, null, null);
            // The paid amount is taken from the parts in proportion to their money.
            decimal paid = lineMoney == 0 ? 0 : NumberUtil.getMoneyAfterRound(PaidAmount * money / lineMoney);
            return money - paid;
        }

        public override decimal getTotalMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            return getParts(discount, subject).Sum(p => p.Money);
        }

        public override decimal getTotalPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            return getParts(discount, subject).Sum(p => p.Price);
        }

        public override decimal getTotalOriginalMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            return getParts(discount, subject).Sum(p => p.OriginalMoney);
        }

        public override decimal getTotalOriginalPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            return getParts(discount, subject).Sum(p => p.OriginalPrice);
        }

        public override decimal getTotalTaxMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            if (Tax == 0)
            {
                return 0;
            }
            if (discount == null && subject == null)
            {
                return Tax;
            }
            decimal lineMoney = getTotalMoney(model, null, null);
            return lineMoney == 0 ? 0 : NumberUtil.getMoneyAfterRound(Tax * getTotalMoney(model, discount, subject) / lineMoney);
        }

        public override decimal getTotalTaxPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null)
        {
            return Quantity == 0 ? 0 : NumberUtil.getPriceAfterRound(getTotalTaxMoney(model, discount, subject) / Quantity);
        }

        public override decimal getTotalOriginalUsableMoney(DiscountModel discountModel, DiscountMode? discountMode = null, SubjectType? subjectType = null)
        {
            return usable(getTotalOriginalMoney(discountModel, discountMode, subjectType));
        }

        public override decimal getTotalUsableMoney(DiscountModel discountModel, DiscountMode? discountMode = null, SubjectType? subjectType = null)
        {
            return usable(getTotalMoney(discountModel, discountMode, subjectType));
        }

        private decimal usable(decimal money)
        {
            if (UsableQuantity == Quantity)
            {
                return money;
            }
            return Quantity == 0 ? 0 : NumberUtil.getMoneyAfterRound(money * UsableQuantity / Quantity);
        }

        /**
         * 商品匹配标识: lines of one product, batch, price and add-ons merge.
         */
        public override string getMatchKey()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(BaseMatchKey).Append(";");
            sb.Append(ProductUid).Append(";");
            sb.Append(BatchUid).Append(";");
            sb.Append(SellPrice).Append(";");
            sb.Append(IsGift).Append(";");
            sb.Append(IsPoint).Append(";");
            sb.Append(ManualPrice).Append(";").Append(ManualDiscount).Append(";").Append(ManualAmount).Append(";").Append(ManualGift).Append(";");
            foreach (AdditionalPriceItem item in AdditionalPriceItems)
            {
                sb.Append(item.getMatchKey());
            }
            return sb.ToString();
        }

        /**
         * 组成部分: the goods part, and one part for each additional price item.
         */
        protected class Part
        {
            public SubjectType Subject;
            public bool Enjoy;
            public Func<decimal> GetMoney;
            public Func<decimal> GetPrice;
            public decimal OriginalMoney;
            public decimal OriginalPrice;
            public Action<decimal, decimal> Apply;
            public decimal Money { get { return GetMoney(); } }
            public decimal Price { get { return GetPrice(); } }
        }

        protected virtual IEnumerable<Part> getAllParts()
        {
            yield return new Part
            {
                Subject = SubjectType.Goods,
                Enjoy = true,
                GetMoney = () => goodsDiscountedMoney,
                GetPrice = () => goodsDiscountedPrice,
                OriginalMoney = getGoodsOriginalMoney(),
                OriginalPrice = getGoodsOriginalPrice(),
                Apply = (money, price) => { goodsDiscountedMoney -= money; goodsDiscountedPrice -= price; }
            };
            foreach (AdditionalPriceItem item in AdditionalPriceItems)
            {
                AdditionalPriceItem ap = item;
                yield return new Part
                {
                    Subject = SubjectType.Additional,
                    Enjoy = ap.EnjoyDiscount,
                    GetMoney = () => ap.DiscountedMoney,
                    GetPrice = () => ap.DiscountedPrice,
                    OriginalMoney = NumberUtil.getMoneyAfterRound(ap.Price * ap.Quantity),
                    OriginalPrice = NumberUtil.getPriceAfterRound(ap.Price * ap.BasketUnitQty),
                    Apply = (money, price) => { ap.DiscountedMoney -= money; ap.DiscountedPrice -= price; }
                };
            }
        }

        /**
         * Goods and Sell name the product itself; Others and Additional its additional items; no
         * subject the whole line. The timing subjects name the parts of a timed line.
         */
        protected virtual bool matchSubject(SubjectType partSubject, SubjectType? subject)
        {
            if (subject == null)
            {
                return true;
            }
            switch (subject.Value)
            {
                case SubjectType.Goods:
                case SubjectType.Sell:
                    return partSubject == SubjectType.Goods || partSubject == SubjectType.TimingInit || partSubject == SubjectType.TimingOver;
                case SubjectType.Others:
                case SubjectType.Additional:
                    return partSubject == SubjectType.Additional;
                default:
                    return partSubject == subject.Value;
            }
        }

        protected List<Part> getParts(DiscountMode? discountMode, SubjectType? subjectType)
        {
            List<Part> parts = new List<Part>();
            foreach (Part part in getAllParts())
            {
                if (discountMode == DiscountMode.Enjoy_Promotion && !part.Enjoy)
                {
                    continue;
                }
                if (discountMode == DiscountMode.No_Enjoy_Promotion && part.Enjoy)
                {
                    continue;
                }
                if (!matchSubject(part.Subject, subjectType))
                {
                    continue;
                }
                parts.Add(part);
            }
            return parts;
        }
    }
}
