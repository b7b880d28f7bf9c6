// Stand-in for the POS client's WPF kit: the year, month, hour and minute ranges the date and time pickers offer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.UIKit.Controls
{
    public class DateTimeRange
    {
        public class Year
        {
            public int From { get; private set; }
            public int To { get; private set; }
            /// <summary>How many years one page of the picker shows.</summary>
            public int Step { get; private set; }

            /// <summary>A hundred years up to this one, sixteen a page.</summary>
            public static Year BirthDay_PageSize16
            {
                get { return Create(DateTime.Now.Year - 100, DateTime.Now.Year, step: 16); }
            }

            public static Year Create(int from, int to, int step = 1)
            {
                return new Year { From = from, To = to, Step = step };
            }
        }

        public class Month
        {
            public int From { get; private set; }
            public int To { get; private set; }

            public static Month All
            {
                get { return new Month { From = 1, To = 12 }; }
            }
        }

        public class Hour
        {
            public int From { get; private set; }
            public int To { get; private set; }

            public static Hour All
            {
                get { return new Hour { From = 0, To = 23 }; }
            }

            public IEnumerable<int> Values
            {
                get { return Enumerable.Range(From, To - From + 1); }
            }
        }

        public class Minute
        {
            public int Step { get; private set; }

            /// <summary>0, 15, 30 and 45.</summary>
            public static Minute All_Interval15Minutes
            {
                get { return new Minute { Step = 15 }; }
            }

            public IEnumerable<int> Values
            {
                get { return Enumerable.Range(0, 60 / Step).Select(o => o * Step); }
            }
        }
    }
}
