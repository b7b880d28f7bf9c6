/*
 * Carries the outcome of matching scene marketing rules against the current basket. It holds one
 * item per rule, and each item pairs the rule with the basket items that satisfy it. Items starts
 * as an empty list.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
	/// <summary>
	/// 场景营销优惠匹配结果
	/// 
	/// <para>
	/// 确定在"本次"购物中可以使用场景营销哪些规则
	/// </para>
	/// </summary>
	public class SceneMarketingRuleMatchResult
	{
		private IList<SceneMarketingRuleMatchResultItem> items = new List<SceneMarketingRuleMatchResultItem>();

		public virtual IList<SceneMarketingRuleMatchResultItem> Items
		{
			get { return items; }
			set { items = value; }
		}

		public class SceneMarketingRuleMatchResultItem
		{
			/// <summary>
			/// Internal, so code in the same assembly can set these fields directly as well as
			/// through the properties.
			/// </summary>
			internal SceneMarketingRule sceneMarketingRule;

			/// <summary>
			/// 本次购物车已经选择的符合规则的商品
			/// 满足场景三个条件的情况下
			/// </summary>
			internal IList<BasketItem> basketItems;

			public virtual SceneMarketingRule SceneMarketingRule
			{
				get { return sceneMarketingRule; }
				set { sceneMarketingRule = value; }
			}

			public virtual IList<BasketItem> BasketItems
			{
				get { return basketItems; }
				set { basketItems = value; }
			}
		}
	}
}
