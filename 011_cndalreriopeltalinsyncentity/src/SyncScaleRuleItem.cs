using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 电子秤规则项
    /// </summary>
    public class SyncScaleRuleItem : Entity
    {
        /// <summary>
        /// 规则userId
        /// </summary>
        public long ruleUserId { get; set; }

        /// <summary>
        /// 规则uid
        /// </summary>
        public long ruleUid { get; set; }

        /// <summary>
        /// 类型为PRODUCT对应商品,CATEGORY对应分类
        /// </summary>
        public string entityType { get; set; }

        /// <summary>
        /// 选择范围（entityType限定商品ID或分类ID）
        /// </summary>
        public long entityKey { get; set; }

        /// <summary>
        /// 选择范围规则，1LIMIT限定范围，2EXCLUDE排除范围
        /// </summary>
        public int includeType { get; set; }
    }
}
