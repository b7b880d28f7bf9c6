using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 排队叫号规则赠送
	/// </summary>
    public class SyncQueueTableRuleGift : Entity
	{
        /// <summary>
        /// 规则userId
        /// </summary>
        public  long ruleUserId { get; set; }

        /// <summary>
        /// 规则uid
        /// </summary>
        public  long ruleUid { get; set; }

        /// <summary>
        /// 取餐等待时间
        /// </summary>
        public  int giftWaitingTime { get; set; }

        /// <summary>
        /// 优惠券类型，0:不赠送优惠券,1:代金券,2:兑换券,3:折扣券,4:商品券,5:积分商品兑换券,6:菜品优惠购买券，7计次商品兑换券，8会员权益码，9预充值卡主账户，99国补金额
        /// </summary>
        public  long giftType { get; set; }

        /// <summary>
        /// 优惠券活动所有者id
        /// </summary>
        public  long? giftUserId { get; set; }

        /// <summary>
        /// 优惠券活动 uid
        /// </summary>
        public  long? giftUid { get; set; }

        /// <summary>
        /// 商品兑换券需要的赠送数量
        /// </summary>
        public  decimal? giftQuantity { get; set; }
	}
}
