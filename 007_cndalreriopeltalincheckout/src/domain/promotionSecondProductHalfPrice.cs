/*
 * Names one product, by uid, that takes part in a second-item half-price group.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 第二件半价商品
	/// </summary>
	public class PromotionSecondProductHalfPrice
	{
		/// <summary>
		/// 商品编码
		/// </summary>
		private long productUid;

		public virtual long ProductUid
		{
			get
			{
				return productUid;
			}
			set
			{
				this.productUid = value;
			}
		}
	}
}
