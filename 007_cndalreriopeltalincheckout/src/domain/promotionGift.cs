/*
 * Describes a gift promotion whose requirement side and gift side are stored as encoded strings
 * and decoded lazily on first read. The selection-rule uids and quantities come from the first
 * group of BasketSelectionAndCount and GiftSelectionAndCount. The item maps come from
 * BasketProductsAndCount and GiftProductsAndCount through BasketItemUtil, and the minimum
 * quantities come from those maps. Decoded values are cached in private fields, so the encoded
 * strings must be set before the first read; setting them later does not refresh the cache.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 赠品活动
	/// </summary>
	public class PromotionGift : PromotionRuleConfiguration
	{
		private string basketProductsAndCount;
		private string giftProductsAndCount;
		private Nullable<decimal> requireItemsQuorumQuantity;
		private Nullable<decimal> giftItemsQuorumQuantity;
		private string basketSelectionAndCount;
		private string giftSelectionAndCount;
		private Nullable<int> limitTimes;

		/// <summary>
		/// 类型 1、选择模式 2、传统模式
		/// </summary>
		public int Mode { get; set; }

		/// <summary>
		/// Caches behind RequireItems and GiftItems; null means the string has not been parsed yet.
		/// </summary>
		private IDictionary<long, decimal> requireItems;
		private IDictionary<long, decimal> giftItems;
		private Nullable<decimal> minRequireQuantity;
		private Nullable<decimal> minGiftQuantity;
		private Nullable<long> requireSelectionRuleUid;
		private Nullable<decimal> requireSelectionQuantity;
		private Nullable<long> giftSelectionRuleUid;
		private Nullable<decimal> giftSelectionQuantity;

		/**
		 * 赠送基于货架选择规则选择的商品
		 */
		private PromotionProductSelectionRule requireSelectionRule;
		private PromotionProductSelectionRule giftSelectionRule;

		public virtual PromotionProductSelectionRule RequireSelectionRule
		{
			get { return requireSelectionRule; }
			set { requireSelectionRule = value; }
		}
		public virtual PromotionProductSelectionRule GiftSelectionRule
		{
			get { return giftSelectionRule; }
			set { giftSelectionRule = value; }
		}

		/// <summary>
		/// Parses only while the cached uid is null. A string with no usable group leaves the uid
		/// null, so the next read parses again.
		/// </summary>
		public virtual Nullable<long> GiftSelectionRuleUid
		{
			get
			{
				if (giftSelectionRuleUid == null)
				{
					initGiftSelectionAndCount();
				}
				return giftSelectionRuleUid;
			}
		}

		public virtual Nullable<decimal> GiftSelectionQuantity
		{
			get
			{
				if (giftSelectionQuantity == null)
				{
					initGiftSelectionAndCount();
				}
				return giftSelectionQuantity;
			}
		}

		public virtual Nullable<long> RequireSelectionRuleUid
		{
			get
			{
				if (requireSelectionRuleUid != null)
				{
					return requireSelectionRuleUid;
				}
				initBasketSelectionAndCount();
				return requireSelectionRuleUid;
			}
		}

		public virtual Nullable<decimal> RequireSelectionQuantity
		{
			get
			{
				if (requireSelectionQuantity != null)
				{
					return requireSelectionQuantity;
				}
				initBasketSelectionAndCount();
				return requireSelectionQuantity;
			}
		}

		/// <summary>
		/// Uses only the first piece from splitting on '|', and that piece must split on ':' into
		/// at least two parts. A first piece of "12:3" gives rule uid 12 and quantity 3. The uid is
		/// assigned before the quantity is parsed. Convert.ToInt64 and decimal.Parse throw on text
		/// that is not a number, and decimal.Parse reads the quantity using the current culture.
		/// </summary>
		private void initGiftSelectionAndCount()
		{
			if (giftSelectionAndCount == null)
			{
				return;
			}
			var groups = StringHelperClass.Split(giftSelectionAndCount, "|", true);
			if (groups.Length == 0)
			{
				return;
			}


			var selectionAndCount = StringHelperClass.Split(groups[0], ":", true);

			if (selectionAndCount.Length <= 1)
			{
				return;
			}
			giftSelectionRuleUid = Convert.ToInt64(selectionAndCount[0]);
			giftSelectionQuantity = decimal.Parse(selectionAndCount[1]);
		}
		/// <summary>
		/// Same decoding as initGiftSelectionAndCount, applied to BasketSelectionAndCount to fill
		/// the requirement-side uid and quantity.
		/// </summary>
		private void initBasketSelectionAndCount()
		{
			if (basketSelectionAndCount == null)
			{
				return;
			}
			var groups = StringHelperClass.Split(basketSelectionAndCount, "|", true);
			if (groups.Length == 0)
			{
				return;
			}


			var selectionAndCount = StringHelperClass.Split(groups[0], ":", true);

			if (selectionAndCount.Length <= 1)
			{
				return;
			}
			requireSelectionRuleUid = Convert.ToInt64(selectionAndCount[0]);
			requireSelectionQuantity = decimal.Parse(selectionAndCount[1]);
		}

		/// <summary>
		/// The parsed map is cached on first read, so BasketProductsAndCount must be set before
		/// that read.
		/// </summary>
		public virtual IDictionary<long, decimal> RequireItems
		{
			get
			{
				if (requireItems == null)
				{
					requireItems = BasketItemUtil.parseProductAndCount(basketProductsAndCount);
				}
				return requireItems;
			}
		}

		public virtual IDictionary<long, decimal> GiftItems
		{
			get
			{
				if (giftItems == null)
				{
					giftItems = BasketItemUtil.parseProductAndCount(giftProductsAndCount);
				}
				return giftItems;
			}
		}

		/// <summary>
		/// Returns the smallest quantity in RequireItems; for example, quantities 2 and 1.5 give
		/// 1.5. An empty map gives null. Only non-null results are cached, so after a null result
		/// every later read scans the map again.
		/// </summary>
		public Nullable<decimal> MinRequireQuantity
		{
			get
			{
				if (minRequireQuantity != null)
				{
					return minRequireQuantity;
				}
				Nullable<decimal> minValue = null;
				foreach (var qty in RequireItems.Values)
				{
					if (minValue == null)
					{
						minValue = qty;
					}
					else if (qty.CompareTo(minValue) < 0)
					{
						minValue = qty;
					}
				}
				minRequireQuantity = minValue;
				return minRequireQuantity;
			}

		}

		/// <summary>
		/// Same scan as MinRequireQuantity, but over GiftItems.
		/// </summary>
		public Nullable<decimal> MinGiftQuantity
		{
			get
			{
				if (minGiftQuantity != null)
				{
					return minGiftQuantity;
				}
				Nullable<decimal> minValue = null;
				foreach (var qty in GiftItems.Values)
				{
					if (minValue == null)
					{
						minValue = qty;
					}
					else if (qty.CompareTo(minValue) < 0)
					{
						minValue = qty;
					}
				}
				minGiftQuantity = minValue;
				return minGiftQuantity;
			}
		}


		public virtual string BasketProductsAndCount
		{
			get
			{
				return basketProductsAndCount;
			}
			set
			{
				this.basketProductsAndCount = value;
			}
		}

		public virtual string GiftProductsAndCount
		{
			get
			{
				return giftProductsAndCount;
			}
			set
			{
				this.giftProductsAndCount = value;
			}
		}

		public virtual Nullable<decimal> RequireItemsQuorumQuantity
		{
			get
			{
				return requireItemsQuorumQuantity;
			}
			set
			{
				this.requireItemsQuorumQuantity = value;
			}
		}

		public virtual Nullable<decimal> GiftItemsQuorumQuantity
		{
			get
			{
				return giftItemsQuorumQuantity;
			}
			set
			{
				this.giftItemsQuorumQuantity = value;
			}
		}

		public virtual string BasketSelectionAndCount
		{
			get
			{
				return this.basketSelectionAndCount;
			}
			set
			{
				this.basketSelectionAndCount = value;
			}
		}

		public virtual string GiftSelectionAndCount
		{
			get
			{
				return this.giftSelectionAndCount;
			}
			set
			{
				this.giftSelectionAndCount = value;
			}
		}

		/// <summary>
		/// 活动被使用的次数
		/// </summary>
		public virtual Nullable<int> LimitTimes
		{
			get
			{
				return limitTimes;
			}
			set
			{
				limitTimes = value;
			}
		}

		/// <summary>
		/// A null LimitTimes means no cap and is reported as Int32.MaxValue.
		/// </summary>
		public override int couponToTimes()
		{
			return limitTimes ?? Int32.MaxValue;
		}
	}
}
