using cn.dalrerio.peltalin.sync.mapping;
using System;


using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Stock-movement remark option; it has no [UniqueField], even though it has a uid.
	/// </summary>
	public class SyncStockflowRemarksOption : Entity {
	 /** 商户编号 */
        private Int32  _userId ;
	 /** 唯一ID */
        private Int64  _uid ;
	 /** 内容 */
        private String  _content ;
	 /** 启用或停用 1 启用 0 停用 */
        private Int32  _enable ;
	 /** 创建时间 */
        private DateTime  _datetime ;
        /// <summary>
        /// Stock flow type with no described values.
        /// </summary>
        public Int32 stockFlowType { get; set; }

	 /** 商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT(11)</pre> */
		public virtual Int32  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 唯一ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一ID</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT(13)</pre> */
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 内容	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：内容</pre> <pre>数据库表中的列名：content </pre> <pre>数据库表中的列类型：VARCHAR(128)</pre> */
		public virtual String  content
		{
			// VARCHAR(128) column.
			get {return  _content;}
			set { this. _content = value; }
		}
	 /** 启用或停用 1 启用 0 停用	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：启用或停用 1 启用 0 停用</pre> <pre>数据库表中的列名：enable </pre> <pre>数据库表中的列类型：INT(11)</pre> */
		public virtual Int32  enable
		{
			get {return  _enable;}
			set { this. _enable = value; }
		}
	 /** 创建时间	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：创建时间</pre> <pre>数据库表中的列名：datetime </pre> <pre>数据库表中的列类型：DATETIME</pre> */
		public virtual DateTime  datetime
		{
			get {return  _datetime;}
			set { this. _datetime = value; }
		}
  	}
}
