using cn.dalrerio.peltalin.sync.mapping;
using System;
using cn.dalrerio.peltalin.common.constants;
using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Header of a scheduled price change; uid is its only [UniqueField].
    /// </summary>
    public class SyncProductPriceSchedule : Entity
    {

        /**    关联商品价格调价规则详情中的外键ID  */
        private Int32 _id;

        /**    唯一ID  */
        private Int64 _uid;

        /**    userId  */
        private Int32 _userId;

        /// <summary>
        /// Nullable BIGINT with no description in its getter.
        /// </summary>
        private Int64? _cashierUid;

        /**    方案执行时间  */
        private DateTime? _executionTime;

        /**    执行门店数量  */
        private Int32? _storeNum;

        /**    执行商品数量  */
        private Int32? _productNum;

        /**    备注  */
        private String _remark;

        /**    关联商品价格调价规则详情中的外键ID 	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：关联商品价格调价规则详情中的外键ID</pre> <pre>数据库表中的列名：id </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public virtual Int32 id
        {
            get { return _id; }
            set { this._id = value; }
        }

        /**    商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
        public virtual Int32 userId
        {
            get { return _userId; }
            set { this._userId = value; }
        }


        /**    唯一ID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：唯一ID</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        [UniqueField]
        public virtual Int64 uid
        {
            get { return _uid; }
            set { this._uid = value; }
        }

        /**    Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：cashier_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
        public virtual Int64? cashierUid
        {
            get { return _cashierUid; }
            set { this._cashierUid = value; }
        }

        /**    方案执行时间	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：方案执行时间</pre> <pre>数据库表中的列名：execution_time </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public virtual DateTime? executionTime
        {
            get { return _executionTime; }
            set { this._executionTime = value; }
        }

        /**    执行门店数量	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：执行门店数量</pre> <pre>数据库表中的列名：store_num </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public virtual Int32? storeNum
        {
            get { return _storeNum; }
            set { this._storeNum = value; }
        }

        /**    执行商品数量	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：执行商品数量</pre> <pre>数据库表中的列名：product_num </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public virtual Int32? productNum
        {
            get { return _productNum; }
            set { this._productNum = value; }
        }


        /**    备注	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：备注</pre> <pre>数据库表中的列名：remark </pre> <pre>数据库表中的列类型：VARCHAR</pre> */
        public virtual String remark
        {
            get { return _remark; }
            set { this._remark = value; }
        }
    }
}
