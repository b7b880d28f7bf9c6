using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Tiered discount rule, one per promotion rule; its tiers are
	/// SyncPromotionGradientDiscountItem rows.
	/// </summary>
	public class SyncPromotionGradientDiscount : Entity {
	 /** 主键 */
        private Int64  _uid ;
	 /** 商户编号 */
        private Int32  _userId ;
	 /** 促销规则编号 */
        private Int64  _promotionRuleUid ;
	 /** 商品选择，未选择为空 */
        private Int64? _promotionProductSelectionRuleUid;
	 /** 折扣类型，1：优惠金额 2：税前售价 3：售价 */
        private Int16  _discountType ;
	 /** 阶梯优惠类型，1：商品数量 2：商品组合 3：商品总价 */
        private Int16 _preferentialType ;
	 /** 同商品适用次数 */
        private Int32? _limitSameProduct;
  /*    主键	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：主键</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		[UniqueField]
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
  /*    商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 促销规则编号	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：促销规则编号</pre> <pre>数据库表中的列名：promotion_rule_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64  promotionRuleUid
		{
			get {return  _promotionRuleUid;}
			set { this. _promotionRuleUid = value; }
		}
	 /** 商品选择，未选择为空	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：商品选择，未选择为空</pre> <pre>数据库表中的列名：promotion_product_selection_rule_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64?  promotionProductSelectionRuleUid
		{
			get {return  _promotionProductSelectionRuleUid;}
			set { this. _promotionProductSelectionRuleUid = value; }
		}
	 /** 折扣类型，1：优惠金额 2：税前售价 3：售价	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：折扣类型，1：优惠金额 2：税前售价 3：售价</pre> <pre>数据库表中的列名：discount_type </pre> <pre>数据库表中的列类型：TINYINT(4)</pre> */
		public virtual Int16  discountType
		{
			get {return  _discountType;}
			set { this. _discountType = value; }
		}
	 /** 阶梯优惠类型，1：商品数量 2：商品组合 3：商品总价	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：阶梯优惠类型，1：商品数量 2：商品组合 3：商品总价</pre> <pre>数据库表中的列名：preferential_type </pre> <pre>数据库表中的列类型：TINYINT(4)</pre> */
		public virtual Int16  preferentialType
		{
			get {return  _preferentialType;}
			set { this. _preferentialType = value; }
		}
	 /** 同商品适用次数	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：同商品适用次数</pre> <pre>数据库表中的列名：limit_same_product </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32?  limitSameProduct
		{
			get {return  _limitSameProduct;}
			set { this. _limitSameProduct = value; }
		}
 /*    	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：open_count_scope </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int16? openCountScope { get; set; }
  /*    	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：count_scope_selection_rule_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
        public Int64? countScopeSelectionRuleUid { get; set; }
  	}
}
