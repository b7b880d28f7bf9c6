/*
 * Gathers the point settings of one rule: whether and how points are rewarded, whether and how
 * points can be exchanged for amounts or products, limits on a single exchange, date limits and
 * qualifying payment methods. Almost every member stores a value unchanged; the one computed
 * member, noBarcodeProductCanGaintPoint, turns the int BarcodeProductPoint into a bool.
 * Non-nullable int fields read 0 until set, while nullable fields read null, so a caller can tell
 * an unset value from zero.
 */
using cn.dalrerio.peltalin.checkout.util;
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerPointRule
    {

        /// <summary>
        /// EnablePointReward, EnablePointExchange, DiscountNoPoint and BarcodeProductPoint are
        /// plain ints, not bools. Any int is stored as given, so readers decide which values count.
        /// </summary>
        private int enablePointReward;
        private int pointRewardType;
        private decimal? amountExchangePoint;
        private int enablePointExchange;
        private int pointExchangeType;
        private decimal? pointExchangeAmount;
        private decimal? pointExchangeOneProduct;
        private long uid;
        /// <summary>
        /// PointRewardRequiredAmount, AmountExchangePoint and the other nullable decimals must be
        /// checked with HasValue first, since reading Value on an unset one throws
        /// InvalidOperationException.
        /// </summary>
        private decimal? pointRewardRequiredAmount;
        private int barcodeProductPoint;
        private decimal? amountToExchange;
        private int discountNoPoint;
        /// <summary>
        /// ShortfallExchangeable, VipPriceNotPoint, EnableLimitDate and the other int? fields have
        /// no range check, and null and 0 are different values to any caller comparing them.
        /// </summary>
        private int? shortfallExchangeable;
        private int? amountExchangeMode;
        private decimal? maxPercentage;
        private int? vipPriceNotPoint;
        private int? calculateRule;
        private decimal? maxExchangePointOnce;
        private int? enableLimitDate;
        private int? limitDateType;
        /// <summary>
        /// LimitDate is kept as a raw string; nothing in this class parses it or checks it against
        /// LimitDateType.
        /// </summary>
        private string limitDate;
        /// <summary>
        /// LessDiscountNotPoint and PaymethodType are auto-properties without backing fields and
        /// read 0 until set.
        /// </summary>
        public decimal LessDiscountNotPoint { get; set; }

        public int PaymethodType { get; set; }

        public virtual int EnablePointReward
        {
            set
            {
                this.enablePointReward = value;
            }
            get
            {
                return this.enablePointReward;
            }
        }


        public virtual int PointRewardType
        {
            set
            {
                this.pointRewardType = value;
            }
            get
            {
                return this.pointRewardType;
            }
        }


        public virtual decimal? AmountExchangePoint
        {
            set
            {
                this.amountExchangePoint = value;
            }
            get
            {
                return this.amountExchangePoint;
            }
        }



        public virtual int? ShortfallExchangeable
        {
            set
            {
                this.shortfallExchangeable = value;
            }
            get
            {
                return this.shortfallExchangeable;
            }
        }

        public virtual int DiscountNoPoint
        {
            set
            {
                this.discountNoPoint = value;
            }
            get
            {
                return this.discountNoPoint;
            }
        }


        public virtual int EnablePointExchange
        {
            set
            {
                this.enablePointExchange = value;
            }
            get
            {
                return this.enablePointExchange;
            }
        }


        public virtual int PointExchangeType
        {
            set
            {
                this.pointExchangeType = value;
            }
            get
            {
                return this.pointExchangeType;
            }
        }


        /// <summary>
        /// PointExchangeAmount, AmountToExchange and PointExchangeOneProduct share names with
        /// properties of CustomerPointExchangeAmount and CustomerPointExchangeProduct. Here they
        /// are nullable, and no member links the classes.
        /// </summary>
        public virtual decimal? PointExchangeAmount
        {
            set
            {
                this.pointExchangeAmount = value;
            }
            get
            {
                return this.pointExchangeAmount;
            }
        }


        public virtual decimal? PointExchangeOneProduct
        {
            set
            {
                this.pointExchangeOneProduct = value;
            }
            get
            {
                return this.pointExchangeOneProduct;
            }
        }


        public virtual long Uid
        {
            set
            {
                this.uid = value;
            }
            get
            {
                return this.uid;
            }
        }


        public virtual decimal? PointRewardRequiredAmount
        {
            set
            {
                this.pointRewardRequiredAmount = value;
            }
            get
            {
                return this.pointRewardRequiredAmount;
            }
        }


        public virtual int BarcodeProductPoint
        {
            set
            {
                this.barcodeProductPoint = value;
            }
            get
            {
                return this.barcodeProductPoint;
            }
        }


        public virtual decimal? AmountToExchange
        {
            set
            {
                this.amountToExchange = value;
            }
            get
            {
                return this.amountToExchange;
            }
        }


        /// <summary>
        /// AmountExchangeMode and MaxPercentage have the same nullable types as on
        /// CustomerPointExchangeAmount, so values can be copied between the two without conversion.
        /// </summary>
        public virtual int? AmountExchangeMode
        {
            set
            {
                this.amountExchangeMode = value;
            }
            get
            {
                return this.amountExchangeMode;
            }
        }


        public virtual decimal? MaxPercentage
        {
            set
            {
                this.maxPercentage = value;
            }
            get
            {
                return this.maxPercentage;
            }
        }


        public virtual int? VipPriceNotPoint
        {
            set
            {
                this.vipPriceNotPoint = value;
            }
            get
            {
                return this.vipPriceNotPoint;
            }
        }


        public virtual int? CalculateRule
        {
            set
            {
                this.calculateRule = value;
            }
            get
            {
                return this.calculateRule;
            }
        }

        /**
        * 获取允许兑换的会员余额支付方式
        */
        public List<int> Paymethods { get; set; } = new List<int>();



        /// <summary>
        /// MaxExchangePointOnce is nullable, so null differs from a cap of 0. The Paymethods list
        /// above starts empty, but its setter accepts null, so readers that enumerate it cannot
        /// assume a list is present.
        /// </summary>
        public virtual decimal? MaxExchangePointOnce
        {
            set
            {
                this.maxExchangePointOnce = value;
            }
            get
            {
                return this.maxExchangePointOnce;
            }
        }


        public virtual int? EnableLimitDate
        {
            set
            {
                this.enableLimitDate = value;
            }
            get
            {
                return this.enableLimitDate;
            }
        }


        public virtual int? LimitDateType
        {
            set
            {
                this.limitDateType = value;
            }
            get
            {
                return this.limitDateType;
            }
        }


        public virtual string LimitDate
        {
            set
            {
                this.limitDate = value;
            }
            get
            {
                return this.limitDate;
            }
        }

        /// <summary>
        /// Compares BarcodeProductPoint with 1 through NumberUtil.Equals and returns that result.
        /// It reads only that field and changes nothing.
        /// </summary>
        public virtual bool noBarcodeProductCanGaintPoint()
        {
            return NumberUtil.Equals(1, barcodeProductPoint);
        }
    }
}
