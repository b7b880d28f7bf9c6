using System;
using System.Globalization;
using System.Linq;
using Cronos;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /// <summary>
    /// 促销时间规则
    /// </summary>
    public class PromotionUtils
    {
        private static readonly string[] dateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" };
        private static readonly string[] timeFormats = { @"hh\:mm\:ss", @"hh\:mm", @"h\:mm" };

        /// <summary>
        /// Whether a rule may be used at the time: the cron expression (days on which the rule
        /// runs; 5 fields, or 6 with seconds, or 7 with a year, Quartz style with ?) must have an
        /// occurrence on the day, the time of day must fall in one of the time ranges
        /// ("HH:mm-HH:mm", comma separated; an end before the start runs past midnight), and the
        /// time must not be excluded (dates "yyyy-MM-dd" or ranges "start~end", comma separated).
        /// Empty parts do not limit. A malformed cron expression makes the rule unusable.
        /// </summary>
        public static bool canUseRuleAtTheTime(DateTime date, string cronExpression, string excludeDateTime, string cronTimeRanges)
        {
            if (!string.IsNullOrWhiteSpace(cronExpression) && !matchCronDay(date, cronExpression))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(cronTimeRanges) && !inTimeRanges(date.TimeOfDay, cronTimeRanges))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(excludeDateTime) && isExcluded(date, excludeDateTime))
            {
                return false;
            }
            return true;
        }

        private static bool matchCronDay(DateTime date, string cronExpression)
        {
            string[] fields = cronExpression.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length == 7)
            {
                // The year field: '*', '?', a year or a range of years.
                if (!matchYear(date.Year, fields[6]))
                {
                    return false;
                }
                fields = fields.Take(6).ToArray();
            }
            CronExpression expression;
            try
            {
                expression = CronExpression.Parse(string.Join(" ", fields), fields.Length == 6 ? CronFormat.IncludeSeconds : CronFormat.Standard);
            }
            catch (CronFormatException)
            {
                return false;
            }
            DateTime dayStart = DateTime.SpecifyKind(date.Date, DateTimeKind.Utc);
            DateTime? next = expression.GetNextOccurrence(dayStart, true);
            return next != null && next.Value < dayStart.AddDays(1);
        }

        private static bool matchYear(int year, string field)
        {
            if (field == "*" || field == "?")
            {
                return true;
            }
            foreach (string part in field.Split(','))
            {
                string[] range = part.Split('-');
                int from, to;
                if (range.Length == 1 && int.TryParse(range[0], out from) && from == year)
                {
                    return true;
                }
                if (range.Length == 2 && int.TryParse(range[0], out from) && int.TryParse(range[1], out to) && from <= year && year <= to)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool inTimeRanges(TimeSpan time, string cronTimeRanges)
        {
            foreach (string range in cronTimeRanges.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] bounds = range.Split('-');
                TimeSpan start, end;
                if (bounds.Length != 2 || !parseTime(bounds[0], out start) || !parseTime(bounds[1], out end))
                {
                    continue;
                }
                if (start <= end ? (start <= time && time <= end) : (time >= start || time <= end))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool parseTime(string text, out TimeSpan time)
        {
            return TimeSpan.TryParseExact(text.Trim(), timeFormats, CultureInfo.InvariantCulture, out time);
        }

        private static bool isExcluded(DateTime date, string excludeDateTime)
        {
            foreach (string item in excludeDateTime.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] bounds = item.Split('~');
                DateTime start, end;
                if (bounds.Length == 1 && parseDate(bounds[0], out start))
                {
                    if (hasTime(bounds[0]) ? date == start : date.Date == start.Date)
                    {
                        return true;
                    }
                }
                else if (bounds.Length == 2 && parseDate(bounds[0], out start) && parseDate(bounds[1], out end))
                {
                    // A range given by days takes in the whole of its last day.
                    if (!hasTime(bounds[1]))
                    {
                        end = end.Date.AddDays(1).AddTicks(-1);
                    }
                    if (start <= date && date <= end)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool parseDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text.Trim(), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        private static bool hasTime(string text)
        {
            return text.Trim().Contains(":");
        }
    }
}
