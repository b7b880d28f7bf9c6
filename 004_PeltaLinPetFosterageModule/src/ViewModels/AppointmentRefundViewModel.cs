/*
 * Voids an appointment and unwinds what was paid for it, starting from DeleteAppointment. That
 * method runs in a fixed order: a production-status check, cancellation of group-buy and
 * third-party coupons, refund of third-party payments through RequestThirdPaymentRefundEvent, and
 * then deletion on the server and in the local store. Any failing step stops the run before the
 * server deletion. The coupon step can fill the shared localOrderNo field from a group-buy
 * payment, which changes how the later refund step chooses payments to refund. Results come back
 * as a bool plus a localized message, though a failed refund leaves the message empty.
 */
using PeltaLin.Domain.Objects;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.UIKit.Controls;
using PosTouch.DAL;
using System.Windows;
using PeltaLin.Domain.Events;
using System.Text;
using System;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// 预订单退款模型
    /// </summary>
    public class AppointmentRefundViewModel : Bindable
    {
        /// <summary>
        /// Zero makes DeleteAppointment return false at once; otherwise this value keys the server
        /// query, the batch coupon cancel and both deletions.
        /// </summary>
        private long AppointmentUid;
        /// <summary>
        /// May be empty; RefundCoupon can overwrite it with a group-buy payment's order number, and
        /// if it is still empty the refund step works payment by payment.
        /// </summary>
        private string localOrderNo;
        /// <summary>
        /// May be null or lack a uid, in which case CanDeleteAppointment queries the server
        /// instead; it also supplies the coupon usage logs.
        /// </summary>
        private AppointmentModel AppointmentModel;
        /// <summary>
        /// Payments recorded against the appointment; if this is null or empty, nothing is refunded
        /// and no group-buy coupon is cancelled.
        /// </summary>
        private IEnumerable<AppointmentPayment> AppointmentPayments;


        /// <summary>
        /// 初始化预订单退款模型类
        /// </summary>
        /// <param name="appointmentUid"></param>
        public AppointmentRefundViewModel(long appointmentUid, IEnumerable<AppointmentPayment> appointmentPayments, string localOrderNo, AppointmentModel appointmentModel)
        {
            AppointmentUid = appointmentUid;
            this.localOrderNo = localOrderNo;
            AppointmentPayments = appointmentPayments;
            AppointmentModel = appointmentModel;
        }

        /// <summary>
        /// 预约单退款
        /// </summary>
        /// <returns></returns>
        private bool ThirdPaymentRefundForAppointment()
        {
            // Starts true, so having no payments, or no matching third-party payment, counts as a
            // successful refund.
            bool result = true;
            if (AppointmentPayments?.Count() > 0)
            {
                // Without an appointment-level order number, every eligible payment is refunded
                // with its own order number and full amount, and the method returns inside this
                // block; with one, only a single payment is refunded below.
                if (string.IsNullOrEmpty(localOrderNo))
                {
                    //处理预订单没有单号的情况,通过循环匹配退单号 因已收退款成功 传总价
                    if (AppointmentPayments?.Any() == true)
                    {
                        foreach (var item in AppointmentPayments)
                        {
                            if (!string.IsNullOrWhiteSpace(item.localOrderNo))
                            {
                                if (!string.IsNullOrEmpty(item.localOrderNo))
                                {
                                    // Only positive amounts are refunded; zero or negative
                                    // payments are skipped rather than treated as failures.
                                    if (item.amount > 0)
                                    {
                                        // Payments with payMethodCode 7 or 4 are skipped on both
                                        // refund paths of this method.
                                        if (item?.payMethodCode != 7)
                                        {
                                            if (item?.payMethodCode != 4)
                                            {
                                                var eventArgs = new RequestThirdPaymentRefundArgs()
                                                {
                                                    LocalOrderNo = item.localOrderNo,
                                                    TotalAmount = item.amount
                                                };
                                                // The loop continues after a failure, so every
                                                // eligible payment is still attempted once result is
                                                // false.
                                                new RequestThirdPaymentRefundEvent().RaiseEvent(eventArgs);
                                                // IsSuccessful is nullable. A null or false result
                                                // counts as a failure, and one failed refund fails the
                                                // whole run.
                                                result = eventArgs.IsSuccessful == true ? result : false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        return result;
                    }
                }
                // The lookup matches on payMethod, while the exclusion below tests payMethodCode;
                // the first third-party method used by any appointment payment wins.
                var thirdPays = ObjectsContainer.GetObject<IPaymentRepository>().GetThirdPayments(true);
                //微信、支付宝支付
                var thirdPay = thirdPays?.FirstOrDefault(t => AppointmentPayments.Any(p => p.payMethod == t.PayMethodCode)); //微信
                if (thirdPay != null)
                {
                    // Takes the first payment with that method, so a second payment of the same
                    // method is not refunded here.
                    var payItem = AppointmentPayments.FirstOrDefault(t => t.payMethod == thirdPay.PayMethodCode);
                    if (payItem != null)
                    {
                        var totalAmount = payItem?.amount ?? 0; //退单总价
                        var no = payItem.localOrderNo;
                        // The payment's own order number is preferred, with the appointment-level
                        // one as the fallback, which is non-empty on this path.
                        if (string.IsNullOrEmpty(no))
                        {
                            no = localOrderNo; //退单号
                        }
                        // A missing order number or a zero amount skips the refund and leaves
                        // result true.
                        if (!string.IsNullOrEmpty(no) && totalAmount > 0)
                        {
                            if (payItem.payMethodCode != 7 && payItem.payMethodCode != 4)
                            {
                                var eventArgs = new RequestThirdPaymentRefundArgs()
                                {
                                    LocalOrderNo = no,
                                    TotalAmount = totalAmount
                                };
                                new RequestThirdPaymentRefundEvent().RaiseEvent(eventArgs);
                                // Evaluates to true only when IsSuccessful is true; false or null
                                // gives false.
                                result = eventArgs.IsSuccessful == true ? eventArgs.IsSuccessful.HasValue : false;
                            }
                        }
                    }
                }
                else
                {
                    // No third-party payment matched, so this is only logged and result stays
                    // true.
                    LoggerFactory.GetLogger().DebugAsync((string.Format("预订单退款失败；AppointmentUid={0}", this.AppointmentUid)));
                }
            }
            return result;
        }

        #region 优惠券处理
        /// <summary>
        /// 预约单作废优惠券
        /// </summary>
        private bool RefundCoupon(out string msg)
        {
            ThirdPartyCouponCancelV2ResponseModel response = default(ThirdPartyCouponCancelV2ResponseModel);

            #region 团购券
            msg = string.Empty;
            // A group-buy failure sets this false but does not stop the third-party coupon section
            // from running.
            var result = true; //能否继续作废预约单 只要操作了撤销抖音券等情况则不能作废

            //处理团购券退款
            bool isRefundCoupon = false; // 团购券
            AppointmentPayment model = null;
            if (AppointmentPayments?.Count() > 0)
            {
                // A payment with code -5000 is preferred over -5009, and at most one group-buy
                // payment is cancelled.
                if (AppointmentPayments.Any(o => o.payMethodCode == -5000 || o.payMethodCode == -5009))
                {
                    model = AppointmentPayments.FirstOrDefault(o => o.payMethodCode == -5000);
                    if (model == null)
                    {
                        model = AppointmentPayments.FirstOrDefault(o => o.payMethodCode == -5009);
                    }
                    isRefundCoupon = true;
                    // Filling the field here also switches the later refund step from per-payment
                    // refunds to the single third-party refund path.
                    if (string.IsNullOrWhiteSpace(localOrderNo))
                    {
                        localOrderNo = model.localOrderNo;
                    }
                }
            }

            if (isRefundCoupon && model != null)
            {
                var thirdPartyCouponServices = InstanceFactory.Current.GetInstance<IThirdPartyCouponServices>();
                string couponMsg = ""; //团购券撤销提示
                // Cancellation is keyed by the order number and the payment's method code as text;
                // the service fills couponMsg, but only a fixed message is shown.
                if (
                    !thirdPartyCouponServices.Cancel(new ThirdPartyCouponCancelV2RequestModel()
                    {
                        localOrderNo = localOrderNo,
                        payMethodCode = model.payMethodCode.ToString()
                    }, ref response, ref couponMsg))
                {
                    msg = LocalizeExtensions.Localize("团购券撤销失败！");

                    LoggerFactory.GetLogger().DebugAsync(string.Format("预订单RefundCoupon：团购券撤销失败！localOrderNo={0},payMethodCode={1}", localOrderNo, model.payMethodCode.ToString()));
                    // The failure is recorded but not returned yet, so the coupon usage logs are
                    // still processed before false comes back.
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            #endregion

            #region 抖音券
            // 抖音券退款
            if (AppointmentModel != null && AppointmentModel.promotionCouponCodeUseByAppointmentLogs != null && AppointmentModel.promotionCouponCodeUseByAppointmentLogs.Any())
            {
                if (AppointmentModel.createdDatetime != null && (AppointmentModel.createdDatetime.Value - DateTime.Now).TotalMilliseconds >= 60)
                {
                    ObjectsContainer.GetObject<IMessageController>().Alert(LocalizeExtensions.Localize("预订单作废失败，此预订单已核销抖音券，抖音平台不支持退券！"), LocalizeExtensions.Localize("提示"));
                }
                else
                {
                    // Only codes whose source type passes IsThridCoupon are collected here.
                    var codes = AppointmentModel.promotionCouponCodeUseByAppointmentLogs.Where(o => IsThridCoupon(o.promotionCouponCodeSourceType))?.Select(o => o.promotionCouponCode)?.ToList();
                    if (codes != null && codes.Any())
                    {
                        var thirdCouponServices = ObjectsContainer.GetObject<IThirdCouponServices>();
                        // The batch cancel is used only when every collected code starts with v2_
                        // and none repeats: [v2_a, v2_b] gives a set of 2 matching 2 codes, while
                        // [v2_a, x] or [v2_a, v2_a] gives 1 against 2 and falls back to one-by-one
                        // cancelling.
                        var lstV2Code = codes.Where(o => o.StartsWith("v2_"))?.ToList();
                        HashSet<string> hashSetV2Code = new HashSet<string>(lstV2Code);
                        if (hashSetV2Code != null && hashSetV2Code.Any() && hashSetV2Code.Count == codes.Count())
                        {
                            string err = "";
                            List<CancelCouponResult> cancelCouponResults = new List<CancelCouponResult>();
                            thirdCouponServices.CommonCancelCoupon(hashSetV2Code, AppointmentUid, out cancelCouponResults, out err);
                            // Success requires one successful result per distinct code; fewer
                            // reported successes fail the whole step.
                            if (cancelCouponResults.Where(o => o.cancelSuccess).Count() != hashSetV2Code.Count)
                            {
                                // Each failed code adds a line; when none are reported, the
                                // message is empty and the log falls back to the service's err
                                // text.
                                StringBuilder sb = new StringBuilder();
                                foreach (var item in cancelCouponResults.Where(o => !o.cancelSuccess))
                                {
                                    sb.AppendLine(string.Format(LocalizeExtensions.Localize("预订单优惠券（{0}）撤销失败：{1}"), item.code, item.desc == null ? string.Empty : item.desc));
                                }
                                result = false;
                                msg = sb.ToString();
                                LoggerFactory.GetLogger().DebugAsync(string.IsNullOrWhiteSpace(sb.ToString()) ? string.Format(LocalizeExtensions.Localize("预订单优惠券撤销失败，失败原因：{0}"), err) : sb.ToString());
                                return false;
                            }
                        }
                        else
                        {
                            // This path iterates every usage log, including codes outside the
                            // third-party source range, and stops at the first failed cancel
                            // without undoing earlier cancels.
                            foreach (var item in AppointmentModel.promotionCouponCodeUseByAppointmentLogs)
                            {
                                string errMsg = "";
                                if (!thirdCouponServices.CancelCoupon(item.promotionCouponCode, item.promotionCouponCodeSourceType, 1, out errMsg))
                                {
                                    result = false;
                                    msg = LocalizeExtensions.Localize("抖音券撤销失败！");
                                    LoggerFactory.GetLogger().DebugAsync(LocalizeExtensions.Localize("预订单优惠券作废失败，失败原因：") + errMsg);
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            return result;
        }

        /// <summary>
        /// 是否是三方优惠券
        /// </summary>
        /// <param name="couponSourceType"></param>
        /// <returns></returns>
        private bool IsThridCoupon(int couponSourceType)
        {
            // Source types 6001 to 6500 inclusive count as third-party: 6000 and 6501 return
            // false, while 6001 and 6500 return true.
            if (couponSourceType < 6001 ||
                couponSourceType > 6500)
            {
                return false;
            }

            return true;

        }
        #endregion

        #region 作废预订单
        /// <summary>
        /// 预订单作废校验
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CanDeleteAppointment(out string msg)
        {
            // Only the pet industry version checks production status; any other version passes
            // with an empty message.
            msg = string.Empty;
            // 宠物行业版本
            if (PosClientContext.IndustryVersion == IndustryVersion.XinFengPetIndustry)
            {
                var appointmentServices = ObjectsContainer.GetObject<IAppointmentServices>();
                var appointment = AppointmentModel;
                // 传参没有则去查询-服务器查询
                if (appointment == null || appointment.uid.GetValueOrDefault() == 0)
                {
                    // The server copy is used when the given model is missing or has no uid; if
                    // that query also returns null, voiding is allowed.
                    appointment = appointmentServices.QueryAppointmentDetail(AppointmentUid);
                }
                if (appointment != null)
                {
                    // 制作完成
                    if (appointment.produceStatus.GetValueOrDefault() == (int)ProduceStauts.ProduceFn)
                    {
                        // A missing produceStatus is compared as 0; only a match with the finished
                        // status blocks the void.
                        msg = LocalizeExtensions.Localize("该预订单已制作完成，不能作废！");
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// 预订单作废
        /// </summary>
        /// <returns></returns>
        internal bool DeleteAppointment(out string msg)
        {
            // Steps run in order and stop at the first failure, so the server record is removed
            // only after coupons are cancelled and payments refunded.
            msg = "";
            //根据uid执行预订单作废
            if (this.AppointmentUid == 0) return false;

            //预订单作废前的校验
            if (!CanDeleteAppointment(out msg)) return false; // 校验失败则不继续

            //预约单优惠券处理
            if (!RefundCoupon(out msg)) return false;

            //预约单退款
            if (!ThirdPaymentRefundForAppointment()) return false;

            //作废预约单
            var appointmentServices = ObjectsContainer.GetObject<IAppointmentServices>();
            var result = appointmentServices.DeleteAppomient(AppointmentUid, out msg);
            // A server reply saying the appointment is already deleted is treated as success, so
            // repeating the void still removes the local copy.
            if (result || (!result && !string.IsNullOrWhiteSpace(msg) && msg == "预约单处于删除状态，不能重复删除"))
            {
                msg = "";
                // msg is cleared before this, so callers see no error once the local record is
                // removed.
                AppointmentService.DeleteAppointmentByUId(AppointmentUid);
                
                return true;
            }
            else
            {
                // Any other server failure returns false with the server's msg.
                return false;
            }
        }
        #endregion
    }
}
