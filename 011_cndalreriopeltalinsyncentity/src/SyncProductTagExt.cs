/*
 * Adds an optional tax percent to a product tag uid, which is the one [UniqueField] property; a
 * null taxPercent stays distinct from 0.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncProductTagExt : Entity
	{
		private long _productTagUid;

		private decimal? _taxPercent;

		[UniqueField]
		public virtual long productTagUid
		{
			get
			{
				return _productTagUid;
			}
			set
			{
				_productTagUid = value;
			}
		}

		public virtual decimal? taxPercent
		{
			get
			{
				return _taxPercent;
			}
			set
			{
				_taxPercent = value;
			}
		}
	}
}
