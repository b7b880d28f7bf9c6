/*
 * Holds one entry under a rule uid made of an entity type string, an entity key and an include
 * type, plus an optional group uid; no property carries [UniqueField].
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncRecommenDationCriteria : Entity
	{
		private long _uid;

		private long _ruleUid;

		private string _entityType;

		private long _entityKey;

		private int _includeType;

		/// <summary>
		/// groupUid is a non-virtual nullable auto-property, so it can be left null when an entry
		/// has no group.
		/// </summary>
		public long? groupUid { get; set; }

		public virtual long uid
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid = value;
			}
		}

		public virtual long ruleUid
		{
			get
			{
				return _ruleUid;
			}
			set
			{
				_ruleUid = value;
			}
		}

		public virtual string entityType
		{
			get
			{
				return _entityType;
			}
			set
			{
				_entityType = value;
			}
		}

		public virtual long entityKey
		{
			get
			{
				return _entityKey;
			}
			set
			{
				_entityKey = value;
			}
		}

		public virtual int includeType
		{
			get
			{
				return _includeType;
			}
			set
			{
				_includeType = value;
			}
		}
	}
}
