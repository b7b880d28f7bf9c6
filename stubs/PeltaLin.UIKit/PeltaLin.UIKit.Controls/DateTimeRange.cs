// Stand-in for the POS client's WPF kit: the ranges a date picker offers (years, months).
using System;
using System.Linq;

namespace PeltaLin.UIKit.Controls
{
    public abstract class DateTimeRange
    {
        /// <summary>The years offered, From to To inclusive, shown Step at a time.</summary>
        public class Year : DateTimeRange
        {
            public int From { get; private set; }
            public int To { get; private set; }
            public int Step { get; private set; }

            /// <summary>Birthdays: the last hundred years up to this one, sixteen to a page.</summary>
            public static Year BirthDay_PageSize16
            {
                get { return Create(DateTime.Now.Year - 100, DateTime.Now.Year, 16); }
            }

            public static Year Create(int from, int to, int step = 1)
            {
                return new Year { From = Math.Min(from, to), To = Math.Max(from, to), Step = Math.Max(step, 1) };
            }
        }

        /// <summary>The months offered (1 to 12).</summary>
        public class Month : DateTimeRange
        {
            public int[] Months { get; private set; }

            public static Month All
            {
                get { return new Month { Months = Enumerable.Range(1, 12).ToArray() }; }
            }
        }
    }
}
