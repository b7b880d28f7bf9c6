using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Links a promotion rule to a customer category; uid and ruleUserId together make the match
	/// key.
	/// </summary>
	public class SyncPromotionRuleCustomerCategory : Entity {
	 /** uid */
        private Int64  _uid ;
	 /** 规则所属商户 */
        private Int64  _ruleUserId ;
	 /** 规则所属规则 */
        private Int64  _ruleUid ;
	 /** 客户用户ID */
        private Int64  _customerUserId ;
	 /** 客户类别UID */
        private Int64  _customerCategoryUid ;

	 /** uid	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：uid</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		[UniqueField]
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 规则所属商户	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：规则所属商户</pre> <pre>数据库表中的列名：rule_user_id </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		[UniqueField]
		public virtual Int64  ruleUserId
		{
			get {return  _ruleUserId;}
			set { this. _ruleUserId = value; }
		}
	 /** 规则所属规则	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：规则所属规则</pre> <pre>数据库表中的列名：rule_uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int64  ruleUid
		{
			get {return  _ruleUid;}
			set { this. _ruleUid = value; }
		}
	 /** 客户用户ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：客户用户ID</pre> <pre>数据库表中的列名：customer_user_id </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int64  customerUserId
		{
			get {return  _customerUserId;}
			set { this. _customerUserId = value; }
		}
	 /** 客户类别UID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：客户类别UID</pre> <pre>数据库表中的列名：customer_category_uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int64  customerCategoryUid
		{
			get {return  _customerCategoryUid;}
			set { this. _customerCategoryUid = value; }
		}
  	}
}
