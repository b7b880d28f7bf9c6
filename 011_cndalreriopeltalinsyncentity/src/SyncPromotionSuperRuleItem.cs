using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 综合促销明细
    /// </summary>
    public class SyncPromotionSuperRuleItem : Entity
    {
        /// <summary>
        /// uid is the unique field; superRuleUid points to the parent super rule.
        /// </summary>
        public  long userId { get; set; }
        
        [UniqueField]
        public  long uid { get; set; }
        
        public  long superRuleUid { get; set; }
        
        public  long promotionRuleUserId { get; set; }
        
        public  long promotionRuleUid { get; set; }
        
        /// <summary>
        /// 所属者包含范围 1:商品，2:分类，3:菜品属性，4:普通客户基础等级 6:权益卡基础等级
        /// </summary>
        public  short includeType { get; set; }
        
        /// <summary>
        /// 应用于，1:订单或者商品
        /// </summary>
        public  short levelType { get; set; }
        
        /// <summary>
        /// 规则类型 1:优惠 2:折扣 3:满赠 4:加价购
        /// </summary>
        public  short superType { get; set; }
    }
}
