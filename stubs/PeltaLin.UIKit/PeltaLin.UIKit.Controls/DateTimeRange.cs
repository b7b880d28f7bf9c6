// Stand-in for the POS client's WPF kit: the values a date/time picker offers for each part (years, months, ...).
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.UIKit.Controls
{
    public class DateTimeRange
    {
        private DateTimeRange(IEnumerable<int> values)
        {
            Values = values.ToArray();
        }

        public int[] Values { get; private set; }

        public static class Year
        {
            public static DateTimeRange Create(int from, int to)
            {
                return new DateTimeRange(Enumerable.Range(from, to - from + 1));
            }
        }

        public static class Month
        {
            public static readonly DateTimeRange All = new DateTimeRange(Enumerable.Range(1, 12));
        }

        public static class Hour
        {
            public static readonly DateTimeRange All = new DateTimeRange(Enumerable.Range(0, 24));
        }

        public static class Minute
        {
            public static readonly DateTimeRange All_Interval15Minutes = new DateTimeRange(new[] { 0, 15, 30, 45 });
        }
    }
}
