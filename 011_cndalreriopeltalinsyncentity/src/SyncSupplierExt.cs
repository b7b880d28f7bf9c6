/*
 * Holds extra supplier details for a userId and supplierUid pair: bank, tax, invoice and
 * settlement data, plus amounts. All are non-virtual auto-properties with no UniqueField tag.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSupplierExt : Entity
    {
        public long userId { get; set; }
        public long supplierUid { get; set; }
        public string bankAccountName { get; set; }
        public string bankName { get; set; }
        public string bankAccount { get; set; }
        public string taxpayerRegisterNumber { get; set; }
        public string invoiceTitle { get; set; }
        public short? settlementType { get; set; }
        /// <summary>
        /// settlementValue is a non-nullable int even though settlementType is nullable, so it
        /// reads 0 when unset.
        /// </summary>
        public int settlementValue { get; set; }
        public DateTime? createdDatetime { get; set; }
        public DateTime? updatedDatetime { get; set; }
        public decimal? money { get; set; }
        public decimal unauditedAmount { get; set; }
        public decimal auditedAmount { get; set; }
    }
}
