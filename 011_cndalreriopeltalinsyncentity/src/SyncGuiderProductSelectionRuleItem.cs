/*
 * Holds one item made of an entity type string and key with an include type, attached to a guider
 * uid, as properties over private fields on an Entity subclass.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncGuiderProductSelectionRuleItem : Entity
	{
		private long _uid;

		private long _guiderUid;

		/// <summary>
		/// entityType is free text and entityKey a long, and this class does not check that they
		/// match each other.
		/// </summary>
		private string _entityType;

		private long _entityKey;

		private int _includeType;

		[UniqueField]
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

		public virtual long guiderUid
		{
			get
			{
				return _guiderUid;
			}
			set
			{
				_guiderUid = value;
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
