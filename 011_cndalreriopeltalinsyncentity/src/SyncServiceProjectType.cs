using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Service project type; uid is the [UniqueField].
	/// </summary>
	public class SyncServiceProjectType : Entity {
	 /** 标识 */
        private Int32  _id ;
	 /** 所属商户类型 */
        private Int32  _userId ;
	 /** 唯一标识 */
        private Int64  _uid ;
	 /** 启用或者关闭状态 */
        private Int32  _enable ;
	 /** 类型名称 */
        private String  _typeName ;
	 /** 序号 */
        private Int32  _order ;
	 /** 是否必填 */
        private Int16  _isRequired ;
  /*    标识	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：标识</pre> <pre>数据库表中的列名：id </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32  id
		{
			get {return  _id;}
			set { this. _id = value; }
		}
  /*    所属商户类型	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：所属商户类型</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 唯一标识	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一标识</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		[UniqueField]
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 启用或者关闭状态，0启用，1关闭	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：启用或者关闭状态，0启用，1关闭</pre> <pre>数据库表中的列名：enable </pre> <pre>数据库表中的列类型：INT(1)</pre> */
		public virtual Int32  enable
		{
			get {return  _enable;}
			set { this. _enable = value; }
		}
	 /** 类型名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：类型名称</pre> <pre>数据库表中的列名：type_name </pre> <pre>数据库表中的列类型：VARCHAR(32)</pre> */
		public virtual String  typeName
		{
			get {return  _typeName;}
			set { this. _typeName = value; }
		}
	 /** 序号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：序号</pre> <pre>数据库表中的列名：order </pre> <pre>数据库表中的列类型：INT</pre> */
		public virtual Int32  order
		{
			// Named order to match the column; that word is reserved in SQL and may need quoting.
			get {return  _order;}
			set { this. _order = value; }
		}
	 /** 是否必填 0 必填 1 非必填	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：是否必填
	0 必填
	1 非必填</pre> <pre>数据库表中的列名：is_required </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16  isRequired
		{
			get {return  _isRequired;}
			set { this. _isRequired = value; }
		}

        /**    Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：field_type </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        private Int16 _fieldType ;

		/// <summary>
		/// Field type with no described values.
		/// </summary>
		public virtual Int16 fieldType
		{
			get {return  _fieldType;}
			set { this. _fieldType = value; }
		}
  	}
}
