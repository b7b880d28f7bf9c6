/*
 * Holds one customer category: its name, discount, enable and point flags, image, purchase-amount
 * upgrade settings, remark, sort value and discount-count limits, all as auto-properties. Only uid
 * carries UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncCustomercategory object for NHibernate mapped table '_customercategory'.
    /// </summary>
    public class SyncCustomercategory : Entity
    {
        #region Private Fields

        public string name { get; set; }
        /// <summary>
        /// discount is a string here, unlike the decimal discount in SyncCustomerCategoryDiscount,
        /// so turning it into a number is up to the caller.
        /// </summary>
        public string discount { get; set; }
        [UniqueField]
        public System.Nullable<long> uid { get; set; }
        public System.Nullable<int> enable { get; set; }
        public System.Nullable<int> isPoint { get; set; }
        public string defaultImagePath { get; set; }
        public System.Nullable<short> payUpgrade { get; set; }
        public System.Nullable<decimal> purchaseAmount { get; set; }
        public string remark { get; set; }
        public Int32? sortValue { get; set; }
        public short? discountType { get; set; }

        /// <summary>
        /// The limit flag sits beside two nullable counts, one per valid period and one per day,
        /// and the class does not enforce any of them.
        /// </summary>
        public short? isLimitDiscountTimes { get; set; }

        public int? maxDiscountTimeInValidPeriod { get; set; }

        public int? maxDiscountTimeInDay { get; set; }

        public short? allowOnlineUpgrade { get; set; }
        #endregion
    }
}
