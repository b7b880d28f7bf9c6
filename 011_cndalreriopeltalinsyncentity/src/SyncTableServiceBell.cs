/*
 * Pairs a table number with its service items string, a uid and the sync time, with no
 * [UniqueField] mark.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncTableServiceBell : Entity {

        public Int64 uid { get; set; }
        public String tableNo { get; set; }
        public DateTime syncTime { get; set; }
        public String serviceItems { get; set; }

	}
}
