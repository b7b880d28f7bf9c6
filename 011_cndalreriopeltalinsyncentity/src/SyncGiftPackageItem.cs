using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// One gift in a package; no member is a [UniqueField].
	/// </summary>
	public class SyncGiftPackageItem : Entity {
	 /** 商户编号 */
        private Int32?  _userId ;
	 /** 优惠券礼包uid */
        private Int64  _giftPackageUid ;
	 /** 赠品类型 0 商品、1 优惠券、2 积分、3 次卡 4 储值卡 */
        private Int64  _giftType ;
	 /** 赠品用户ID */
        private Int64?  _giftUserId ;
	 /** 赠品编号 */
        private Int64?  _giftUid ;
	 /** 赠送数量 */
        private Decimal  _quantity ;

  /*    商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32?  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 优惠券礼包uid	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：优惠券礼包uid</pre> <pre>数据库表中的列名：gift_package_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64  giftPackageUid
		{
			get {return  _giftPackageUid;}
			set { this. _giftPackageUid = value; }
		}
	 /** 赠品类型 0 商品、1 优惠券、2 积分、3 次卡 4 储值卡 	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：赠品类型 0 商品、1 优惠券、2 积分、3 次卡 4 储值卡 </pre> <pre>数据库表中的列名：gift_type </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int64  giftType
		{
			get {return  _giftType;}
			set { this. _giftType = value; }
		}
	 /** 赠品用户ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：赠品用户ID</pre> <pre>数据库表中的列名：gift_user_id </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64?  giftUserId
		{
			get {return  _giftUserId;}
			set { this. _giftUserId = value; }
		}
	 /** 赠品编号	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：赠品编号</pre> <pre>数据库表中的列名：gift_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64?  giftUid
		{
			get {return  _giftUid;}
			set { this. _giftUid = value; }
		}
	 /** 赠送数量	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：赠送数量</pre> <pre>数据库表中的列名：quantity </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
		public virtual Decimal  quantity
		{
			get {return  _quantity;}
			set { this. _quantity = value; }
		}
  /*    赠品扩张设置 json 格式保存	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：gift_extend_setting </pre> <pre>数据库表中的列类型：TEXT</pre> */
		public virtual String  giftExtendSetting
		{
 // Auto-property with no backing field; extra gift settings kept as a JSON string.
 get; set; }
  	}
}
