/*
 * Holds an id, a parent id and a type name; parentId is a plain int defaulting to 0, and nothing
 * here checks it against another record.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPetType : Entity
	{
		private int _id;

		private int _parentId;

		private string _typeName;

		public virtual int id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public virtual int parentId
		{
			get
			{
				return _parentId;
			}
			set
			{
				_parentId = value;
			}
		}

		public virtual string typeName
		{
			get
			{
				return _typeName;
			}
			set
			{
				_typeName = value;
			}
		}
	}
}
