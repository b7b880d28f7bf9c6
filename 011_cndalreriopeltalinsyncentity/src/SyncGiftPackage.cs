using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Gift package; uid is the [UniqueField], and a nullable one.
	/// </summary>
	public class SyncGiftPackage : Entity {
	 /** 唯一ID */
        private Int64?  _uid ;
	 /** 商户编号 */
        private Int32?  _userId ;
	 /** 名称 */
        private String  _name ;
	 /** 售价 */
        private Decimal?  _sellPrice ;

        /** 开始时间 */
        public DateTime? startDatetime{get;set;}
        /** 结束时间 */
        public DateTime? endDatetime { get; set; }
	 /** 是否在r-Shop中显示 */
        private Int32? _showInRShop;

	 /** 唯一ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一ID</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		[UniqueField]
		public virtual Int64?  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32?  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：名称</pre> <pre>数据库表中的列名：name </pre> <pre>数据库表中的列类型：CHAR(32)</pre> */
		public virtual String  name
		{
			get {return  _name;}
			set { this. _name = value; }
		}
	 /** 售价	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：售价</pre> <pre>数据库表中的列名：sell_price </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal?  sellPrice
		{
			// Sell price, DECIMAL(15,2).
			get {return  _sellPrice;}
			set { this. _sellPrice = value; }
		}
	 /** 是否在r-Shop中显示 1-显示 0-不显示	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：是否在r-Shop中显示 1-显示 0-不显示</pre> <pre>数据库表中的列名：show_in_rshop </pre> <pre>数据库表中的列类型：BIT</pre> */
		public virtual Int32?  showInRShop
		{
			get {return  _showInRShop;}
			set { this. _showInRShop = value; }
		}
  	}
}
