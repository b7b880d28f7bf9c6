// Stand-in for the POS client (PosTouch): the cashier's payment context. The cashier creates one per sale (or per
// deposit) and asks it for the payable amount and what the sale allows; each kind of sale overrides the members.
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.Domain.Objects
{
    public abstract class PaymentCaculateContext
    {
        public Customer Customer { get; set; }

        /// <summary>What is still to pay.</summary>
        public decimal PayableAmount { get; set; }

        public decimal OrderAmount { get; set; }

        public decimal Deposit { get; set; }

        /// <summary>Pay method codes this sale cannot be paid with.</summary>
        public HashSet<int> NotSupportedPayments { get; set; }

        /// <summary>What the cashier asks the chosen payment to take.</summary>
        public decimal RequestPayAmount { get; set; }

        public List<IPayment> SelectedPayments { get; set; }

        /// <summary>What the chosen payments other than `payment` already take.</summary>
        public decimal GetPaidAmount(IPayment payment)
        {
            return SelectedPayments == null ? 0m : SelectedPayments.Where(o => !ReferenceEquals(o, payment)).Sum(o => o.BookAmount);
        }

        public abstract string ContextTypeName { get; }

        public abstract bool ChangeCustomer(Customer customer, bool needRunPromotion, out string msg);

        public abstract bool ChangeCustomerWithPayment(IPayment payment, Customer customer, bool needRunPromotion, out string msg);

        public abstract long OrderUId { get; }

        public abstract string GetOrderSN();

        public abstract decimal GetOriginalAmount();

        public abstract bool InitOrderInfo(out string msg);

        public abstract bool OnPayableAmountChanged(IPayment payment, out string msg);

        public abstract bool OnSelectedPaymentsChanged(IPayment payment, out string msg);

        public abstract bool OnPaymentSelected(IPayment payment, out string msg);

        public abstract bool OnRemovePayment(IPayment payment, out string msg);

        public abstract bool OnClearPayments(out string msg);

        public abstract bool OrderConfirmation(out string msg);

        public abstract bool OnCompletedBefore(out string msg);

        public abstract bool OnCompleted(out string msg);

        public abstract void RestoreShoppingcartCustomerPrivilegeCards();

        public abstract bool GetCanUsePrivilegeCards(IEnumerable<CustomerPrivilegeCard> selectPrivilegeCards, out IEnumerable<CustomerPrivilegeCard> canUsePrivilegeCards, out decimal usePrivilegeCardsDiscountMoney, out string msg);

        public abstract bool SetUsePrivilegeCards(IEnumerable<CustomerPrivilegeCard> selectPrivilegeCards, out decimal usedPrivilegeCardsDiscountMoney, out string msg);

        public abstract bool SetRequestOrderAmount(decimal? amount, out string msg);

        public abstract bool SetReductionAmount(decimal reductionAmount, out string msg);

        public abstract bool SetOrderDiscount(decimal discount, out decimal deductionAmount, out string msg);

        public abstract bool GetCanUsePrepaidCard(IPayment payment, IEnumerable<PrepaidCardDto> selectedPrepaidCards, out IEnumerable<PrepaidCardCost> prepaidCardCosts, out string msg);

        public abstract bool SetUsedPrepaidCards(IEnumerable<PrepaidCardCost> prepaidCardCosts, out string msg);

        public abstract bool RefreshUsePoint(ref decimal point, out decimal usePointAmount, out string msg);

        public abstract bool SetUsePoint(ref decimal point, out decimal usePointAmount, out string msg);

        public abstract decimal GetExchangeMoneyByCustomerPoint(ref decimal usedPoint);

        public abstract void GetMaxMinUseCustomerPoint(out decimal maxValue, out decimal minValue);

        public abstract bool GetCanUseShoppingcard(IPayment payment, IEnumerable<ShoppingCardDto> shoppingCardCosts, out IEnumerable<ShoppingCardCost> canUseShoppingCardCosts, out string msg);

        public abstract bool SetUseShoppingcard(IPayment payment, IEnumerable<ShoppingCardDto> shoppingCardCosts, out string msg);

        public abstract int UseCouponCount { get; }

        public abstract bool SetUseCoupons(IEnumerable<CouponCost> couponCosts, out decimal usedCouponDiscountMoney, out string msg);

        public abstract bool GetUnusedCouponReasons(out IEnumerable<UnusedCoupon> couponCodes, out string msg);

        public abstract IEnumerable<PromotionExpectedItemWrapper> GetEffectDiscountRules();

        public abstract bool SetEffectDiscountRules(IEnumerable<PromotionExpectedItemWrapper> discounts, bool changed, out IEnumerable<PromotionExpectedItemWrapper> newDiscounts, out string msg);

        public abstract bool GetPeltaLinPayCouponInfo(out IEnumerable<PeltaLinPayCoupon> payCoupons);

        public abstract decimal GetPassProductAmount();

        public abstract bool SetSaleGuider(IEnumerable<SaleGuider> guiders, out string msg);
    }
}
