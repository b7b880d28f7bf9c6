/*
 * Holds the discount credentials a checkout applies: coupons, cash coupons, shopping cards,
 * prepaid cards and customer privilege cards, each in its own list, plus flags saying whether cash
 * coupons and shopping cards are applied. The add methods append to a list and return this, so
 * calls can be chained. The get methods scan a list and return the first match or null. The uid
 * properties copy each list into a fresh list of ids, and the size methods count the matching
 * entries.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
	/// <summary>
	/// 促销优惠券、现金券、优惠码等凭证信息
	/// </summary>
	public class DiscountCredential
	{

		//优惠券

		private bool applyShoppingCard = false;
		/// <summary>
		/// Each list starts empty, so lookups and counts on a new instance return null, false or
		/// zero without any setup; the setters replace these lists outright.
		/// </summary>
		private List<Coupon> coupons = new List<Coupon>();
		private List<ShoppingCard> shoppingCards = new List<ShoppingCard>();
		private List<CashCoupon> cashCoupons = new List<CashCoupon>();
		private bool applyCashCoupon = false;
        private List<PrepaidCard> prepaidCards = new List<PrepaidCard>();
        private List<CustomerPrivilegeCard> customerPrivilegeCards = new List<CustomerPrivilegeCard>();


		/// <summary>
		/// Builds a new list on every read, one entry per coupon in list order with duplicates
		/// kept, so changing the returned list never touches the coupons.
		/// </summary>
		public virtual IList<long?> CouponUids
		{
			get
			{
				IList<long?> couponUids = new List<long?>();
				foreach (Coupon coupon in coupons)
				{
					couponUids.Add(coupon.PromotionCouponUid);
				}
				return couponUids;
			}
		}

        /// <summary>
        /// Linear scan that returns true at the first coupon with this promotion uid; an empty list
        /// gives false.
        /// </summary>
        public bool hasCoupon(long promotionCouponUid)
        {
            foreach (Coupon coupon in coupons)
            {
                if (coupon.PromotionCouponUid == promotionCouponUid)
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Returns the live list, so callers adding or removing through it change this credential
		/// directly.
		/// </summary>
		public virtual List<Coupon> Coupons
		{
			get
			{
				return coupons;
			}
			set
			{
				this.coupons = value;
			}
		}


		/// <summary>
		/// Same as the five-argument overload with no buy price and no source type.
		/// </summary>
		public virtual DiscountCredential addCouponCode(long couponUid, string couponCode, DateTime? expiredDate)
		{
			return addCouponCode(couponUid, couponCode, expiredDate, null, null);
		}

        /// <summary>
        /// Appends even when an equal coupon is already present; getCouponSize then counts both.
        /// </summary>
        public virtual DiscountCredential addCouponCode(long couponUid, string couponCode, DateTime? expiredDate, decimal? buyPrice, string sourceType)
		{
			Coupon coupon = new Coupon();
			coupon.Code = couponCode;
			coupon.PromotionCouponUid = couponUid;
			coupon.ExpiredDate = expiredDate;
			coupon.BuyPrice = buyPrice;
            coupon.SourceType = sourceType;

			coupons.Add(coupon);
			return this;
		}

		/// <summary>
		/// Removes at most one coupon, the first whose uid and code both match; nothing happens
		/// when none matches.
		/// </summary>
		public virtual DiscountCredential removeCouponCode(long couponUid, string couponCode)
		{

			foreach (Coupon coupon in coupons)
			{
				if (coupon.PromotionCouponUid == couponUid && coupon.Code.Equals(couponCode))
				{
					// Removing inside foreach works here only because the break right after leaves
					// the loop before the enumerator advances; without it the next iteration would
					// throw InvalidOperationException.
					coupons.Remove(coupon);
					break;
				}
			}

			return this;
		}


		//现金券
		public virtual List<CashCoupon> CashCoupons
		{
			get
			{
				return cashCoupons;
			}
			set
			{
				this.cashCoupons = value;
			}
		}

		/// <summary>
		/// Appends without a duplicate check and returns this for chaining.
		/// </summary>
		public virtual DiscountCredential addCashCouponCode(long cashCouponRuleUid, string code, DateTime? expiredDate)
		{

			CashCoupon cashCouponCode = new CashCoupon();
			cashCouponCode.Code = code;
			cashCouponCode.CashCouponRuleUid = cashCouponRuleUid;
			cashCouponCode.ExpiredDate = expiredDate;

			cashCoupons.Add(cashCouponCode);
			return this;
		}

		public virtual DiscountCredential removeCashCouponCode(long cashCouponRuleUid, string cashCouponCode)
		{

			foreach (CashCoupon coupon in cashCoupons)
			{
				// Both rule uid and code must match, and the same remove-then-break pattern keeps
				// the enumeration valid.
				if (coupon.CashCouponRuleUid == cashCouponRuleUid && coupon.Code.Equals(cashCouponCode))
				{
					cashCoupons.Remove(coupon);
					break;
				}
			}

			return this;
		}

		/// <summary>
		/// One entry per cash coupon in list order; the result is a copy.
		/// </summary>
		public virtual IList<long?> CashCouponRuleUids
		{
			get
			{
				IList<long?> cashCouponRuleUids = new List<long?>();
				foreach (CashCoupon cashCoupon in cashCoupons)
				{
					cashCouponRuleUids.Add(cashCoupon.CashCouponRuleUid);
				}
				return cashCouponRuleUids;
			}
		}

		/// <summary>
		/// Only stored here; nothing in this class reads it.
		/// </summary>
		public virtual bool ApplyCashCoupon
		{
			get
			{
				return applyCashCoupon;
			}
			set
			{
				this.applyCashCoupon = value;
			}
		}

		//购物卡
		public virtual DiscountCredential addShoppingCard(ShoppingCard shoppingCard)
		{
			shoppingCards.Add(shoppingCard);
			return this;
		}

		public virtual List<ShoppingCard> ShoppingCards
		{
			get
			{
				return shoppingCards;
			}
			set
			{
				this.shoppingCards = value;
			}
		}

		/// <summary>
		/// Returns the first card whose Uid matches, or null when none does.
		/// </summary>
		public virtual ShoppingCard getShoppingCard(long shoppingCardUid)
		{

			foreach (ShoppingCard shoppingCard in shoppingCards)
			{
				if (shoppingCard.Uid == shoppingCardUid)
				{
					return shoppingCard;
				}
			}

			return null;
		}

		/// <summary>
		/// Collects each card's ShoppingCardRuleUid, not its Uid, which getShoppingCard searches
		/// by.
		/// </summary>
		public virtual IList<long?> ShoppingCardRuleUids
		{
			get
			{
				IList<long?> shoppingCardUids = new List<long?>();
				foreach (ShoppingCard shoppingCard in shoppingCards)
				{
					shoppingCardUids.Add(shoppingCard.ShoppingCardRuleUid);
				}
				return shoppingCardUids;
			}
		}

		public virtual bool ApplyShoppingCard
		{
			get
			{
				return applyShoppingCard;
			}
			set
			{
				this.applyShoppingCard = value;
			}
		}

        //预付卡
        public virtual DiscountCredential addPrepaidCard(PrepaidCard prepaidCard)
        {
            prepaidCards.Add(prepaidCard);
            return this;
        }

        public virtual List<PrepaidCard> PrepaidCards
        {
            get
            {
                return prepaidCards;
            }
            set
            {
                this.prepaidCards = value;
            }
        }

        /// <summary>
        /// Returns the first prepaid card whose Uid matches, or null.
        /// </summary>
        public virtual PrepaidCard getPrepaidCard(long prepaidCardUid)
        {

            foreach (PrepaidCard prepaidCard in prepaidCards)
            {
                if (prepaidCard.Uid == prepaidCardUid)
                {
                    return prepaidCard;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects each card's RuleUid in order, duplicates included.
        /// </summary>
        public virtual IList<long?> PrepaidCardRuleUids
        {
            get
            {
                IList<long?> prepaidCardUids = new List<long?>();
                foreach (PrepaidCard prepaidCard in prepaidCards)
                {
                    prepaidCardUids.Add(prepaidCard.RuleUid);
                }
                return prepaidCardUids;
            }
        }

        //顾客权益卡

        public virtual DiscountCredential addCustomerPrivilegeCard(CustomerPrivilegeCard customerPrivilegeCard)
        {
            customerPrivilegeCards.Add(customerPrivilegeCard);
            return this;
        }

        public virtual List<CustomerPrivilegeCard> CustomerPrivilegeCards
        {
            get
            {
                return customerPrivilegeCards;
            }
            set
            {
                this.customerPrivilegeCards = value;
            }
        }

        /// <summary>
        /// Returns the first card whose uid matches, or null.
        /// </summary>
        public virtual CustomerPrivilegeCard getCustomerPrivilegeCard(long customerPrivilegeCardUid)
        {

            foreach (CustomerPrivilegeCard customerPrivilegeCard in customerPrivilegeCards)
            {
                if (customerPrivilegeCard.uid == customerPrivilegeCardUid)
                {
                    return customerPrivilegeCard;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the cards in list order and each card's items in order, returning the first item
        /// whose targetRuleUid equals the given rule uid, so an earlier card wins when two cover
        /// the same rule; null when none matches.
        /// </summary>
        public virtual CustomerPrivilegeCardItem getCustomerPrivilegeCardItem(long promotionRuleUid)
        {
            foreach (CustomerPrivilegeCard customerPrivilegeCard in customerPrivilegeCards)
            {
                foreach (CustomerPrivilegeCardItem customerPrivilegeCardItem in customerPrivilegeCard.items)
                {
                    if (customerPrivilegeCardItem.targetRuleUid == promotionRuleUid)
                    {
                        return customerPrivilegeCardItem;
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Counts coupons with this uid; after adding uid 5 twice and uid 7 once, getCouponSize(5)
        /// returns 2.
        /// </summary>
        public virtual int getCouponSize(long? promotionCouponUid)
        {
            int size = 0;

            foreach (Coupon coupon in coupons)
            {
                if (promotionCouponUid == coupon.PromotionCouponUid)
                {
                    size++;
                }
            }

            return size;
        }


        public virtual int getCashCouponSize(long? cashCouponRuleUid)
        {
            int size = 0;

            foreach (CashCoupon cashCoupon in cashCoupons)
            {
                // Equals on the nullable argument is used here instead of ==, so a null argument
                // matches no entry that holds a value.
                if (cashCouponRuleUid.Equals(cashCoupon.CashCouponRuleUid))
                {
                    size++;
                }
            }

            return size;
        }



    }

}
