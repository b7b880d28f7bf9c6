using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 排队叫号规则图片
	/// </summary>
    public class SyncQueueTableRuleImage : Entity
	{
        /// <summary>
        /// 所属用户Id
        /// </summary>
        public  long ruleUserId { get; set; }

        /// <summary>
        /// 规则Id
        /// </summary>
        public  long ruleUid { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public  String path { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public  int? orderIndex { get; set; }
	}
}
