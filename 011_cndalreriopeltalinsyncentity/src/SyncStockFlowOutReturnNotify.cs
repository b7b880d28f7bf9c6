/*
 * Return notice for a company at a given time, with its items held in a single string.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncStockFlowOutReturnNotify: Entity {
		public string company {
			get;
			set;
		}

		public DateTime dateTime {
			get;
			set;
		}

		public string items {
			get;
			set;
		}

	}
}
