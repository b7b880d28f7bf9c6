using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Customer tag group matched on userId plus uid together.
	/// </summary>
	public class SyncCustomerTagGroup : Entity {
	 /** 商户编号 */
        private Int32  _userId ;
	 /** 唯一ID */
        private Int64  _uid ;
	 /** 标签组名称 */
        private String  _name ;
	 /** 标签组类型，1=复选，2=单选 */
        private Int16?  _groupType ;
	 /** 标签组是否必填，1=必填 */
        private Int16?  _isRequired ;
	 /** 标签组显示序号 */
        private Int32?  _orderIndex ;


	 /** 商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
		[UniqueField]
		public virtual Int32  userId
		{
			get {return  _userId;}
			set { this. _userId = value; }
		}
	 /** 唯一ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一ID</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		[UniqueField]
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 标签组名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：标签组名称</pre> <pre>数据库表中的列名：name </pre> <pre>数据库表中的列类型：VARCHAR(32)</pre> */
		public virtual String  name
		{
			// VARCHAR(32), twice the product tag group's 16.
			get {return  _name;}
			set { this. _name = value; }
		}
	 /** 标签组显示序号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：标签组显示序号</pre> <pre>数据库表中的列名：order_index </pre> <pre>数据库表中的列类型：INT(8)</pre> */
		public virtual Int32?  orderIndex
		{
			get {return  _orderIndex;}
			set { this. _orderIndex = value; }
		}
	 /** 标签组类型，1=复选，2=单选	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：标签组类型，1=复选，2=单选</pre> <pre>数据库表中的列名：group_type </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16?  groupType
		{
			get {return  _groupType;}
			set { this. _groupType = value; }
		}
	 /** 标签组是否必填，1=必填	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：标签组是否必填，1=必填</pre> <pre>数据库表中的列名：is_required </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16?  isRequired
		{
			get {return  _isRequired;}
			set { this. _isRequired = value; }
		}
  	}
}
