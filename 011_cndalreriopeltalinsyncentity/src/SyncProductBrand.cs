using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Product brand matched on userId plus uid.
	/// </summary>
	public class SyncProductBrand : Entity {
	 /** 商户编号 */
        private Int32  _userId ;
	 /** 唯一ID */
        private Int64  _uid ;
	 /** 品牌名称 */
        private String  _name ;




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
	 /** 品牌名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：品牌名称</pre> <pre>数据库表中的列名：name </pre> <pre>数据库表中的列类型：VARCHAR(32)</pre> */
		public virtual String  name
		{
			// VARCHAR(32), so brand names are limited to 32 characters.
			get {return  _name;}
			set { this. _name = value; }
		}
  	}
}
