using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// 优惠计算服务: runs the handlers of a handler context over a copy of the basket, in their
    /// order: the before handlers (point exchange, manual, pass products, batch prices), the
    /// adjustable promotion handlers (each promotion through the pretreatment), then the after
    /// handlers (payment, whole-order, free and point-money discounts). The calculation is
    /// registered with DiscountController, so that it can be stopped by its session id.
    /// </summary>
    public class DiscountService
    {
        private static readonly DiscountService instance = new DiscountService();

        private DiscountService()
        {
        }

        public static DiscountService Instance
        {
            get { return instance; }
        }

        public virtual DiscountResult calculateWithRules(DiscountContext context, DiscountHandlerContext handlerContext)
        {
            DiscountController.Instance.AddContext(context);
            try
            {
                DiscountResult result = new DiscountResult(context, handlerContext);
                runHandlers(context, result, handlerContext.BeforeAdjustableHandlers);
                runHandlers(context, result, handlerContext.AdjustableHandlers);
                runHandlers(context, result, handlerContext.AfterAdjustableHandlers);
                new CouponPuncher(result).punch();
                return result;
            }
            finally
            {
                DiscountController.Instance.RemoveContext(context);
            }
        }

        private void runHandlers(DiscountContext context, DiscountResult result, List<DiscountHandler> handlers)
        {
            foreach (DiscountHandler handler in handlers)
            {
                checkStop(context);
                handler.calculate(result);
            }
        }

        /// <summary>
        /// Throws StopCalculateException once the calculation was stopped.
        /// </summary>
        public virtual void checkStop(DiscountContext context)
        {
            if (context.IsStopCalculate)
            {
                throw new StopCalculateException();
            }
        }

        /// <summary>
        /// The coupons of the given uids, for the context's merchant.
        /// </summary>
        public virtual IList<PromotionCoupon> getPromotionCoupons(DiscountContext context, IList<long> promotionCouponUids)
        {
            List<PromotionCoupon> coupons = new List<PromotionCoupon>();
            foreach (long uid in promotionCouponUids.Distinct())
            {
                coupons.AddRange(DataProviderManager.DataProvider.getPromotionCoupons(context.UserId, null, uid));
            }
            return coupons;
        }
    }
}
