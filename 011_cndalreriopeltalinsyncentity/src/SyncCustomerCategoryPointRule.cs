using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Point multipliers per customer category; uid is the [UniqueField].
	/// </summary>
	public class SyncCustomerCategoryPointRule : Entity {
	 /** 客户用户ID */
        private Int32? _userId;
	 /** 规则唯一标识 */
        private Int64?  _uid ;
	 /** 客户类别UID */
        private Int64?  _categoryUid ;
	 /** 普通积分比 */
        private Decimal?  _nomalMultiple ;
	 /** 生日积分比 */
        private Decimal?  _birthdayMultiple ;
	 /** 日期范围 */
        private Int32?  _dayRange ;

  /*    客户用户ID	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：客户用户ID 冗余字段</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int32?  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 规则唯一标识	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：规则唯一标识</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		[UniqueField]
		public virtual Int64?  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 客户类别UID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：客户类别UID</pre> <pre>数据库表中的列名：category_uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int64?  categoryUid
		{
			get {return  _categoryUid;}
			set { this. _categoryUid = value; }
		}
	 /** 普通积分比	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：普通积分比</pre> <pre>数据库表中的列名：nomal_multiple </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Decimal?  nomalMultiple
		{
			get {return  _nomalMultiple;}
			set { this. _nomalMultiple = value; }
		}
	 /** 生日积分比 	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：生日积分比</pre> <pre>数据库表中的列名：birthday_multiple </pre> <pre>数据库表中的列类型：DECIMAL(5,2)</pre> */
		public virtual Decimal?  birthdayMultiple
		{
			get {return  _birthdayMultiple;}
			set { this. _birthdayMultiple = value; }
		}
	 /** 日期范围	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：日期范围</pre> <pre>数据库表中的列名：day_range </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int32?  dayRange
		{
			get {return  _dayRange;}
			set { this. _dayRange = value; }
		}
  	}
}
