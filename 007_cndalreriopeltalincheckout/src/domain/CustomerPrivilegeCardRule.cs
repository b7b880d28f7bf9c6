/*
 * Holds the settings of one privilege card rule as plain fields behind get/set properties: its
 * keys, name, sale window, validity settings, price, sale limits, pay-method string and usage
 * limits. No property validates, converts or cross-checks its value. Rules such as sold count
 * against the total cap, or end times after start times, are therefore left to whatever code fills
 * or reads the object. Unset fields keep the C# defaults: 0 for numbers, DateTime.MinValue for
 * times and null for strings.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// There is no constructor that sets values, so a new instance holds only defaults until each
    /// needed property is assigned.
    /// </summary>
    public class CustomerPrivilegeCardRule
    {
        /// <summary>
        /// Uid and UserId are kept as two separate keys; CustomerPrivilegeCardRuleItem refers to a
        /// card rule by both cardRuleUid and cardRuleUserId.
        /// </summary>
        private long uid;

        private int userId;

        private string name;

        private int avaliableDays;

        /// <summary>
        /// Both sale times are non-nullable, so an unset bound reads as DateTime.MinValue rather
        /// than null, and a reader cannot tell "not set" from that value.
        /// </summary>
        private DateTime sellStartTime;

        private DateTime sellEndTime;

        /// <summary>
        /// Fixed validity bounds stored beside avaliableDays, avaliableType and avaliableAfterDays;
        /// this class does not choose between them.
        /// </summary>
        private DateTime avaliableBeginTime;

        private DateTime avaliableEndTime;

        /// <summary>
        /// Non-nullable, so an unset price reads as 0.
        /// </summary>
        private decimal sellPrice;

        // 启用标识
        private int enable;

        private string description;

        // 限购人数
        private int sellPersonLimit;

        // 限购总数
        private int maxQuantity;

        //已售卡数量
        private int soldQuantity;

        // 有效间类型
        private int avaliableType;

        // 有效饺延天数
        private int avaliableAfterDays;

        // 卡的储值支付方式限制
        private string paymethods;

        //卡的套餐升级条件中的待激活卡数量
        private int buyLimitTobeActivateNum;

        // 卡的套餐升级条件中的有效期,用于限制待激活卡
        private int buyLimitCardAvailableDays;

        /**
         * 卡的套餐升级条件中的可用次数
         */
        private int buyLimitAvailableNum;

        /**
         * 卡的使用限制类型
         */
        private int usageLimitType;

        /**
         * 卡的使用限制次数
         */
        private int usageLimitTimes;

        /**
         * 卡的折扣额度上限金额
         */
        private decimal? maxDiscountAmount;


        /// <summary>
        /// Each property below is pass-through: the getter returns its field and the setter stores
        /// value unchanged.
        /// </summary>
        public long Uid
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }
        public int UserId
        {
            get
            {
                return userId;
            }
            set

            {
                userId = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int AvaliableDays
        {
            get
            {
                return avaliableDays;
            }
            set
            {
                avaliableDays = value;
            }
        }
        public DateTime SellStartTime
        {
            get
            {
                return sellStartTime;
            }
            set
            {
                sellStartTime = value;
            }
        }

        public DateTime SellEndTime
        {
            get
            {
                return sellEndTime;
            }
            set
            {
                sellEndTime = value;
            }
        }

        public DateTime AvaliableBeginTime
        {
            get
            {
                return avaliableBeginTime;
            }
            set
            {
                avaliableBeginTime = value;
            }
        }

        public DateTime AvaliableEndTime
        {
            get
            {
                return avaliableEndTime;
            }
            set
            {
                avaliableEndTime = value;
            }
        }

        public decimal SellPrice
        {
            get
            {
                return sellPrice;
            }
            set
            {
                sellPrice = value;
            }
        }

        /// <summary>
        /// Stored as an int, not a bool, and any value passes through unchanged.
        /// </summary>
        public int Enable
        {
            get
            {
                return enable;
            }
            set
            {
                enable = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public int SellPersonLimit
        {
            get
            {
                return sellPersonLimit;
            }
            set
            {
                sellPersonLimit = value;
            }
        }

        /// <summary>
        /// MaxQuantity and SoldQuantity are stored independently. Setting either never checks or
        /// adjusts the other, so SoldQuantity can exceed MaxQuantity here.
        /// </summary>
        public int MaxQuantity
        {
            get
            {
                return maxQuantity;
            }
            set
            {
                maxQuantity = value;
            }
        }

        public int SoldQuantity
        {
            get
            {
                return soldQuantity;
            }
            set
            {
                soldQuantity = value;
            }
        }

        public int AvaliableType
        {
            get
            {
                return avaliableType;
            }
            set
            {
                this.avaliableType = value;
            }
        }

        public int AvaliableAfterDays
        {
            get
            {
                return avaliableAfterDays;
            }
            set
            {
                avaliableAfterDays = value;
            }
        }

        /// <summary>
        /// Pay methods are kept as one raw string; nothing here parses or splits it.
        /// </summary>
        public string Paymethods
        {
            get
            {
                return paymethods;
            }
            set
            {
                this.paymethods = value;
            }
        }

        public int BuyLimitTobeActivateNum
        {
            get
            {
                return buyLimitTobeActivateNum;
            }
            set
            {
                this.buyLimitTobeActivateNum = value;
            }
        }

        public int BuyLimitCardAvailableDays
        {
            get
            {
                return buyLimitCardAvailableDays;
            }
            set
            {
                this.buyLimitCardAvailableDays = value;
            }
        }

        public int BuyLimitAvailableNum
        {
            get
            {
                return buyLimitAvailableNum;
            }
            set
            {
                this.buyLimitAvailableNum = value;
            }
        }

        public int UsageLimitType
        {
            get
            {
                return usageLimitType;
            }
            set
            {
                this.usageLimitType = value;
            }
        }

        public int UsageLimitTimes
        {
            get
            {
                return usageLimitTimes;
            }
            set
            {
                this.usageLimitTimes = value;
            }
        }


        /// <summary>
        /// This is the only nullable number in the class, so null (no amount given) can be told
        /// apart from 0.
        /// </summary>
        public decimal? MaxDiscountAmount
        {
            get
            {
                return maxDiscountAmount;
            }
            set
            {
                this.maxDiscountAmount = value;
            }
        }


    }
}
