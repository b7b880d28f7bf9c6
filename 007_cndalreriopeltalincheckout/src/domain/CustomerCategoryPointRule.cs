/*
 * Stores per-category point settings: a normal multiple, a birthday multiple and a day range. All
 * three are nullable, so an unset value reads as null rather than zero, and the class only stores
 * values.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerCategoryPointRule
    {
        private long categoryUid;
        private decimal? nomalMultiple;
        private decimal? birthdayMultiple;
        /// <summary>
        /// DayRange is a nullable int while the multiples are nullable decimals, so callers must
        /// check HasValue before reading Value, or an InvalidOperationException follows.
        /// </summary>
        private int? dayRange;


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


        public virtual decimal? NomalMultiple
        {
            set
            {
                this.nomalMultiple = value;
            }
            get
            {
                return this.nomalMultiple;
            }
        }


        public virtual decimal? BirthdayMultiple
        {
            set
            {
                this.birthdayMultiple = value;
            }
            get
            {
                return this.birthdayMultiple;
            }
        }


        public virtual int? DayRange
        {
            set
            {
                this.dayRange = value;
            }
            get
            {
                return this.dayRange;
            }
        }
    }
}
