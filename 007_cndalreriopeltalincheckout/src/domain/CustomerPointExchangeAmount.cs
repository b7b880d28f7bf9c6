/*
 * Holds one point-to-amount exchange setting keyed by Uid: the points exchanged, the amount they
 * buy, a nullable mode and a nullable maximum percentage. It only stores values.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerPointExchangeAmount
    {

        private long uid;
        /// <summary>
        /// PointExchangeAmount and AmountToExchange are non-nullable here, unlike the nullable
        /// properties of the same names on CustomerPointRule. Copying from that class therefore
        /// needs an explicit Value or cast, and an unset value here reads 0.
        /// </summary>
        private decimal pointExchangeAmount;
        private decimal amountToExchange;
        private int? amountExchangeMode;
        private decimal? maxPercentage;

        public virtual long Uid
        {
            set
            {
                this.uid = value;
            }
            get
            {
                return this.uid;
            }
        }


        public virtual decimal PointExchangeAmount
        {
            set
            {
                this.pointExchangeAmount = value;
            }
            get
            {
                return this.pointExchangeAmount;
            }
        }


        public virtual decimal AmountToExchange
        {
            set
            {
                this.amountToExchange = value;
            }
            get
            {
                return this.amountToExchange;
            }
        }


        public virtual int? AmountExchangeMode
        {
            set
            {
                this.amountExchangeMode = value;
            }
            get
            {
                return this.amountExchangeMode;
            }
        }


        public virtual decimal? MaxPercentage
        {
            set
            {
                this.maxPercentage = value;
            }
            get
            {
                return this.maxPercentage;
            }
        }
    }
}
