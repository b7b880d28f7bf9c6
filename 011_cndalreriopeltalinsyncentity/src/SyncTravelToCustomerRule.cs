using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
	/// 公众号推文-订单回传规则
	/// </summary>
    public class SyncTravelToCustomerRule : Entity
	{
        /// <summary>
        /// 规则id
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 所属账户id
        /// </summary>
        [UniqueField]
        public long userId { get; set; }

        /// <summary>
        /// 启用状态：1.开启 2.关闭
        /// </summary>
        public short enabled { get; set; }

        /// <summary>
        /// 积分转换规则：1.实收金额按订单转换积分、2.指定商品按树量转换积分
        /// </summary>
        public int pointTransferRule { get; set; }

        /// <summary>
        /// 1.实收金额按订单转换积分转换规则：转换金额xx元=1积分、2.指定商品按数量转换积分规则：商品数量xx件=1积分
        /// </summary>
        public string pointTransferRuleParam { get; set; }

        /// <summary>
        /// 客户邀请文件本内容
        /// </summary>
        public string ticketInviteInfo { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createDatetime { get; set; }

        /// <summary>
        /// 系统更新时间
        /// </summary>
        public DateTime sysUpdatedDatetime { get; set; }

	}
}
