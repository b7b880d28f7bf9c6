/*
 * Drives payment for an appointment deposit. The constructor fixes the amount due at the
 * appointment's prepaid amount. Initialising, selecting a payment, removing a payment and clearing
 * payments all reset PayableAmount to that Deposit instead of recalculating it. Selected payments
 * are kept in SelectedPayments without duplicates, and RequestPayAmount is cleared when the
 * payment set changes and capped to the unpaid deposit when the customer changes with a payment.
 * The order number and UId are created lazily and cached, and the appointment's ticket UId is
 * reused when it has one. Confirming the order writes the appointment through AppointmentService
 * as an update or an insert, while the discount, card, point, coupon, promotion and guide
 * overrides refuse or report zero.
 */
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Infrastructure.Data;
using PosTouch.DAL;
using PeltaLin.Infrastructure.Data.Log;
using System.Linq;
using PeltaLin.Domain;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// 预约预定金收款计算请求上下文-目前预约单支付无需请求后台预计算
    /// </summary>
    public class AppointmentDepositPaymentCaculateContext : PaymentCaculateContext
    {
        /// <summary>
        /// 存储订单Uid
        /// </summary>
        private long? _orderUId;

        /// <summary>
        /// 订单单号
        /// </summary>
        private string _orderSN;

        /// <summary>
        /// 预约单对象
        /// </summary>
        private AppointmentModel appointment;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="appointment">预约预定金信息</param>
        /// <param name="customer">会员对象</param>
        public AppointmentDepositPaymentCaculateContext(AppointmentModel appointment, Customer customer)
        {
            // The appointment is required because OrderUId, GetOriginalAmount and
            // OrderConfirmation read it later; customer is stored as given, even when null.
            if (appointment == null)
            {
                throw new ArgumentNullException("appointment");
            }
            this.appointment = appointment;
            Customer = customer;
            // PayableAmount and Deposit both start from the prepaid amount, while OrderAmount
            // carries the full appointment amount; e.g. a 300 appointment with 100 prepaid shows
            // 300 as the order and 100 as due.
            PayableAmount = appointment?.prepayAount ?? 0; //应该收(지불해야 되는 금액)
            OrderAmount = appointment?.appointAmount ?? 0;//订单金额(주문의 합창)
            Deposit = appointment?.prepayAount ?? 0; //预订金额(예약가격)
            // Marks the RefundtothePlatform and Exchange_Store_Credit payment methods as not
            // supported for this deposit context.
            NotSupportedPayments = new HashSet<int>() { (int)Domain.Constants.PaymentConstants.RefundtothePlatform, (int)Domain.Constants.PaymentConstants.Exchange_Store_Credit };
        }

        #region 重写基类
        /// <summary>
        /// 上下文类型名称
        /// </summary>
        public override string ContextTypeName
        {
            get
            {
                // A fixed literal equal to the class name, returned on every read.
                return "AppointmentDepositPaymentCaculateContext";
            }
        }

        /// <summary>
        /// 客户改变，重新计算
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="needRunPromotion"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ChangeCustomer(Customer customer, bool needRunPromotion, out string msg)
        {
            // Only swaps the customer: needRunPromotion is ignored and nothing is recalculated, so
            // this always succeeds with an empty message.
            msg = string.Empty;
            Customer = customer;
            return true;
        }

        /// <summary>
        /// 更新会员并且重新计算促销 非常重要
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="customer"></param>
        /// <param name="needRunPromotion"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ChangeCustomerWithPayment(IPayment payment, Customer customer, bool needRunPromotion, out string msg)
        {
            // With this class's ChangeCustomer the call always succeeds, so control reaches the
            // needRunPromotion check; false is passed so no promotion rerun happens inside it.
            if (!ChangeCustomer(customer, false, out msg))
            {
                return false;
            }
            if (needRunPromotion)
            {
                // The cap is taken from the fixed Deposit, not from PayableAmount; payment must be
                // non-null on this path because its BookAmount and PayMethodType are read.
                var totalPayable = Deposit;
                //当可收金额发生变化，那么就要重新设置RequestPayAmount,确保修改金额后可以马上计算权益卡折扣金额
                var alreadyPaid = GetPaidAmount(payment);
                // Worked example: Deposit 100 with 30 already paid leaves payable 70; a payment
                // booked at 50 keeps RequestPayAmount 50, and one booked at 90 is cut to 70.
                var payable = totalPayable - alreadyPaid;
                // Service payments keep their BookAmount even when it exceeds the unpaid
                // remainder.
                if (payable >= payment.BookAmount || payment.PayMethodType == PayMethodType.Service)
                {
                    RequestPayAmount = payment.BookAmount;
                }
                else
                {
                    RequestPayAmount = payable;
                }

                // Resets PayableAmount to Deposit and returns that result, which here is always
                // true.
                return OnPayableAmountChanged(payment, out msg);
            }
            // Without needRunPromotion the request amount is left as it was.
            return true;
        }

        /// <summary>
        /// 订单对象
        /// </summary>
        public Ticket Ticket { get; private set; }

        /// <summary>
        /// 订单Uid
        /// </summary>
        public override long OrderUId
        {
            get
            {
                // The first read decides the UId and caches it, so the same value is returned for
                // the life of this context.
                if (!_orderUId.HasValue)
                {
                    // An appointment that already has a ticket reuses that UId, and no order
                    // number is generated on this path.
                    if (appointment.ticketUid > 0)
                    {
                        _orderUId = appointment.ticketUid;
                    }
                    else
                    {
                        // The order number is generated before the new UId so that a freshly
                        // created order has both; GetOrderSN caches it for later calls.
                        GetOrderSN();
                        _orderUId = UIdGenerator.CreateNew();
                    }

                }
                return _orderUId.Value;
            }
        }

        /// <summary>
        /// 获取订单单号
        /// </summary>
        /// <returns></returns>
        public override string GetOrderSN()
        {
            // Asks TicketSNBuilder for a store order number only once; if it yields null or empty,
            // the next call asks again.
            if (string.IsNullOrEmpty(_orderSN))
            {
                _orderSN = TicketSNBuilder.GetStoreOrderSn();
            }
            return _orderSN;
        }

        /// <summary>
        /// 获取收款订单原始总金额
        /// </summary>
        /// <returns></returns>
        public override decimal GetOriginalAmount()
        {
            // Returns the full appointment amount, not the deposit that is actually being
            // collected.
            return appointment?.appointAmount ?? 0;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool InitOrderInfo(out string msg)
        {
            // Initialisation needs no server precalculation; it only sets PayableAmount to
            // Deposit.
            return OnPayableAmountChanged(null, out msg);
        }

        /// <summary>
        /// 可收款发生改变
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnPayableAmountChanged(IPayment payment, out string msg)
        {
            msg = string.Empty;
            // The payment argument is ignored and PayableAmount is pinned to the deposit, so
            // within this class it does not shrink as payments are added.
            PayableAmount = Deposit;
            return true;
        }

        /// <summary>
        /// 选择支付方式发生改变
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnSelectedPaymentsChanged(IPayment payment, out string msg)
        {
            msg = string.Empty;
            // Changing the payment set clears RequestPayAmount; unlike OnPaymentSelected, this
            // does not reset PayableAmount.
            RequestPayAmount = 0M;

            // The list is created on first use, so SelectedPayments is non-null after any of the
            // selection hooks.
            if (SelectedPayments == null)
            {
                SelectedPayments = new List<IPayment>();
            }

            // Contains keeps the list duplicate-free when the same payment is reported more than
            // once.
            if (!SelectedPayments.Contains(payment))
            {
                SelectedPayments.Add(payment);
            }

            return true;
        }

        /// <summary>
        /// 逐一进行收款的发生时候(주문 수금의 발생 시에)
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnPaymentSelected(IPayment payment, out string msg)
        {
            if (SelectedPayments == null)
            {
                SelectedPayments = new List<IPayment>();
            }

            // This is the same duplicate-free add as in OnSelectedPaymentsChanged, but
            // RequestPayAmount is kept and PayableAmount is reset afterwards.
            if (!SelectedPayments.Contains(payment))
            {
                SelectedPayments.Add(payment);
            }

            // msg comes from OnPayableAmountChanged, which sets it to empty.
            return OnPayableAmountChanged(payment, out msg);
        }

        /// <summary>
        /// 移除支付方式(결제 방식 제거)
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnRemovePayment(IPayment payment, out string msg)
        {
            msg = string.Empty;
            RequestPayAmount = 0M;

            if (SelectedPayments == null)
            {
                SelectedPayments = new List<IPayment>();
            }

            // Removing a payment that is not in the list does nothing; the deposit is then
            // restored as the payable amount.
            SelectedPayments.Remove(payment);

            return OnPayableAmountChanged(null, out msg);
        }

        /// <summary>
        /// 清除支付方式(결제 방식 제거)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnClearPayments(out string msg)
        {
            msg = string.Empty;
            RequestPayAmount = 0M;

            if (SelectedPayments == null)
            {
                SelectedPayments = new List<IPayment>();
            }

            // After clearing, the list stays allocated but empty, and PayableAmount returns to
            // Deposit.
            SelectedPayments.Clear();

            return OnPayableAmountChanged(null, out msg);
        }

        /// <summary>
        /// 接收订单(주문을받습니다)
        /// </summary>
        /// <returns></returns>
        public override bool OrderConfirmation(out string msg)
        {
            msg = "";
            // appointment.uid must have a value, since .Value throws on an empty nullable; an
            // existing appointment is updated, otherwise it is inserted, and success is reported
            // either way.
            if (AppointmentService.IsExist(appointment.uid.Value))
            {
                AppointmentService.ModifyAppointment(appointment);
            }
            else
            {
                AppointmentService.AddAppointment(appointment);
            }
            return true;
        }

        /// <summary>
        /// 订单完成前
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnCompletedBefore(out string msg)
        {
            // No pre-completion work is needed for a deposit, so completion always proceeds.
            msg = "";

            return true;
        }

        /// <summary>
        /// 订单完成(주문완료)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool OnCompleted(out string msg)
        {
            // Nothing is done on completion; the appointment is written only in OrderConfirmation.
            msg = "";
            return true;
        }

        /// <summary>
        /// 权益卡使用回滚
        /// </summary>
        public override void RestoreShoppingcartCustomerPrivilegeCards()
        {
        }

        /// <summary>
        /// 获取可用权益卡
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="selectPrivilegeCards"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool GetCanUsePrivilegeCards(IEnumerable<CustomerPrivilegeCard> selectPrivilegeCards, out IEnumerable<CustomerPrivilegeCard> canUsePrivilegeCards, out decimal usePrivilegeCardsDiscountMoney, out string msg)
        {
            // Privilege cards are refused outright: the out list is null rather than empty and the
            // discount is 0, so the false return must be checked before either is used.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用权益卡");
            canUsePrivilegeCards = null;
            usePrivilegeCardsDiscountMoney = 0;
            return false;
        }

        /// <summary>
        /// 计算权益卡优惠
        /// </summary>
        /// <param name="requestOrderAmount"></param>
        /// <param name="selectPrivilegeCards"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetUsePrivilegeCards(IEnumerable<CustomerPrivilegeCard> selectPrivilegeCards, out decimal usedPrivilegeCardsDiscountMoney, out string msg)
        {
            // Applying cards gets the same refusal, and no discount is recorded.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用权益卡");
            usedPrivilegeCardsDiscountMoney = 0;
            return false;
        }

        /// <summary>
        /// 计算整单价计算设置权益卡优惠等(无指定项目)
        /// </summary>
        /// <param name="requestOrderAmount"></param>
        /// <param name="usePrivilegeCardsDiscountMoney"></param>
        /// <returns></returns>
        public override bool SetRequestOrderAmount(decimal? amount, out string msg)
        {
            // Whole-order repricing is not allowed, so the requested amount is ignored.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用整单改价");
            return false;
        }

        /// <summary>
        /// 整单立减
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="usedPrivilegeCardsDiscountReductionAmount"></param>
        /// <returns></returns>
        public override bool SetReductionAmount(decimal reductionAmount, out string msg)
        {
            // A whole-order reduction is refused, and the amount due stays at the deposit.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用整单立减");
            return false;
        }

        /// <summary>
        /// 整单折扣
        /// </summary>
        /// <param name="discount"></param>
        /// <param name="deductionAmount"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetOrderDiscount(decimal discount, out decimal deductionAmount, out string msg)
        {
            // The order discount is refused with a zero deduction, which leaves the deposit amount
            // unchanged.
            msg = LocalizeExtensions.Localize("预约预定金不支持使用整单折扣");
            deductionAmount = 0;
            return false;
        }

        /// <summary>
        /// 获取可用预付卡
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="selectedPrepaidCards"></param>
        /// <param name="prepaidCardCosts"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool GetCanUsePrepaidCard(IPayment payment, IEnumerable<PrepaidCardDto> selectedPrepaidCards, out IEnumerable<PrepaidCardCost> prepaidCardCosts, out string msg)
        {
            // Prepaid cards are refused at both the query step and the apply step;
            // prepaidCardCosts is null on return.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用预付卡");
            prepaidCardCosts = null;
            return false;
        }

        /// <summary>
        /// 使用预付卡
        /// </summary>
        /// <param name="prepaidCardCosts"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetUsedPrepaidCards(IEnumerable<PrepaidCardCost> prepaidCardCosts, out string msg)
        {
            msg = LocalizeExtensions.Localize("预约预定金不允许使用预付卡");
            return false;
        }

        /// <summary>
        /// 刷新可用积分
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="point"></param>
        /// <param name="usePointAmount"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool RefreshUsePoint(ref decimal point, out decimal usePointAmount, out string msg)
        {
            // point is passed by ref but left untouched, and the point amount is 0.
            usePointAmount = 0;
            msg = LocalizeExtensions.Localize("预约预定金不支持使用积分");
            return false;
        }

        /// <summary>
        /// 使用固定积分
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="point"></param>
        /// <param name="usePointAmount"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetUsePoint(ref decimal point, out decimal usePointAmount, out string msg)
        {
            msg = LocalizeExtensions.Localize("预约预定金不支持使用积分");
            usePointAmount = 0;
            return false;
        }

        /// <summary>
        /// 通过会员积分获取金额
        /// </summary>
        /// <param name="userPoint"></param>
        /// <returns></returns>
        public override decimal GetExchangeMoneyByCustomerPoint(ref decimal usedPoint)
        {
            // No points convert to money here, so usedPoint stays as passed in and the result is
            // 0.
            return 0;
        }

        /// <summary>
        /// 获取最大最小可使用积分
        /// </summary>
        /// <param name="maxValue"></param>
        /// <param name="minValue"></param>
        public override void GetMaxMinUseCustomerPoint(out decimal maxValue, out decimal minValue)
        {
            // Gives an empty range of 0 to 0 for usable points.
            maxValue = 0; minValue = 0;
        }

        /// <summary>
        ///  获取可用购物卡
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="shoppingCardCosts"></param>
        /// <param name="canUseShoppingCardCosts"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool GetCanUseShoppingcard(IPayment payment, IEnumerable<ShoppingCardDto> shoppingCardCosts, out IEnumerable<ShoppingCardCost> canUseShoppingCardCosts, out string msg)
        {
            // Shopping cards are refused, and canUseShoppingCardCosts is null.
            msg = LocalizeExtensions.Localize("预约预定金不允许使用购物卡");
            canUseShoppingCardCosts = null;
            return false;
        }

        /// <summary>
        /// 使用购物卡
        /// </summary>
        /// <param name="shoppingCardCosts"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetUseShoppingcard(IPayment payment, IEnumerable<ShoppingCardDto> shoppingCardCosts, out string msg)
        {
            msg = LocalizeExtensions.Localize("预约预定金不支持使用购物卡");
            return false;
        }

        /// <summary>
        /// 优惠券数量
        /// </summary>
        public override int UseCouponCount
        {
            get
            {
                // No coupons apply to a deposit, so the count is fixed at 0.
                return 0;
            }
        }

        /// <summary>
        /// 计算优惠券折扣
        /// </summary>
        /// <param name="useCoupons"></param>
        /// <param name="msg"></param>
        public override bool SetUseCoupons(IEnumerable<CouponCost> couponCosts, out decimal usedCouponDiscountMoney, out string msg)
        {
            // Coupon discounts are refused with 0 applied.
            msg = LocalizeExtensions.Localize("预约预定金不支持使用优惠券");
            usedCouponDiscountMoney = 0;
            return false;
        }

        /// <summary>
        /// 获取无法使用优惠券原因
        /// </summary>
        /// <param name="couponCodes"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool GetUnusedCouponReasons(out IEnumerable<UnusedCoupon> couponCodes, out string msg)
        {
            // couponCodes is null, not an empty list, alongside the false result.
            couponCodes = null;
            msg = LocalizeExtensions.Localize("预约预定金不支持使用优惠券");
            return false;
        }

        /// <summary>
        /// 获取订单已优惠的促销规则(预约预定金不支持使用优惠券)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override IEnumerable<PromotionExpectedItemWrapper> GetEffectDiscountRules()
        {
            // Returns an empty list rather than null, so callers can enumerate it without a null
            // check.
            return new List<PromotionExpectedItemWrapper>();
        }

        /// <summary>
        /// 手动设置促销优惠规则可优惠金额
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool SetEffectDiscountRules(IEnumerable<PromotionExpectedItemWrapper> discounts, bool changed, out IEnumerable<PromotionExpectedItemWrapper> newDiscounts, out string msg)
        {
            // Manual promotion amounts are refused, and newDiscounts is null.
            newDiscounts = null;
            msg = LocalizeExtensions.Localize("预约预定金不支持设置促销");
            return false;
        }

        /// <summary>
        /// 云平台优惠券数据(预约预定金不支持使用优惠券)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool GetPeltaLinPayCouponInfo(out IEnumerable<PeltaLinPayCoupon> payCoupons)
        {
            // Returns false without setting any message; payCoupons is null.
            payCoupons = null;
            return false;
        }

        /// <summary>
        /// 获取非商品（即无条码）的项目金额合计
        /// </summary>
        /// <returns></returns>
        public override decimal GetPassProductAmount()
        {
            // Always reports 0 for the non-product item total.
            return 0;
        }

        public override bool SetSaleGuider(IEnumerable<SaleGuider> guiders, out string msg)
        {
            // Sale guiders cannot be assigned to a deposit payment.
            msg = LocalizeExtensions.Localize("预约预定金不支持设置导购");
            return false;
        }
        #endregion
    }
}
