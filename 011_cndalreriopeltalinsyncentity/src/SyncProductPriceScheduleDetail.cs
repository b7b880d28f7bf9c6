using cn.dalrerio.peltalin.sync.mapping;
using System;
using cn.dalrerio.peltalin.common.constants;
using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// One product line of a price schedule; matched on ruleUserId, ruleUid and productUid
    /// together, not on id.
    /// </summary>
    public class SyncProductPriceScheduleDetail : Entity
    {

        /**    规则所属的商户ID  */
        private Int32? _ruleUserId;

        /**    所属的价格敌方方案  */
        private Int64? _ruleUid;

        /**    方案上产品的UID  */
        private Int64? _productUid;

        /**    执行前的价格  */
        private Decimal? _oldSellPrice;

        /**    预设价格  */
        private Decimal? _presetPrice;
        /// <summary>
        /// Primary key per its getter, yet not part of the unique match used for syncing.
        /// </summary>
        private Int32 _id;


        /**    主键ID 	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：</pre> <pre>数据库表中的列名：id </pre> <pre>数据库表中的列类型：INT</pre> */
        public virtual Int32 id
        {
            get { return _id; }
            set { this._id = value; }
        }

        /**    规则所属的商户ID	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：规则所属的商户ID</pre> <pre>数据库表中的列名：rule_user_id </pre> <pre>数据库表中的列类型：INT</pre> */
        [UniqueField]
        public virtual Int32? ruleUserId
        {
            // All three unique members are nullable, so a null in any of them joins the match key
            // as null.
            get { return _ruleUserId; }
            set { this._ruleUserId = value; }
        }

        /**    所属的价格敌方方案	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：所属的价格敌方方案</pre> <pre>数据库表中的列名：rule_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
        [UniqueField]
        public virtual Int64? ruleUid
        {
            get { return _ruleUid; }
            set { this._ruleUid = value; }
        }

        /**    方案上产品的UID	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：方案上产品的UID</pre> <pre>数据库表中的列名：product_uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
        [UniqueField]
        public virtual Int64? productUid
        {
            get { return _productUid; }
            set { this._productUid = value; }
        }

        /**    执行前的价格	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：执行前的价格</pre> <pre>数据库表中的列名：old_sell_price </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
        public virtual Decimal? oldSellPrice
        {
            // Price before execution, kept so the change can be compared; DECIMAL(15,2).
            get { return _oldSellPrice; }
            set { this._oldSellPrice = value; }
        }

        /**    预设价格	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：预设价格</pre> <pre>数据库表中的列名：preset_price </pre> <pre>数据库表中的列类型：DECIMAL(15,2)</pre> */
        public virtual Decimal? presetPrice
        {
            // Price the schedule applies, with two decimal places per the column type.
            get { return _presetPrice; }
            set { this._presetPrice = value; }
        }

    }
}
