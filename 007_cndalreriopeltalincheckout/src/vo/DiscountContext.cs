/*
 * Holds the settings for one discount calculation. These cover the basket and customer, sale type
 * and mode, switches for promotions, pass products and points, and whole-order price, discount and
 * deduction overrides. They also cover rounding, tax, service and tip rates, named extra rate
 * items, pay methods, limits, third-party discounts and a free-form PropertyBag. Each field starts
 * with a usable default, so a fresh context already holds an empty Basket, Customer, lists and
 * bag, plus a discount time cut to the minute. Most members are plain get/set properties. The few
 * methods either look up or upsert list entries, or report whether a whole-order override is
 * switched on.
 */
using PosCheckout;
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class DiscountContext
    {
        private DateTime discountDate;
        private string mode;
        /// <summary>
        /// sessionId and ruleScope start at 0 and are only stored and returned here.
        /// </summary>
        private long sessionId = 0;
        private int ruleScope = 0;
        private bool applyPassProduct;
        private bool applyCustomerPoint;
        /// <summary>
        /// freeDiscount, freeAll, isShareRounding and isContainsTaxFee all start false; nothing in
        /// this class reads them.
        /// </summary>
        private bool freeDiscount = false;
        private bool freeAll = false;
        private bool isShareRounding = false;
        private bool isContainsTaxFee = false;

        /// <summary>
        /// Tip rate and tip amount are non-nullable and start at 0.
        /// </summary>
        private decimal tipFeeRate;
        private decimal tipFee;

        /// <summary>
        /// Basket, Customer and PropertyBag are created up front, so their getters return an object
        /// even if nothing is assigned. The Basket and Customer setters can still replace them with
        /// any value, null included.
        /// </summary>
        private Basket basket = new Basket();
        private Customer customer = new Customer();
        private int userId = 0;
        private int rootUserId = 0;
        private SalesType salesType = SalesType.SALE;
        private SalesMode salesMode = SalesMode.retail;
        private PropertyBag propertyBag = new PropertyBag();
        /// <summary>
        /// The three whole-order overrides start null, and null means the override is off, as the
        /// isOpenEntire... checks at the end test.
        /// </summary>
        private decimal? entireDiscount;
        private decimal? entirePrice;
        private decimal? entireDeductAmount;
        private BasketItemDiscountMergeType mergeOrSplitType = BasketItemDiscountMergeType.MERGE;
        /// <summary>
        /// Promotions are on and pass products auto-match by default; the two "only" switches start
        /// off.
        /// </summary>
        private bool isUsePromotion = true;
        private bool isOnlyCustomer = false;
        private bool passProductShallAutoMatch = true;
        private List<long> excludeCustomerPassProductUids = new List<long>();
        private int passProductCalMethod = 0;
        private bool isOnlyPassProduct = false;
        private List<ExpectedCustomerPassProduct> expectedCustomerPassProducts = new List<ExpectedCustomerPassProduct>();
        private bool isStopCalculate = false;
        private bool applyPointExchangeProductAndMoneyRule = false;
        private RoundingType roundingType = RoundingType.NONE;
        /// <summary>
        /// Tax and service rates are nullable but start at 0, not null, so a caller that never sets
        /// them reads 0.
        /// </summary>
        private decimal? taxFeeRate = 0;
        private decimal? serviceFeeRate = 0;
        private IList<AdditionalRatePriceItem> additionalRatePriceItems = new List<AdditionalRatePriceItem>();
        private bool applyPointExchangeMoney;
        /// <summary>
        /// Two separate pay-method values: this raw string for balance-wipe limits and the list of
        /// Paymethod objects below. Nothing here keeps them in step.
        /// </summary>
        private string balanceWipeLimitPayMethods;
        private IList<Paymethod> paymethods = new List<Paymethod>();
        private List<PromotionLimit> promotionLimits = new List<PromotionLimit>();
        private List<CustomerPrivilegeLimit> customerPrivilegeLimits = new List<CustomerPrivilegeLimit>();

        /// <summary>
        /// expectedRule and the collections have setters and may be swapped out. discountCredential
        /// and propertyBag have getters only, so their instances last for the context's lifetime
        /// and only their contents change.
        /// </summary>
        private ExpectedMatchingRule expectedRule = new ExpectedMatchingRule();
        private DiscountCredential discountCredential = new DiscountCredential();

        private List<ThirdDiscount> thirdDiscounts = new List<ThirdDiscount>();

        /// <summary>
        /// Stamps the discount time from the current local clock. The DiscountDate setter does not
        /// truncate, so a value assigned later keeps its seconds.
        /// </summary>
        public DiscountContext()
        {
            DateTime now = System.DateTime.Now;

            // Rebuilding from parts drops seconds and milliseconds: 14:37:52.431 becomes 14:37:00
            // on the same day. The result has DateTimeKind.Unspecified, unlike DateTime.Now, which
            // is Local.
            discountDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
        }

        /// <summary>
        /// Scans thirdDiscounts in order and returns true at the first one whose hasComboGroupUid
        /// accepts the uid; an empty list gives false.
        /// </summary>
        public bool containComboOfThirdDiscount(long comboGroupUid)
        {

            foreach (ThirdDiscount discount in thirdDiscounts)
            {
                if (discount.hasComboGroupUid(comboGroupUid))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual bool IsUsePromotion
        {
            get
            {
                return isUsePromotion;
            }
            set
            {
                this.isUsePromotion = value;
            }
        }

        public virtual bool IsOnlyCustomer
        {
            get
            {
                return isOnlyCustomer;
            }
            set
            {
                this.isOnlyCustomer = value;
            }
        }

        public virtual bool IsOnlyPassProduct
        {
            get
            {
                return isOnlyPassProduct;
            }
            set
            {
                this.isOnlyPassProduct = value;
            }
        }

        public virtual string BalanceWipeLimitPayMethods
        {
            get
            {
                return balanceWipeLimitPayMethods;
            }
            set
            {
                this.balanceWipeLimitPayMethods = value;
            }
        }

        /// <summary>
        /// Returned as the live list, so callers add or remove uids on it directly.
        /// </summary>
        public List<long> ExcludeCustomerPassProductUids
        {
            get
            {
                return excludeCustomerPassProductUids;
            }
            set
            {
                this.excludeCustomerPassProductUids = value;
            }
        }

        public bool IsStopCalculate
        {
            get
            {
                return isStopCalculate;
            }
            set
            {
                this.isStopCalculate = value;
            }
        }

        public virtual int PassProductCalMethod
        {
            get
            {
                return passProductCalMethod;
            }
            set
            {
                passProductCalMethod = value;
            }
        }

        public virtual BasketItemDiscountMergeType MergeOrSplitType
        {
            get
            {
                return mergeOrSplitType;
            }
            set
            {
                this.mergeOrSplitType = value;
            }
        }

        public virtual int UserId
        {
            get
            {
                return userId;
            }
            set
            {
                this.userId = value;
            }

        }

        public virtual int RootUserId
        {
            get
            {
                return rootUserId;
            }
            set
            {
                this.rootUserId = value;
            }
        }

        public virtual Basket Basket
        {
            get
            {
                return basket;
            }
            set
            {
                this.basket = value;
            }
        }

        public virtual Customer Customer
        {
            get
            {

                return customer;
            }
            set
            {
                this.customer = value;
            }
        }

        public virtual bool ApplyPassProduct
        {
            get
            {
                return applyPassProduct;
            }
            set
            {
                this.applyPassProduct = value;
            }
        }

        public virtual bool ApplyCustomerPoint
        {
            get
            {
                return applyCustomerPoint;
            }
            set
            {
                this.applyCustomerPoint = value;
            }
        }

        public virtual decimal? EntireDiscount
        {
            get
            {
                return entireDiscount;
            }
            set
            {
                this.entireDiscount = value;
            }
        }

        public virtual decimal? EntirePrice
        {
            get
            {
                return entirePrice;
            }
            set
            {
                entirePrice = value;
            }
        }

        public virtual decimal? EntireDeductAmount
        {
            get
            {
                return entireDeductAmount;
            }
            set
            {
                this.entireDeductAmount = value;
            }
        }

        public virtual RoundingType RoundingType
        {
            get
            {
                return roundingType;
            }
            set
            {
                this.roundingType = value;
            }
        }

        public virtual decimal? TaxFeeRate
        {
            get
            {
                return taxFeeRate;
            }
            set
            {
                this.taxFeeRate = value;
            }
        }

        public virtual decimal? ServiceFeeRate
        {
            get
            {
                return serviceFeeRate;
            }
            set
            {
                this.serviceFeeRate = value;
            }
        }

        public virtual decimal TipFeeRate
        {
            get
            {
                return tipFeeRate;
            }
            set
            {
                this.tipFeeRate = value;
            }
        }

        public virtual decimal TipFee
        {
            get
            {
                return tipFee;
            }
            set
            {
                this.tipFee = value;
            }
        }

        public virtual DateTime DiscountDate
        {
            get
            {
                return discountDate;
            }
            set
            {
                this.discountDate = value;
            }
        }

        public virtual List<ExpectedCustomerPassProduct> ExpectedCustomerPassProducts
        {
            get
            {
                return expectedCustomerPassProducts;
            }
            set
            {
                this.expectedCustomerPassProducts = value;
            }
        }

        public virtual IList<AdditionalRatePriceItem> AdditionalRatePriceItems
        {
            get
            {
                return additionalRatePriceItems;
            }
            set
            {
                this.additionalRatePriceItems = value;
            }
        }

        /// <summary>
        /// Upserts a named rate. The first item whose Name matches additionalFeeName gets the new
        /// rate; if none matches, a new item with that name is appended. The rate is written even
        /// when it is null. Example: with an item "Service" at 5, calling with "SERVICE", 8 sets
        /// that item to 8 and adds nothing. Returns this so calls can be chained.
        /// </summary>
        public virtual DiscountContext setAdditionalRatePriceItem(string additionalFeeName, decimal? additionalFeeRate)
        {

            AdditionalRatePriceItem additionalRatePriceItem = null;
            foreach (AdditionalRatePriceItem item in additionalRatePriceItems)
            {
                // The match is ordinal and case-insensitive, and the loop stops at the first hit.
                // If two items differ only in case, only the earlier one is updated.
                if (item.Name.Equals(additionalFeeName, StringComparison.OrdinalIgnoreCase))
                {
                    additionalRatePriceItem = item;
                    break;
                }
            }

            // No match was found, so a new item is appended; a later call with the same name in
            // any case then updates it instead of adding another.
            if (additionalRatePriceItem == null)
            {
                additionalRatePriceItem = new AdditionalRatePriceItem();
                additionalRatePriceItem.Name = additionalFeeName;
                additionalRatePriceItems.Add(additionalRatePriceItem);
            }

            additionalRatePriceItem.Rate = additionalFeeRate;

            return this;
        }

        public virtual SalesMode SalesMode
        {
            get
            {
                return salesMode;
            }
            set
            {
                this.salesMode = value;
            }
        }

        public virtual SalesType SalesType
        {
            get
            {
                return salesType;
            }
            set
            {
                this.salesType = value;
            }
        }

        public virtual bool ApplyPointExchangeProductAndMoneyRule
        {
            get
            {
                return applyPointExchangeProductAndMoneyRule;
            }
            set
            {
                applyPointExchangeProductAndMoneyRule = value;
            }
        }

        public virtual bool ApplyPointExchangeMoney
        {
            get
            {
                return applyPointExchangeMoney;
            }
            set
            {
                this.applyPointExchangeMoney = value;
            }
        }

        public virtual DiscountCredential DiscountCredential
        {
            get
            {
                return discountCredential;
            }
        }

        public virtual PropertyBag PropertyBag
        {
            get
            {
                return propertyBag;
            }
        }

        public virtual bool PassProductShallAutoMatch
        {
            get
            {
                return passProductShallAutoMatch;
            }
            set
            {
                this.passProductShallAutoMatch = value;
            }
        }

        /// <summary>
        /// Kept apart from BalanceWipeLimitPayMethods; replacing this list does not touch that
        /// string.
        /// </summary>
        public virtual IList<Paymethod> Paymethods
        {
            get
            {
                return paymethods;
            }
            set
            {
                this.paymethods = value;
            }
        }
        public virtual string Mode
        {
            get
            {
                return mode;
            }
            set
            {
                this.mode = value;
            }
        }

        /// <summary>
        /// PromotionLimits and CustomerPrivilegeLimits start as empty lists and are returned live;
        /// the setter swaps the whole list.
        /// </summary>
        public List<PromotionLimit> PromotionLimits
        {
            get
            {
                return promotionLimits;
            }
            set
            {
                this.promotionLimits = value;
            }
        }

        public List<CustomerPrivilegeLimit> CustomerPrivilegeLimits
        {
            get
            {
                return customerPrivilegeLimits;
            }
            set
            {
                this.customerPrivilegeLimits = value;
            }
        }

        public ExpectedMatchingRule ExpectedRule
        {
            get
            {
                return expectedRule;
            }
            set
            {
                this.expectedRule = value;
            }
        }

        public long SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                sessionId = value;
            }
        }

        public int RuleScope
        {
            get
            {
                return ruleScope;
            }
            set
            {
                ruleScope = value;
            }
        }

        public bool FreeDiscount
        {
            get
            {
                return freeDiscount;
            }
            set
            {
                freeDiscount = value;
            }
        }

        public bool FreeAll
        {
            get
            {
                return freeAll;
            }
            set
            {
                freeAll = value;
            }
        }

        /// <summary>
        /// containComboOfThirdDiscount enumerates this list, so assigning null here makes that
        /// method throw.
        /// </summary>
        public List<ThirdDiscount> ThirdDiscounts
        {
            get
            {
                return thirdDiscounts;
            }
            set
            {
                thirdDiscounts = value;
            }
        }

        public bool IsShareRounding
        {
            get
            {
                return isShareRounding;
            }
            set
            {
                isShareRounding = value;
            }
        }

        public bool IsContainsTaxFee
        {
            get
            {
                return isContainsTaxFee;
            }
            set
            {
                isContainsTaxFee = value;
            }
        }

        /// <summary>
        /// Any value, zero included, turns the whole-order price override on; only null leaves it
        /// off.
        /// </summary>
        public virtual bool isOpenEntirePrice()
        {
            return entirePrice.HasValue;
        }

        /// <summary>
        /// Same test as isOpenEntirePrice: any non-null deduct amount counts as on.
        /// </summary>
        public virtual bool isOpenEntireDeductAmount()
        {
            return entireDeductAmount.HasValue;
        }

        /// <summary>
        /// A value of 100 is treated like no value: null or exactly 100 returns false, while 85 or
        /// 100.5 returns true. The comparison is numeric, so 100.00 also returns false.
        /// </summary>
        public virtual bool isOpenEntireDiscount()
        {
            return entireDiscount.HasValue && entireDiscount.Value.CompareTo(100) != 0;
        }
    }
}
