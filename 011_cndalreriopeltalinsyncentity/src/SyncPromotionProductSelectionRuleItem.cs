/*
 * Holds one item that points to a selection rule uid, with an entity type and key, an include type
 * and an optional group number, as virtual properties over private fields. Only uid is marked
 * [UniqueField]; userId is not, unlike in SyncPromotionProductSelectionRule.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPromotionProductSelectionRuleItem : Entity
	{
		private int _userId;

		private long _uid;

		private long _productSelectionRuleUid;

		private string _entityType;

		private long _entityKey;

		private int _includeType;

		/// <summary>
		/// group is nullable, so an item with no group keeps null rather than 0.
		/// </summary>
		private int? _group;

		public virtual int userId
		{
			get
			{
				return _userId;
			}
			set
			{
				_userId = value;
			}
		}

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

		public virtual long productSelectionRuleUid
		{
			get
			{
				return _productSelectionRuleUid;
			}
			set
			{
				_productSelectionRuleUid = value;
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

		public virtual int? group
		{
			get
			{
				return _group;
			}
			set
			{
				_group = value;
			}
		}
	}
}
