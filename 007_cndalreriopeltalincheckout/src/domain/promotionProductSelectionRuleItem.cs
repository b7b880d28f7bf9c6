/*
 * Holds one entry of a product selection rule, tied to its parent rule through
 * PromotionProductSelectionRuleUid. EntityType tells how EntityKey is read. IncludeType tells
 * whether the entry joins its sibling entries. Group separates mixed categories and products into
 * distinct sets. The class only stores these values and applies none of them.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 商品选择规则项
	/// </summary>
	public class PromotionProductSelectionRuleItem
	{

		/// <summary>
		/// 规则明细编码
		/// </summary>
		private long uid;

		/// <summary>
		/// 促销规则编码
		/// </summary>
		private long promotionProductSelectionRuleUid;

		/// <summary>
		/// 实体类型，分类或者商品
		/// </summary>
		private string entityType;

		/// <summary>
		/// 实体编码，实体类型为分类是编码为categoryUid，实体类型为商品是编码为productUid
		/// </summary>
		private long entityKey;

		/// <summary>
		/// 包括类型1或2， 1表示不和同级分类中其他enityType合并， 2表示和同级分类的其他enityType合并作为一组
		/// </summary>
		private int includeType;

		/// <summary>
		/// 多个不同组的实体类型分组，包含分类和商品合并在一起，但是可以通过分组将多个分类和商品区分开。
		/// </summary>
		private Nullable<int> group;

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


		public virtual long PromotionProductSelectionRuleUid
		{
			get
			{
				return promotionProductSelectionRuleUid;
			}
			set
			{
				this.promotionProductSelectionRuleUid = value;
			}
		}

		public virtual string EntityType
		{
			get
			{
				return entityType;
			}
			set
			{
				this.entityType = value;
			}
		}

		/// <summary>
		/// 实体主键包括商品编码和分类编码
		/// </summary>
		/// <returns></returns>
		public virtual long EntityKey
		{
			get
			{
				return entityKey;
			}
			set
			{
				this.entityKey = value;
			}
		}

		public virtual int IncludeType
		{
			get
			{
				return includeType;
			}
			set
			{
				this.includeType = value;
			}
		}

		/// <summary>
		/// Nullable, so an entry with no group set reads as null rather than 0.
		/// </summary>
		public virtual Nullable<int> Group
		{
			get
			{
				return group;
			}
			set
			{
				this.group = value;
			}
		}
	}
}
