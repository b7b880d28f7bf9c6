/*
 * Names one grouping criterion, by category (0) or by tag (1), under the markup recommendation
 * rule given by ruleUid.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 加价推荐规则--分组选择标准
	/// </summary>
    public class SyncRecommenDationCriteriaGroup : Entity
	{
        public  long userId { get; set; }

        public  long uid { get; set; }

        public  long ruleUid { get; set; }

        /// <summary>
        /// 0 category 1 tag
        /// </summary>
        public  short criteriaType { get; set; }

        public  String groupName { get; set; }
	}
}
