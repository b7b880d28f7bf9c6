using System;
using System.Globalization;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// 会员积分奖励倍数: the points earned are multiplied by the customer category's festival
    /// multiple on its festival days, else by its birthday multiple within DayRange days of the
    /// customer's birthday, else by its normal multiple. A missing multiple leaves the points as
    /// they are.
    /// </summary>
    public class CustomerPointRewardRule
    {
        private readonly DiscountResult discountResult;

        public CustomerPointRewardRule(DiscountResult discountResult)
        {
            this.discountResult = discountResult;
        }

        public decimal? calculatePoint(decimal? point)
        {
            if (point == null)
            {
                return null;
            }
            DiscountContext context = discountResult.DiscountContext;
            long? categoryUid = context.Customer.CustomerCategoryUid;
            if (categoryUid == null)
            {
                return point;
            }
            DateTime date = context.DiscountDate.Date;
            foreach (CustomerCategoryFestivalPointRule festival in DataProviderManager.DataProvider.getCustomerCategoryFestivalPointRules(context.UserId))
            {
                if (festival.CategoryUid == categoryUid.Value && festival.Multiple != null
                    && festival.BeginDate.Date <= date && date <= festival.EndDate.Date)
                {
                    return NumberUtil.getPointAfterRound(point * festival.Multiple);
                }
            }
            CustomerCategoryPointRule rule = DataProviderManager.DataProvider.getCustomerCategoryPointRule(context.UserId, categoryUid.Value);
            if (rule == null)
            {
                return point;
            }
            if (rule.BirthdayMultiple != null && isBirthday(context.Customer.Birthday, date, rule.DayRange.GetValueOrDefault()))
            {
                return NumberUtil.getPointAfterRound(point * rule.BirthdayMultiple);
            }
            if (rule.NomalMultiple != null)
            {
                return NumberUtil.getPointAfterRound(point * rule.NomalMultiple);
            }
            return point;
        }

        private static bool isBirthday(string birthday, DateTime date, int dayRange)
        {
            DateTime day;
            if (string.IsNullOrEmpty(birthday) || !DateTime.TryParse(birthday, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            {
                return false;
            }
            for (int year = date.Year - 1; year <= date.Year + 1; year++)
            {
                DateTime thisYear = day.Month == 2 && day.Day == 29 && !DateTime.IsLeapYear(year) ? new DateTime(year, 2, 28) : new DateTime(year, day.Month, day.Day);
                if (Math.Abs((thisYear - date).TotalDays) <= dayRange)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
