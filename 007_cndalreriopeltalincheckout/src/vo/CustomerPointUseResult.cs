/*
 * Holds the outcome of spending customer points: the points used, the money deducted, their
 * minimum and maximum bounds, and the basket items involved. Every amount is a nullable decimal
 * that starts at zero, and the item list starts empty. The setters accept any value and do not
 * check it against the bounds.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
	public class CustomerPointUseResult
	{
		public virtual IList<BasketItem> BasketItems
		{
			get
			{
				return basketItems;
			}
			set
			{
				basketItems = value;
			}
		}
		public virtual decimal? DeductMoney
		{
			get
			{
				return deductMoney;
			}
			set
			{
				deductMoney = value;
			}
		}
		public virtual decimal? UsePoint
		{
			get
			{
				return usePoint;
			}
			set
			{
				usePoint = value;
			}
		}
		public virtual decimal? MaxDeductMoney
		{
			get
			{
				return maxDeductMoney;
			}
			set
			{
				maxDeductMoney = value;
			}
		}
		public virtual decimal? MaxUsePoint
		{
			get
			{
				return maxUsePoint;
			}
			set
			{
				maxUsePoint = value;
			}
		}
		public virtual decimal? MinDeductMoney
		{
			get
			{
				return minDeductMoney;
			}
			set
			{
				minDeductMoney = value;
			}
		}
		public virtual decimal? MinUsePoint
		{
			get
			{
				return minUsePoint;
			}
			set
			{
				minUsePoint = value;
			}
		}

		/// <summary>
		/// These fields start at decimal.Zero instead of null, so reading them before any
		/// calculation gives 0. A setter can still assign null.
		/// </summary>
		private decimal? usePoint = decimal.Zero;
		private decimal? deductMoney = decimal.Zero;
		/// <summary>
		/// Declared as IList, so the setter accepts any list implementation or null.
		/// </summary>
		private IList<BasketItem> basketItems = new List<BasketItem>();
		private decimal? maxUsePoint = decimal.Zero;
		private decimal? maxDeductMoney = decimal.Zero;
		private decimal? minUsePoint = decimal.Zero;
		private decimal? minDeductMoney = decimal.Zero;
	}
}
