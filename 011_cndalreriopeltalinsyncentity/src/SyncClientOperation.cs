/*
 * Holds one client operation: an integer postDb value and its timestamp, neither nullable.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncClientOperation : Entity {

        public Int32 postDb { get; set; }
        public DateTime datetime { get; set; }

	}
}
