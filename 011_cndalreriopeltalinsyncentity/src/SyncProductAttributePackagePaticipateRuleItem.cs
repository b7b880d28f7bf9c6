/*
 * Links a package participation rule to one promotion rule, each identified by an owner id plus a
 * uid.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品加料组参与规则
    /// </summary>
    public class SyncProductAttributePackagePaticipateRuleItem:Entity
    {
        /// <summary>
        /// No property in this class is tagged UniqueField.
        /// </summary>
        public  int id { get; set; }

        public  int ruleUserId { get; set; }

        public  long ruleUid { get; set; }

        /// <summary>
        /// 促销规则userId
        /// </summary>
        public  int promotionRuleUserId { get; set; }

        /// <summary>
        /// 促销规则uid
        /// </summary>
        public  long promotionRuleUid { get; set; }
    }
}
