/*
 * Holds a per-category rule with a rule type and two optional numbers as properties over private
 * fields on an Entity subclass.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncCategoryPointRule : Entity
	{
		private int _userId;

		private long _categoryUid;

		private int _ruleType;

		/// <summary>
		/// fixedPoint and sellPricePercent are both nullable, and nothing here ties either one to
		/// ruleType.
		/// </summary>
		private decimal? _fixedPoint;

		private decimal? _sellPricePercent;

		/// <summary>
		/// userId and categoryUid are the two properties in this class marked [UniqueField].
		/// </summary>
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
		public virtual long categoryUid
		{
			get
			{
				return _categoryUid;
			}
			set
			{
				_categoryUid = value;
			}
		}

		public virtual int ruleType
		{
			get
			{
				return _ruleType;
			}
			set
			{
				_ruleType = value;
			}
		}

		public virtual decimal? fixedPoint
		{
			get
			{
				return _fixedPoint;
			}
			set
			{
				_fixedPoint = value;
			}
		}

		public virtual decimal? sellPricePercent
		{
			get
			{
				return _sellPricePercent;
			}
			set
			{
				_sellPricePercent = value;
			}
		}
	}
}
