/*
 * Customer delivery details for one order, linked by both productOrderId and orderNo.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrderAddress : Entity
	{
        /// <summary>
        /// No property here is tagged UniqueField.
        /// </summary>
        public  long uid { get; set; }

        public  long storeId { get; set; }

        public  long productOrderId { get; set; }

        public  String orderNo { get; set; }

        /// <summary>
        /// This is not nullable, so an unset value holds DateTime.MinValue.
        /// </summary>
        public  DateTime datetime { get; set; }

        public  String customerAddress { get; set; }

        public  String customerName { get; set; }

        public  String customerTel { get; set; }
	}
}
