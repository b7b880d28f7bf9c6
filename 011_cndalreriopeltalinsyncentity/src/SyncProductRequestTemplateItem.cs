/*
 * One product line of a request template, linked by templateUid and productUid, with a nullable
 * quantity type, advised quantity and unit uid. Every member is a plain auto-property with no
 * mapping attribute.
 */
using System;
using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncProductRequestTemplateItem: cn.dalrerio.peltalin.sync.entity.Entity {
		public long userId {
			get;
			set;
		}

		public long uid {
			get;
			set;
		}

		public long templateUid {
			get;
			set;
		}

		public long productUid {
			get;
			set;
		}

		public short? requestQuantityType {
			get;
			set;
		}

		public decimal? adviseRequestQuantity {
			get;
			set;
		}

		public DateTime createdDatetime {
			get;
			set;
		}

		public DateTime updateDatetime {
			get;
			set;
		}

		public long? productUnitUid {
			get;
			set;
		}

	}
}
