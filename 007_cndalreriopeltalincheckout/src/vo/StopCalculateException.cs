/*
 * Holds an exception type that carries no message or data, so only its type tells it apart. It
 * also holds PromotionReason, which links a promotion configuration to the type of reason it was
 * not applied and a message for it. When no message is given, the two-argument constructor takes
 * one from PromotionReasonTypeUtil, which maps each known reason type to a fixed text and any
 * other type to null.
 */
using System;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class StopCalculateException : Exception
    {
        public StopCalculateException()
        {
        }
    }

    public class PromotionReason
    {
        private PromotionRuleConfiguration configuration;
        private PromotionReasonType _type;
        private String reason;

        public PromotionReason(PromotionRuleConfiguration configuration, PromotionReasonType type)
        {
            this.configuration = configuration;
            this._type = type;
            // Reason is null for any type that PromotionReasonTypeUtil does not map.
            this.reason = PromotionReasonTypeUtil.getTypeReason(type);
        }

        public PromotionReason(PromotionRuleConfiguration configuration, PromotionReasonType type, String reason)
        {
            this.configuration = configuration;
            this._type = type;
            this.reason = reason;
        }

        /**
       * @return the configuration
       */
        public PromotionRuleConfiguration Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }

        /**
       * @return the type
       */
        public PromotionReasonType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /**
       * @return the reason
       */
        public String Reason
        {
            get { return reason; }
            set { reason = value; }
        }
    }

    public class PromotionReasonTypeUtil
    {
        /// <summary>
        /// Each listed enum value has a fixed message; unlisted values give null.
        /// </summary>
        public static String getTypeReason(PromotionReasonType type)
        {
            switch (type)
            {
                case PromotionReasonType.DateTime:
                    return "未在生效时间内";
                case PromotionReasonType.ForCustomer:
                    return "会员专享不满足";
                case PromotionReasonType.Paymethod:
                    return "支付方式不满足";
                case PromotionReasonType.Mode:
                    return "促销模式不满足";
                case PromotionReasonType.Mutex:
                    return "不可叠加使用";
                case PromotionReasonType.BasketItem:
                    return "消费商品不满足";
                case PromotionReasonType.MoneyRequire:
                    return "消费金额未达到";
                case PromotionReasonType.CountLimit:
                    return "超出使用次数限制";
                default:
                    return null;
            }
        }
    }

}
