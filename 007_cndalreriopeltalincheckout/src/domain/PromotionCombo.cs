/*
 * Holds one product entry of a combo: the product and its quantity, the group and option package
 * it belongs to by Uid, and an optional extra charge. Clone gives an independent copy.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionCombo
    {
        private long uid;
        private long productUid;
        private long groupUid;
        /// <summary>
        /// ProductQuantity is a decimal, so fractional quantities such as 0.5 are kept exactly.
        /// </summary>
        private decimal productQuantity;
        private long promotionOptionPackageUid;
        /// <summary>
        /// Initialised to null like any decimal?, so an unset AdditionMoney is distinct from an
        /// addition of 0.
        /// </summary>
        private decimal? additionMoney = null;

        public virtual decimal ProductQuantity
        {
            set
            {
                this.productQuantity = value;
            }
            get
            {
                return this.productQuantity;
            }
        }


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


        public virtual long ProductUid
        {
            set
            {
                this.productUid = value;
            }
            get
            {
                return this.productUid;
            }
        }


        public virtual long GroupUid
        {
            set
            {
                this.groupUid = value;
            }
            get
            {
                return this.groupUid;
            }
        }


        public virtual long PromotionOptionPackageUid
        {
            set
            {
                this.promotionOptionPackageUid = value;
            }
            get
            {
                return this.promotionOptionPackageUid;
            }
        }




        public virtual decimal? AdditionMoney
        {
            set
            {
                this.additionMoney = value;
            }
            get
            {
                return this.additionMoney;
            }
        }
        /// <summary>
        /// Every field is a value type or nullable value type, so the memberwise copy shares
        /// nothing with the original. The as-cast never yields null, because MemberwiseClone
        /// returns an object of the same runtime type.
        /// </summary>
        public PromotionCombo Clone()
        {
            return this.MemberwiseClone() as PromotionCombo;
        }
    }
}
