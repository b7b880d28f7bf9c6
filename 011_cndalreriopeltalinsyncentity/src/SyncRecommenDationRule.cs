/*
 * Holds a rule with a name and rule type, plus an optional range, time window, cron expression,
 * exclusion text, display location and content, and criteria type. None of its properties carries
 * [UniqueField].
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncRecommenDationRule : Entity
	{
		private int _userId;

		private long _uid;

		private string _name;

		private int _ruleType;

		public int? rangeType { get; set; }

		public int? showWithEmptyCart { get; set; }

		public DateTime? startDateTime { get; set; }

		public DateTime? endDateTime { get; set; }

		/// <summary>
		/// cronExpression and excludeDateTime are plain strings that nothing here parses or checks,
		/// and startDateTime or endDateTime may be null.
		/// </summary>
		public string cronExpression { get; set; }

		public string excludeDateTime { get; set; }

		public int? showLocation { get; set; }

		public string showContent { get; set; }

		public int? criteriaType { get; set; }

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

		public virtual string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public int ruleType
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
	}
}
