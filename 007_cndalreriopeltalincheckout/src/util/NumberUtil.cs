/*
 * Static numeric helpers for fixed-precision rounding, null-tolerant equality, uid generation and
 * decimal-place counting. Only money rounding reads roundingType. That field is thread-static, so
 * each thread must set it itself, and a thread that never does sees the enum's default value. The
 * rounding helpers treat null as 0.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.util
{
    public class NumberUtil
    {
        private static readonly DateTime jan1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Shared by all threads through createUid, which locks on it because a Random instance is
        /// not safe for concurrent use.
        /// </summary>
        private static readonly Random random = new Random();
        [ThreadStatic]
        public static RoundingType roundingType;

        public static decimal? roundKeepTwoDecimalPlaces(decimal? d)
        {
            if (d == null)
            {
                return decimal.Zero;
            }
            else
            {
                // Floor moves toward negative infinity, so 1.239 becomes 1.23 but -1.231 becomes
                // -1.24. A null input returns 0, not null.
                return Math.Floor(d.Value * 100) / 100;
            }
        }

        public static bool Equals(int a, int b)
        {
            return a == b;
        }
        private static bool Equals(long a, long b)
        {
            return a == b;
        }
        public static bool Equals(decimal? a, decimal? b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            else if (a == null)
            {
                return b == null;
            }
            else if (b == null)
            {
                return a == null;
            }
            else
            {
                // Compares after converting both values to double, so two decimals that convert to
                // the same double count as equal.
                return Equals((double)a, (double)b);
            }
        }
        private static bool Equals(double a, double b)
        {
            return a == b;
        }
        public static bool Equals(long? a, long? b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            else if (a == null)
            {
                return b == null;
            }
            else if (b == null)
            {
                return a == null;
            }
            else
            {
                return Equals(a.Value, b.Value);
            }
        }

        /// <summary>
        /// 毫秒时间戳乘以1000000，后面6位随机
        /// </summary>
        public static long createUid()
        {
            TimeSpan jan1970Span = DateTime.UtcNow - jan1970;
            // Milliseconds since the Unix epoch, multiplied by 1,000,000: 1000 ms gives
            // 1,000,000,000, and random.Next(999999) then adds 0 to 999998. Calls in the same
            // millisecond differ only by that suffix.
            long tempLong = Convert.ToInt64(jan1970Span.TotalMilliseconds) * 1000000L;
            lock (random)
            {
                return tempLong + random.Next(999999);
            }
        }
        public static int getDecimalDigit(decimal? n)
        {
            String s = n.ToString();
            if (s.IndexOf('.') == -1)
            {
                return 0;
            }
            else
            {
                // Strips the trailing zeros that a decimal's scale keeps in ToString. 1.2500
                // becomes 1.25, giving 2 digits, and 10.00 becomes "10.", giving 0. Results above
                // 10 are capped at 10.
                s = s.TrimEnd(new char[] { '0' });
                int digit = s.Length - s.IndexOf('.') - 1;
                return digit > 10 ? 10 : digit;
            }
        }

        /// <summary>
        /// 按照精度取整
        /// </summary>
        /// <param name="digit">保留位数</param>
        /// <param name="num">数值</param>
        public static decimal ceiling(decimal? num, int digit)
        {
            // Rounds up at digit places: 1.231 with digit 2 becomes 123.1, then 124, then 1.24.
            // Negatives move toward zero, so -1.239 gives -1.23.
            decimal pow = (decimal)Math.Pow(10, digit);
            num = Math.Ceiling(pow * num.GetValueOrDefault());
            return (decimal)num / pow;
        }

        public static decimal getPriceAfterRound(decimal? price)
        {
            return Math.Round(price.GetValueOrDefault(), 6, MidpointRounding.AwayFromZero);
        }

        public static decimal getMoneyAfterRound(decimal? money)
        {
            // WIPE_ZERO_LI truncates toward zero at two places, so 3.459 gives 3.45. Every other
            // setting rounds half away from zero, so 3.455 gives 3.46.
            if (roundingType == RoundingType.WIPE_ZERO_LI)
            {
                return Math.Truncate(money.GetValueOrDefault() * 100) * new decimal(0.01);
            }
            else
            {
                return Math.Round(money.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// Quantities keep 4 places, rates 8, points 2 and intermediate values 10, all rounding
        /// half away from zero.
        /// </summary>
        public static decimal getQtyAfterRound(decimal? qty)
        {
            return Math.Round(qty.GetValueOrDefault(), 4, MidpointRounding.AwayFromZero);
        }

        public static decimal getRateAfterRound(decimal? discountRate)
        {
            return Math.Round(discountRate.GetValueOrDefault(), 8, MidpointRounding.AwayFromZero);
        }

        public static decimal getPointAfterRound(decimal? point)
        {
            return Math.Round(point.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero);
        }

        public static decimal getCalAfterRound(decimal? d)
        {
            return Math.Round(d.GetValueOrDefault(), 10, MidpointRounding.AwayFromZero);
        }
    }
}
