/*
 * Carries three values, a user id, a type number and a custom JSON string, as plain get/set
 * properties over private fields on an Entity subclass, with userId and typeNumber marked
 * [UniqueField].
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncApiConfig : Entity
	{
		private int _userId;

		private int _typeNumber;

		private string _customJson;

		[UniqueField]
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
		public virtual int typeNumber
		{
			get
			{
				return _typeNumber;
			}
			set
			{
				_typeNumber = value;
			}
		}

		public virtual string customJson
		{
			get
			{
				return _customJson;
			}
			set
			{
				_customJson = value;
			}
		}
	}
}
