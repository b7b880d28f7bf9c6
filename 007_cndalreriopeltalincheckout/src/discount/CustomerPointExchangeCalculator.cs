/*
 * Works out how many customer points a basket can use and how much money they deduct. It runs the
 * discount handlers registered for one discount flow over a fresh DiscountResult, then adds up the
 * point and point-money fields of each basket item's DiscountComposites. The handlers run twice.
 * The first run uses the customer's current Point and fills UsePoint, DeductMoney and the list of
 * items that used points. When TotalPoint is set and differs from Point, a second run uses Point
 * temporarily set to TotalPoint and fills MaxUsePoint and MaxDeductMoney. The second run changes
 * the shared Customer on the context and restores it afterwards, so it must follow the first run.
 */
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.process;
using cn.dalrerio.peltalin.checkout.vo;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.discount
{
    public class CustomerPointExchangeCalculator
    {
        /// <summary>
        /// Created eagerly and shared through Instance; the class keeps no per-call data in fields,
        /// so every call works only on its arguments.
        /// </summary>
        private static CustomerPointExchangeCalculator instance = new CustomerPointExchangeCalculator();

        private CustomerPointExchangeCalculator()
        {

        }

        public static CustomerPointExchangeCalculator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 获得客户积分抵扣结果（只获取可用的积分数和抵扣金额）
        /// </summary>
        /// <param name="discountModelType">当前折扣流程</param>
        /// <param name="context">折扣上下文</param>
        /// <returns>抵扣结果</returns>
        public CustomerPointUseResult getCustomerPointUseResult(DiscountModelType discountModelType, DiscountContext context)
        {
            CustomerPointUseResult customerPointUseResult = new CustomerPointUseResult();

            List<DiscountHandler> handlers = DiscountRegistrator.Instance.getDiscountHandlers(context, discountModelType);
            // With no handlers for this flow neither run happens, and the result is returned
            // exactly as constructed.
            if (handlers.Count <= 0)
            {
                return customerPointUseResult;
            }
            // 最大可用积分数
            calculateCusomterPoint(context, handlers, customerPointUseResult);
            // 顾客可用积分为0时，仍可用于满赠触发，顾客所有积分可用的情况下，需要抵扣
            calculateMaxCustomerPoint(context, handlers, customerPointUseResult);

            return customerPointUseResult;
        }

        /**
         * @Description: 计算客户积分抵消的金额
         * @param context
         * @param handlers
         */
        private void calculateMaxCustomerPoint(DiscountContext context, List<DiscountHandler> handlers, CustomerPointUseResult customerPointUseResult)
        {
            Customer customer = context.Customer;
            // Without a TotalPoint no maximum is computed, so the Max fields keep whatever the
            // first run left in them.
            if (null == customer.TotalPoint)
            {
                return;
            }

            // When the whole balance is already usable, the maximum equals the first run's
            // figures, so they are copied instead of running the handlers again.
            if (customer.TotalPoint.Equals(customer.Point))
            {
                customerPointUseResult.MaxUsePoint = customerPointUseResult.UsePoint;
                customerPointUseResult.MaxDeductMoney = customerPointUseResult.DeductMoney;
                return;
            }
            // Saves the current Point so the handlers can see the full balance and the customer
            // can be restored afterwards; the restore is not in a finally block, so an exception
            // from a handler leaves Point set to TotalPoint.
            decimal? point = customer.Point;
            customer.Point = customer.TotalPoint;

            // A new handler context and DiscountResult keep this run's composites apart from those
            // of the first run.
            DiscountHandlerContext discountHandlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            DiscountResult result = new DiscountResult(context, discountHandlerContext);
            foreach (DiscountHandler handler in handlers)
            {
                handler.calculate(result);
            }
            customer.Point = point;
            // Same summing as the first run, but matching items are not added to BasketItems, so
            // that list only reflects the current balance.
            foreach (BasketItem bi in result.DiscountBasketItems)
            {
                decimal deductMoney = 0;
                decimal usePoint = 0;
                foreach (DiscountComposite discountComposite in bi.DiscountComposites)
                {
                    deductMoney += discountComposite.MoneyFromCustomerPoint;
                    usePoint += discountComposite.CustomerPoint;

                }
                if (deductMoney != 0 || usePoint != 0)
                {
                    customerPointUseResult.MaxDeductMoney = customerPointUseResult.MaxDeductMoney + deductMoney;
                    customerPointUseResult.MaxUsePoint = customerPointUseResult.MaxUsePoint + usePoint;
                }
            }
        }


        /**
         * @Description: 计算客户积分使用抵免的金额
         * @param context
         * @param handlers
         */
        private void calculateCusomterPoint(DiscountContext context, List<DiscountHandler> handlers, CustomerPointUseResult customerPointUseResult)
        {

            // Builds a separate handler context and result from the same DiscountContext, so the
            // handlers start from the context's state and not from an earlier run.
            DiscountHandlerContext discountHandlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            DiscountResult result = new DiscountResult(context, discountHandlerContext);
            foreach (DiscountHandler handler in handlers)
            {
                handler.calculate(result);
            }
            // 没有任何折扣, 没有使用积分
            foreach (BasketItem bi in result.DiscountBasketItems)
            {
                decimal deductMoney = 0;
                decimal usePoint = 0;
                foreach (DiscountComposite discountComposite in bi.DiscountComposites)
                {
                    deductMoney += discountComposite.MoneyFromCustomerPoint;
                    usePoint += discountComposite.CustomerPoint;

                }
                // An item is counted only if some point use shows in its composites. For example,
                // composites with points 100 and 50 and money 1.00 and 0.50 add 150 points and
                // 1.50, and the item is listed once.
                if (deductMoney != 0 || usePoint != 0)
                {
                    customerPointUseResult.DeductMoney = customerPointUseResult.DeductMoney + deductMoney;
                    customerPointUseResult.UsePoint = customerPointUseResult.UsePoint + usePoint;
                    customerPointUseResult.BasketItems.Add(bi);
                }
            }
        }
    }
}
