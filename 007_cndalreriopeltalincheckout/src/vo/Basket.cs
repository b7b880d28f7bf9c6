/*
 * Wraps a list of basket items so checkout code can pass them as one object.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.domain;


namespace cn.dalrerio.peltalin.checkout.vo
{
	public class Basket
	{

		public virtual List<BasketItem> BasketItems
		{
			get
			{
				return basketItems;
			}
			set
			{
				this.basketItems = value;
			}
		}

		/// <summary>
		/// Starts as an empty list so items can be added at once, though the setter can still
		/// replace it with null.
		/// </summary>
		private List<BasketItem> basketItems = new List<BasketItem>();
	}

}
