/*
 * Keeps an order's stateDetail text in a row apart from the order, keyed by userId and orderId.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrderExt : Entity
	{
        public  long userId { get; set; }

        public  long orderId { get; set; }

        public  String stateDetail { get; set; }
	}
}
