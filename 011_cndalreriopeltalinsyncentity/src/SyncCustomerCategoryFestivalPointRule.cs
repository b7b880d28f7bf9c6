using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Festival point multiplier per customer category for a date range; uid is the [UniqueField].
	/// </summary>
	public class SyncCustomerCategoryFestivalPointRule : Entity {
		/** userId */
		private Int32?  _userId ;
		/** 唯一ID */
		private Int64?  _uid ;
		/** 客户类别ID */
		private Int64?  _categoryUid ;
		/** 倍数 */
		private Decimal?  _multiple ;
		/** 开始日期 */
		private DateTime?  _beginDate ;
		/** 结束日期 */
		private DateTime?  _endDate ;

  /*    userId	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：userId</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual Int32?  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 唯一ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一ID</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		[UniqueField]
		public virtual Int64?  uid
		{
			// Unique key is nullable; a record with no uid has no value to be matched on.
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 客户类别ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：客户类别ID</pre> <pre>数据库表中的列名：category_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		public virtual Int64?  categoryUid
		{
			get {return  _categoryUid;}
			set { this. _categoryUid = value; }
		}
	 /** 倍数	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：倍数</pre> <pre>数据库表中的列名：multiple </pre> <pre>数据库表中的列类型：DECIMAL(5,2)</pre> */
		public virtual Decimal?  multiple
		{
			get {return  _multiple;}
			set { this. _multiple = value; }
		}
	 /** 开始日期	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：开始日期</pre> <pre>数据库表中的列名：begin_date </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual DateTime?  beginDate
		{
			get {return  _beginDate;}
			set { this. _beginDate = value; }
		}
	 /** 结束日期	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：结束日期</pre> <pre>数据库表中的列名：end_date </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
		public virtual DateTime?  endDate
		{
			get {return  _endDate;}
			set { this. _endDate = value; }
		}
  	}
}
