/*
 * Pairs a table number with an optional head count and the time of the sync.
 */
using System;
using cn.dalrerio.peltalin.sync.entity.item;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
	public class SyncTablePeopleNum : Entity {

        public String tableNo { get; set; }
        public Int32? peopleNum { get; set; }
        public DateTime syncTime { get; set; }

	}
}
