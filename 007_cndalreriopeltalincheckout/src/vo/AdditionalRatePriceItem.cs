/*
 * Pairs a name with an optional decimal rate; both start null, and the setters store any value
 * unchanged.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
	public class AdditionalRatePriceItem
	{
		public virtual decimal? Rate
		{
			get
			{
				return rate;
			}
			set
			{
				this.rate = value;
			}
		}
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		private string name;
		private decimal? rate;
	}

}
