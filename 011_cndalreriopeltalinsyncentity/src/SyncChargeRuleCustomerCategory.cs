namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>收费规则限制会员授权</summary>
    public class SyncChargeRuleCustomerCategory : Entity
    {
        /// <summary>规则用户ID</summary>
        public int ruleUserId { get; set; }
        /// <summary>规则UID</summary>
        public long ruleUid { get; set; }
        /// <summary>会员分类UID</summary>
        public long customerCategoryUid { get; set; }
    }
}
