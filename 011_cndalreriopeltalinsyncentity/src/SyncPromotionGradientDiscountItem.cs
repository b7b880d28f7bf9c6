using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// One tier of a tiered discount, linked back by promotiongradientdiscountUid.
	/// </summary>
	public class SyncPromotionGradientDiscountItem : Entity {
	 /** 主键 */
        private Int64  _uid ;
	 /** 商户编号 */
        private Int32  _userId ;
	 /** 阶梯优惠规则，商户级别下的唯一编号 */
        private Int64  _promotiongradientdiscountUid ;
	 /** 门槛数量 */
        private Decimal  _requireQuantity ;
	 /** 折扣金额 */
        private Decimal  _discount ;
	 /** 抵扣金额 */
        private Decimal? _deductAmount;
	 /** 立减金额 */
        private Decimal? _specialAmount;

        /** 达到数量同时形成超出数量  */
        public Int16? overRequireQuantity { get; set; }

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
	 /** 阶梯优惠规则，商户级别下的唯一编号	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：阶梯优惠规则，商户级别下的唯一编号</pre> <pre>数据库表中的列名：promotiongradientdiscount_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64  promotiongradientdiscountUid
		{
			get {return  _promotiongradientdiscountUid;}
			set { this. _promotiongradientdiscountUid = value; }
		}
	 /** 门槛数量	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：门槛数量</pre> <pre>数据库表中的列名：require_quantity </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal  requireQuantity
		{
			get {return  _requireQuantity;}
			set { this. _requireQuantity = value; }
		}
	 /** 折扣金额	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：折扣金额</pre> <pre>数据库表中的列名：discount </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal  discount
		{
			get {return  _discount;}
			set { this. _discount = value; }
		}
	 /** 抵扣金额	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：抵扣金额</pre> <pre>数据库表中的列名：deduct_amount </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal?  deductAmount
		{
			get {return  _deductAmount;}
			set { this. _deductAmount = value; }
		}
	 /** 立减金额	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：立减金额</pre> <pre>数据库表中的列名：special_amount </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal?  specialAmount
		{
			get {return  _specialAmount;}
			set { this. _specialAmount = value; }
		}
  	}
}
