/*
 * Holds one category-scoped point rule with a nullable multiple and a begin/end date window. Its
 * setters store values unchanged, so no member here checks the window or applies the multiple.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerCategoryFestivalPointRule
    {
        private long categoryUid;
        private decimal? multiple;
        /// <summary>
        /// Both dates are non-nullable, so an unset BeginDate or EndDate reads as
        /// DateTime.MinValue. Nothing here requires BeginDate to come before EndDate, and any
        /// time-of-day part is kept as given.
        /// </summary>
        private DateTime beginDate;
        private DateTime endDate;


        public virtual long CategoryUid
        {
            set
            {
                this.categoryUid = value;
            }
            get
            {
                return this.categoryUid;
            }
        }


        public virtual decimal? Multiple
        {
            set
            {
                this.multiple = value;
            }
            get
            {
                return this.multiple;
            }
        }



        public virtual DateTime BeginDate
        {
            set
            {
                this.beginDate = value;
            }
            get
            {
                return this.beginDate;
            }
        }



        public virtual DateTime EndDate
        {
            set
            {
                this.endDate = value;
            }
            get
            {
                return this.endDate;
            }
        }
    }
}
