/*
 * Links one promotion rule to one customer category by their uids, and gives the link its own uid;
 * it holds data only.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 促销优惠适用会员顾客分类
	/// </summary>
	public class PromotionRuleCustomerCategory
	{

		/// <summary>
		/// 促销优惠会员分类编号
		/// </summary>
		private long uid;

		/// <summary>
		/// 会员顾客分类编号
		/// </summary>
		private long customerCategoryUid;

		/// <summary>
		/// 促销优惠编号
		/// </summary>
		private long promotionRuleUid;


		public virtual long Uid
		{
			get
			{
				return uid;
			}
			set
			{
				this.uid = value;
			}
		}


		public virtual long CustomerCategoryUid
		{
			get
			{
				return customerCategoryUid;
			}
			set
			{
				this.customerCategoryUid = value;
			}
		}


		public virtual long PromotionRuleUid
		{
			get
			{
				return promotionRuleUid;
			}
			set
			{
				this.promotionRuleUid = value;
			}
		}

	}
}
