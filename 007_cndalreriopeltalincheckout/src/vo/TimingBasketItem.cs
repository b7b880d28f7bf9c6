using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /**
     * 计时购物篮商品: a timed service billed as an initial period at InitPrice and the time past it
     * at OvertimePrice per unit. Quantity is the whole time in units; the first InitNum units are
     * the initial period.
     */
    [Serializable]
    public class TimingBasketItem : NormalBasketItem
    {
        /**
         * 起步价(起步时段总价)
         */
        public decimal InitPrice { get; set; }

        /**
         * 超时单价
         */
        public decimal OvertimePrice { get; set; }

        /**
         * 起步时长(单位数)
         */
        public decimal InitNum { get; set; }

        protected decimal initDiscountedPrice;
        protected decimal initDiscountedMoney;
        protected decimal overDiscountedPrice;
        protected decimal overDiscountedMoney;

        public decimal getInitNum()
        {
            return Math.Min(InitNum, Quantity);
        }

        public decimal getOvertimeNum()
        {
            return Math.Max(Quantity - InitNum, 0);
        }

        private decimal initOriginalMoney()
        {
            return getInitNum() == 0 ? 0 : NumberUtil.getMoneyAfterRound(InitPrice);
        }

        private decimal overOriginalMoney()
        {
            return NumberUtil.getMoneyAfterRound(OvertimePrice * getOvertimeNum());
        }

        private decimal initOriginalPrice()
        {
            return getInitNum() == 0 || Quantity == 0 ? 0 : NumberUtil.getPriceAfterRound(InitPrice / Quantity);
        }

        private decimal overOriginalPrice()
        {
            return Quantity == 0 ? 0 : NumberUtil.getPriceAfterRound(overOriginalMoney() / Quantity);
        }

        protected override decimal getGoodsOriginalPrice()
        {
            return initOriginalPrice() + overOriginalPrice();
        }

        protected override decimal getGoodsOriginalMoney()
        {
            return initOriginalMoney() + overOriginalMoney();
        }

        public override void initDiscounted()
        {
            initDiscountedPrice = initOriginalPrice();
            initDiscountedMoney = initOriginalMoney();
            overDiscountedPrice = overOriginalPrice();
            overDiscountedMoney = overOriginalMoney();
            base.initDiscounted();
        }

        protected override IEnumerable<Part> getAllParts()
        {
            yield return new Part
            {
                Subject = SubjectType.TimingInit,
                Enjoy = true,
                GetMoney = () => initDiscountedMoney,
                GetPrice = () => initDiscountedPrice,
                OriginalMoney = initOriginalMoney(),
                OriginalPrice = initOriginalPrice(),
                Apply = (money, price) => { initDiscountedMoney -= money; initDiscountedPrice -= price; }
            };
            yield return new Part
            {
                Subject = SubjectType.TimingOver,
                Enjoy = true,
                GetMoney = () => overDiscountedMoney,
                GetPrice = () => overDiscountedPrice,
                OriginalMoney = overOriginalMoney(),
                OriginalPrice = overOriginalPrice(),
                Apply = (money, price) => { overDiscountedMoney -= money; overDiscountedPrice -= price; }
            };
            foreach (Part part in base.getAllParts())
            {
                if (part.Subject != SubjectType.Goods)
                {
                    yield return part;
                }
            }
        }
    }
}
