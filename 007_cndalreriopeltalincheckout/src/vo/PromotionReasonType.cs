/*
 * Reasons a promotion was not satisfied. Each carries Chinese Description text that can be read
 * through reflection for display. Values are implicit, so DateTime is 0 and PromotionScope is 9.
 */
using System.ComponentModel;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public enum PromotionReasonType
    {
        [Description("未在生效时间内")]
        DateTime,
        [Description("会员专享不满足")]
        ForCustomer,
        [Description("支付方式不满足")]
        Paymethod,
        [Description("促销模式活动不满足")]
        Mode,
        [Description("不可叠加使用")]
        Mutex,
        [Description("消费商品不满足")]
        BasketItem,
        [Description("消费金额未达到")]
        MoneyRequire,
        [Description("超出使用次数限制")]
        CountLimit,
        [Description("新会员专享不满足")]
        ForNewCustomer,
        [Description("促销范围不满足")]
        PromotionScope
    }
}
