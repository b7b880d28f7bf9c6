/*
 * Holds a customer's privilege card and its items, and works out how many more times or tickets
 * each may be used. The card's limits run across all its items, and each item's limits run on its
 * own. Both count what is already used, from CustomerPrivilegeLimit totals for the day, week or
 * month picked by usageLimitType. Items copy their discount settings from a rule item through
 * setRuleItem. They record per-checkout use in useTimes and discountMoney, which the card adds up.
 */
using cn.dalrerio.peltalin.checkout.domain;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class CustomerPrivilegeCard
    {
        public Int64 uid { get; set; }
        public Int64 cardRuleUid { get; set; }
        public DateTime? avaliableStartTime { get; set; }
        public DateTime? avaliableEndTime { get; set; }
        public Decimal? originalPrice { get; set; }
        public Decimal? buyPrice { get; set; }
        public List<CustomerPrivilegeCardItem> items { get; set; }
        public Int32? avaliableTimes { get; set; }
        public Int32 usageLimitType { get; set; }
        public Int32 usageLimitTimes { get; set; }
        public Int32 usageLimitTickets { get; set; }
        public Decimal? maxDiscountAmount { get; set; }

        public Boolean isUsed { get; set; }

        public Decimal discountMoney { get; set; }

        /// <summary>
        /// Sums useTimes over all items; a null item list counts as zero uses.
        /// </summary>
        public Int32 useTimes
        {
            get
            {
                return items == null ? 0 : items.Sum(i => i.useTimes);
            }
        }

        /// <summary>
        /// Says whether the card's ticket quota still has room. A usageLimitType of 1, 2 or 3 picks
        /// the day, week or month ticket totals, summed over every limit record passed in. For
        /// example, usageLimitTickets 5 with day totals 3 and 2 gives 5 - 5 = 0, so the result is
        /// false. A null limit list counts as nothing used.
        /// </summary>
        public Boolean isEnableTicket(List<CustomerPrivilegeLimit> cardLimits)
        {
            // 不限制或者权益券为空，则返回true
            if (usageLimitType == 0 || usageLimitTickets == 0)
            {
                return true;
            }

            int limitTickets = 0;
            if (usageLimitType == 1)
            {
                limitTickets = cardLimits == null ? 0 : cardLimits.Sum(i => i.DayTotalTickets);
            }
            else if (usageLimitType == 2)
            {
                limitTickets = cardLimits == null ? 0 : cardLimits.Sum(i => i.WeekTotalTickets);
            }
            else if (usageLimitType == 3)
            {
                limitTickets = cardLimits == null ? 0 : cardLimits.Sum(i => i.MonthTotalTickets);
            }

            return (usageLimitTickets - limitTickets) > 0;
        }

        /// <summary>
        /// Returns the times still usable on the card, the lower of its own avaliableTimes (null
        /// means Int32.MaxValue) and the period quota left. For example, avaliableTimes null,
        /// usageLimitTimes 10, week totals summing to 4 and curTimes 3 give Min(MaxValue, 10 - 7) =
        /// 3. The result can be zero or negative once the quota is used up.
        /// </summary>
        public Int32 getEnableTimes(List<CustomerPrivilegeLimit> cardLimits, Int32 curTimes)
        {
            // 不限制或者次数为0，则返回卡本身的可用次数
            if (usageLimitType == 0 || usageLimitTimes == 0)
            {
                return avaliableTimes == null ? Int32.MaxValue : avaliableTimes.Value;
            }

            int enableTimes = avaliableTimes == null ? Int32.MaxValue : avaliableTimes.Value;
            int limitTimes = 0;
            if (usageLimitType == 1)
            {
                limitTimes = cardLimits == null ? 0 : cardLimits.Sum(i => i.DayTotalTimes);
            }
            else if (usageLimitType == 2)
            {
                limitTimes = cardLimits == null ? 0 : cardLimits.Sum(i => i.WeekTotalTimes);
            }
            else if (usageLimitType == 3)
            {
                limitTimes = cardLimits == null ? 0 : cardLimits.Sum(i => i.MonthTotalTimes);
            }
            // curTimes adds uses from the current calculation that the stored period totals do not
            // hold yet.
            limitTimes += curTimes;

            enableTimes = Math.Min(enableTimes, usageLimitTimes - limitTimes);

            return enableTimes;
        }
    }


    public class CustomerPrivilegeCardItem
    {

        public Int64 id { get; set; }
        public Int64 uid { get; set; }

        public Int64 cardUid { get; set; }

        public Int64 targetRuleUid { get; set; }

        public Int32 type { get; set; }
        public DateTime? avaliableStartTime { get; set; }
        public DateTime? avaliableEndTime { get; set; }
        public Int32? avaliableTimes { get; set; }

        public Int32 discountType { get; set; }
        public Decimal discountPrice { get; set; }
        public Int64 promotionProductSelectionRuleUid { get; set; }
        public Int32 usageLimitType { get; set; }
        public Int32 usageLimitTimes { get; set; }

        /// <summary>
        /// Makes a shallow copy, so the copy and the original share the same promotionRule object.
        /// </summary>
        public CustomerPrivilegeCardItem Clone()
        {
            return this.MemberwiseClone() as CustomerPrivilegeCardItem;
        }

        /// <summary>
        /// Copies the rule item's discount and limit settings, turning each null into 0. A null
        /// rule item leaves this item as it was.
        /// </summary>
        public void setRuleItem(CustomerPrivilegeCardRuleItem ruleItem)
        {
            if (ruleItem == null)
            {
                return;
            }

            discountType = ruleItem.discountType == null ? 0 : ruleItem.discountType.Value;
            discountPrice = ruleItem.discountPrice == null ? 0 : ruleItem.discountPrice.Value;
            promotionProductSelectionRuleUid = ruleItem.promotionProductSelectionRuleUid == null ? 0 : ruleItem.promotionProductSelectionRuleUid.Value;
            usageLimitType = ruleItem.usageLimitType == null ? 0 : ruleItem.usageLimitType.Value;
            usageLimitTimes = ruleItem.usageLimitTimes == null ? 0 : ruleItem.usageLimitTimes.Value;
        }

        /// <summary>
        /// Works like the card's getEnableTimes for one limit record, without a curTimes term. Any
        /// nonzero usageLimitType applies usageLimitTimes as given, so a usageLimitTimes of 0
        /// yields at most 0 - used, not unlimited.
        /// </summary>
        public Int32 getEnableTimes(CustomerPrivilegeLimit cardLimit)
        {
            int enableTimes = avaliableTimes == null ? Int32.MaxValue : avaliableTimes.Value;
            if (usageLimitType != 0)
            {
                int limitTimes = 0;
                if (usageLimitType == 1)
                {
                    limitTimes = cardLimit == null ? 0 : cardLimit.DayTotalTimes;
                }
                else if (usageLimitType == 2)
                {
                    limitTimes = cardLimit == null ? 0 : cardLimit.WeekTotalTimes;
                }
                else if (usageLimitType == 3)
                {
                    limitTimes = cardLimit == null ? 0 : cardLimit.MonthTotalTimes;
                }

                enableTimes = Math.Min(enableTimes, usageLimitTimes - limitTimes);
            }

            return enableTimes;
        }

        /// <summary>
        /// Left out of Newtonsoft.Json serialization, so it is lost when the item is serialized and
        /// read back.
        /// </summary>
        [JsonIgnore]
        public cn.dalrerio.peltalin.checkout.domain.PromotionRule promotionRule { get; set; }

        public Int32 useTimes { get; set; }

        public Decimal discountMoney { get; set; }

    }
}
