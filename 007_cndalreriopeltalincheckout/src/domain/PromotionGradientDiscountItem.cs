/*
 * Holds one tier of a gradient discount: the threshold RequireValue and an optional discount,
 * deduct amount or special amount for that tier, plus a flag that defaults to false.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionGradientDiscountItem
    {
        private decimal requireValue;
        /// <summary>
        /// All three outcome values are nullable and independent, so a tier may carry none, one or
        /// several of them; nothing here chooses among them.
        /// </summary>
        private decimal? discount;
        private decimal? deductAmount;
        private decimal? specialAmount;


        public virtual decimal RequireValue
        {
            get
            {
                return requireValue;
            }
            set
            {
                this.requireValue = value;
            }
        }


        public virtual decimal? Discount
        {
            get
            {
                return discount;
            }
            set
            {
                this.discount = value;
            }
        }


        public virtual decimal? DeductAmount
        {
            get
            {
                return deductAmount;
            }
            set
            {
                this.deductAmount = value;
            }
        }


        public virtual decimal? SpecialAmount
        {
            get
            {
                return specialAmount;
            }
            set
            {
                this.specialAmount = value;
            }
        }



        //满多少数量
        bool overRequireQuantity = false;
        /// <summary>
        /// The getter and setter only expose the field, whose default of false applies until it is
        /// set.
        /// </summary>
        public bool OverRequireQuantity
        {
            get
            {
                return overRequireQuantity;
            }
            set
            {
                overRequireQuantity = value;
            }
        }
    }
}
