/*
 * Keeps customer-day settings and derives from them a list of day numbers and three flags for the
 * day type. getAllCustomerDays merges the single CustomerDay with the comma-separated CustomerDays
 * string. The flags read CustomerDayType, so callers can tell how those numbers are to be matched.
 */
using System;
using System.Collections.Generic;

using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.domain
{

    public class CustomerManagement
    {

        private int? customerDayType;
        private int? customerDay;
        private decimal? customerDayPointMultiple;
        private string customerDays;


        public virtual int? CustomerDay
        {
            set
            {
                this.customerDay = value;
            }
            get
            {
                return this.customerDay;
            }
        }


        public virtual decimal? CustomerDayPointMultiple
        {
            set
            {
                this.customerDayPointMultiple = value;
            }
            get
            {
                return this.customerDayPointMultiple;
            }
        }


        public virtual int? CustomerDayType
        {
            set
            {
                this.customerDayType = value;
            }
            get
            {
                return this.customerDayType;
            }
        }


        public virtual string CustomerDays
        {
            set
            {
                this.customerDays = value;
            }
            get
            {
                return this.customerDays;
            }
        }

        /// <summary>
        /// Builds a fresh list on each call: CustomerDay first if set, then each comma-separated
        /// entry of CustomerDays in order. Duplicates are kept, so CustomerDay 5 with CustomerDays
        /// "5,12" yields [5, 5, 12].
        /// </summary>
        public virtual List<int> getAllCustomerDays()
        {
            List<int> days = new List<int>();
            if (customerDay.HasValue)
            {
                days.Add(customerDay.Value);
            }
            // A null or whitespace-only string adds nothing. Otherwise every piece must parse as
            // an int, so "3,,7" or a trailing comma makes int.Parse throw FormatException, while
            // spaces around a number such as "3, 7" are accepted.
            if (customerDays != null && customerDays.Trim().Length > 0)
            {
                string[] tempCustomerDays = customerDays.Split(',');
                for (int i = 0; i < tempCustomerDays.Length; i++)
                {
                    days.Add(int.Parse(tempCustomerDays[i]));
                }
            }
            return days;
        }

        public virtual bool DayOfMonthDayType
        {
            get
            {
                // A null CustomerDayType also makes this flag true, while the other two flags
                // require a value to be present before comparing it.
                return !customerDayType.HasValue || NumberUtil.Equals(customerDayType, 0L);
            }
        }

        public virtual bool DayOfWeekhDayType
        {
            get
            {
                return customerDayType.HasValue && NumberUtil.Equals(customerDayType, 1L);
            }
        }

        public virtual bool DayOfTendayDayType
        {
            get
            {
                return customerDayType.HasValue && NumberUtil.Equals(customerDayType, 2L);
            }
        }

    }
}
