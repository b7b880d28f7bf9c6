/*
 * Holds one barcode data format for a user and code type, with optional weight accuracy, amount
 * accuracy and price type settings, a format string, an enable flag and timestamps.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncBarcodeDataFormat : Entity
    {
        /// <summary>
        /// userId and codeType both carry UniqueField, while id does not.
        /// </summary>
        [UniqueField]
        public long userId { get; set; }

        public long id { get; set; }

        [UniqueField]
        public short codeType { get; set; }

        public short? weightAccuracy { get; set; }

        public short? amountAccuracy { get; set; }

        public short? priceType { get; set; }

        public string codeFormat { get; set; }

        public short enable { get; set; }

        public DateTime createDateTime { get; set; }

        public DateTime updateDateTime { get; set; }
    }
}
