/*
 * Carries one payment line of a product order as auto-properties on an Entity subclass. Unlike the
 * other entities in this document, no property has [UniqueField], so nothing here marks which
 * members identify the row.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrderPayinfo : Entity

    {
        public Int64 id { get; set; }
        public Int64 userId { get; set; }
        public Int64 productOrderId { get; set; }
        public String orderNo { get; set; }
        public DateTime datetime { get; set; }
        public Int32 payMethodCode { get; set; }
        public String payMethodName { get; set; }
        /// <summary>
        /// Not nullable, so a payInfo whose amount is never set reads as zero, not null.
        /// </summary>
        public Decimal payAmount { get; set; }
        public Decimal? afterPayBalance { get; set; }
        /// <summary>
        /// The shopping-card, pass-product and prepaid-card references are all nullable, so a
        /// payment that uses none of them can leave them unset.
        /// </summary>
        public Int64? shoppingCardUserId { get; set; }
        public Decimal? shoppingCardUid { get; set; }
        public Int64? customerPassProductUserId { get; set; }
        public Decimal? customerPassProductUid { get; set; }
        public Int64? useCustomerPassProductTimes { get; set; }
        public Int64? prePayCardUserId { get; set; }
        public Decimal? prePayCardUid { get; set; }
        public String extendOrderNo { get; set; }
        public Int16 state { get; set; }
        public String comment { get; set; }

    }
}
