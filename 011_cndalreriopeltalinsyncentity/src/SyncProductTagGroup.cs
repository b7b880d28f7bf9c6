using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Product tag group matched on userId and uid together.
	/// </summary>
	public class SyncProductTagGroup : Entity {
	 /** 商户编号 */
        private Int32 _userId ;
	 /** 唯一ID */
        private Int64  _uid ;
	 /** 标签组名称 */
        private String  _name ;
	 /** 序号 */
        private Int32? _orderIndex;
	 /** 使用同步删除的TuU_Product表中的Data02标识删除标签 */
        private Int16 _groupType;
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
	 /** 标签组名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：标签组名称</pre> <pre>数据库表中的列名：name </pre> <pre>数据库表中的列类型：VARCHAR(16)</pre> */
		public virtual String  name
		{
			get {return  _name;}
			set { this. _name = value; }
		}
	 /** 序号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：序号</pre> <pre>数据库表中的列名：order_index </pre> <pre>数据库表中的列类型：INT(11)</pre> */
		public virtual Int32?  orderIndex
		{
			// Nullable sort order; VARCHAR(16) limits the group name.
			get {return  _orderIndex;}
			set { this. _orderIndex = value; }
		}
	 /** 使用同步删除的TuU_Product表中的Data02标识删除标签组	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：使用同步删除的TuU_Product表中的Data02标识删除标签组</pre> <pre>数据库表中的列名：group_type </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16  groupType
		{
			get {return  _groupType;}
			set { this. _groupType = value; }
		}
  	}
}
