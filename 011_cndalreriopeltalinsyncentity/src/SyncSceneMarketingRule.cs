using cn.dalrerio.peltalin.sync.mapping;
using System;
using cn.dalrerio.peltalin.common.constants;
using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Synced marketing or care rule; uid is the only member marked [UniqueField], so it alone
    /// identifies a record when rows are matched.
    /// </summary>
    public class SyncSceneMarketingRule : Entity
    {

        /**    记录唯一标识	*/
        private Int64 _uid;


        /// <summary>
        /// No comment of its own; the getter's comment gives it as the merchant number.
        /// </summary>
        private Int32 _userId;


        /**    1=购物加赠  2=购物减价 3=积分加赠 4=积分折抵  5=RFM关怀营销  6=开单关怀营销  7=次数加赠  8=次数减价 9=会员周年关怀  10=客户自触发优惠券 11=扫码领更多消息通知优惠券 12=营销推送 13=扫码领更多-小程序订阅消息营销  14=扫码领更多-公众号模版消息营销  255才是自动   */
        private Int16 _marketingType;

        /**    购物数量/金额、购物积分/结单折抵积分  */
        private Decimal _requireValue;

        /**    RFM和开单 关怀天数  */
        private Int32? _limitDay;


        /**    营销规则开始时间  */
        private DateTime _startDatetime;


        /**    营销规则结束时间  */
        private DateTime _endDatetime;


        /**    cron表达式  */
        private String _cronExpression;


        /**    排除时间工作日类型  */
        private String _excludeDateTime;


        /**    创建时间	*/
        private DateTime _createDateTime;


        /**    双倍红包的数量	*/
        private Int16? _doubleReward;

        /**    是否启用	*/
        private Int16 _enable;

        /**    积分加赠: 一个周期内可参与的次数	*/
        private Int32? _customerCanUseTimes;

        /**    RFM营销的规则类型	*/
        private Int32? _ruleType;

        /**    RFM关怀 客户传来的规则ID	*/
        private Int32? _rfmRuleType;

        /**    RFM客户选择的范围值	*/
        private Int32? _rfmRegionType;

        /**    规则名称	*/
        private String _name;

        /// <summary>
        /// Per its getter, only the amount at which a spending reminder is sent, with no other
        /// meaning.
        /// </summary>
        private Decimal? _consumptionNotifyAmount;

        private Int32? _consumptionNotifyByWechat;

        private Int32? _consumptionNotifyBySms;

        private String _consumptionNotifySmsSignature;

        private String _consumptionSmsContent;

        private Int32? _rewardNotifyByWechat;

        private Int32? _rewardNotifyBySms;

        private String _rewardNotifySmsSignature;

        private String _rewardSmsContent;

        /**    是否全部门   0=非全部门 1=全部门	*/
        private Int16? _isIncludeAll;

        /**    limit_times  活动次数都使用该字段   */
        public Int16? forEShop { get; set; }

        /// <summary>
        /// Nullable like the other switches here, so null is a possible value as well as 0 or 1.
        /// </summary>
        public Int16? forRShop { get; set; }

        /**    0:使用优惠券 1:不使用优惠券  */
        public Int16? couponNotAllow { get; set; }

        /** 指定支付方式编号  */
        public String payMethodCode { get; set; }

        /** 抽奖中设置能领取的最大红包金额  */
        public Decimal? maxReward { get; set; }

        /** 1-单业务 2-多营销  */
        public Int32? limitTimesType { get; set; }

        /** 单门店最高限参加次数  */
        public Int64? limitTimes { get; set; }

        /** 单门店最高限参加次数  */
        public Int64? singleStoreLimitTimes { get; set; }


        /**    总参加次数  */
        public Int64? totalLimitTimes { get; set; }


        /**    折扣类型 不允许顾客折扣  */
        public Int16? customerDiscountNotAllow { get; set; }


        /**    折扣类型 不允许直接折扣  */
        public Int16? manualDiscountNotAllow { get; set; }

        /**    折扣类型 不允许整单折扣  */
        public Int16? entireDiscountNotAllow { get; set; }


        /**    记录唯一标识	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：记录唯一标识</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        [UniqueField]
        public virtual Int64 uid
        {
            // Plain pass-through; no validation, so any value including 0 is stored as given.
            get { return _uid; }
            set { this._uid = value; }
        }


        /**    商户编号	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：商户编号</pre> <pre>数据库表中的列名：user_id </pre> <pre>数据库表中的列类型：INT</pre> */
        public virtual Int32 userId
        {
            get { return _userId; }
            set { this._userId = value; }
        }


        /**    1=购物加赠  2=购物减价 3=积分加赠 4=积分折抵 255才是自动  	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：1=购物加赠  2=购物减价 3=积分加赠 4=积分折抵 255才是自动 </pre> <pre>数据库表中的列名：marketing_type </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public virtual Int16 marketingType
        {
            // The getter's comment lists codes 1 to 4 and 255, while the field's comment also
            // lists 5 to 14; both sets reach this same Int16.
            get { return _marketingType; }
            set { this._marketingType = value; }
        }

        /**    购物数量/金额、购物积分/结单折抵积分  	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：购物数量/金额、购物积分/结单折抵积分 </pre> <pre>数据库表中的列名：require_value </pre> <pre>数据库表中的列类型：DECIMAL(15,2) UNSIGNED</pre> */
        public virtual Decimal requireValue
        {
            // Held in DECIMAL(15,2) UNSIGNED, so it takes two decimal places and no negative
            // value.
            get { return _requireValue; }
            set { this._requireValue = value; }
        }

        /**    RFM和开单关怀天数	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：RFM和开单关怀天数 </pre> <pre>数据库表中的列名：limit_day </pre> <pre>数据库表中的列类型：INT</pre> */
        public virtual Int32? limitDay
        {
            // Null when the rule type carries no day count; per the field's comment only RFM and
            // order-opening care use it.
            get { return _limitDay; }
            set { this._limitDay = value; }
        }


        /**    营销规则开始时间	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：营销规则开始时间 </pre> <pre>数据库表中的列名：start_datetime </pre> <pre>数据库表中的列类型：DATETIME</pre> */
        public virtual DateTime startDatetime
        {
            // Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
            get { return _startDatetime; }
            set { this._startDatetime = value; }
        }


        /**    营销规则结束时间	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：营销规则结束时间 </pre> <pre>数据库表中的列名：end_datetime </pre> <pre>数据库表中的列类型：DATETIME</pre> */
        public virtual DateTime endDatetime
        {
            get { return _endDatetime; }
            set { this._endDatetime = value; }
        }


        /**    cron表达式	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：cron表达式 </pre> <pre>数据库表中的列名：cron_expression </pre> <pre>数据库表中的列类型：VARCHAR</pre> */
        public virtual String cronExpression
        {
            // Stored as text and not parsed here; its format is checked only where the rule is
            // run.
            get { return _cronExpression; }
            set { this._cronExpression = value; }
        }


        /**    排除时间工作日类型 	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：排除时间工作日类型 </pre> <pre>数据库表中的列名：exclude_datetime </pre> <pre>数据库表中的列类型：CHAR</pre> */
        public virtual String excludeDateTime
        {
            // Held in a CHAR column, so values may come back padded with trailing spaces.
            get { return _excludeDateTime; }
            set { this._excludeDateTime = value; }
        }


        /**    创建时间	 	 	@return DateTime <pre>java类型：java.util.Date </pre> <pre>java类型描述：创建时间</pre> <pre>数据库表中的列名：create_datetime </pre> <pre>数据库表中的列类型：DATETIME</pre> */
        public virtual DateTime createDateTime
        {
            get { return _createDateTime; }
            set { this._createDateTime = value; }
        }


        /**    双倍红包的数量	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：双倍红包数量</pre> <pre>数据库表中的列名：double_reward </pre> <pre>数据库表中的列类型：TINYINT</pre> */
        public virtual Int16? doubleReward
        {
            get { return _doubleReward; }
            set { this._doubleReward = value; }
        }


        /**    是否启用	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：是否启用</pre> <pre>数据库表中的列名：enable </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
        public virtual Int16 enable
        {
            // Int16 flag, not bool; callers compare it against numeric codes.
            get { return _enable; }
            set { this._enable = value; }
        }

        /**    积分加赠: 一个周期内可参与的次数	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：一个周期内可参与的次数</pre> <pre>数据库表中的列名：customer_can_use_times </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public Int32? CustomerCanUseTimes
        {
            // Cased with a capital C unlike the other members, so anything bound by member name
            // must use this exact spelling.
            get { return _customerCanUseTimes; }
            set { this._customerCanUseTimes = value; }
        }

        /**    RFM营销的规则类型	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：RFM营销的规则类型</pre> <pre>数据库表中的列名：rule_type </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public Int32? ruleType
        {
            get { return _ruleType; }
            set { this._ruleType = value; }
        }

        /**    RFM关怀 客户传来的规则ID	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：RFM关怀 客户传来的规则ID</pre> <pre>数据库表中的列名：rfm_rule_type </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public Int32? rfmRuleType
        {
            // A rule ID supplied by the customer, distinct from ruleType above.
            get { return _rfmRuleType; }
            set { this._rfmRuleType = value; }
        }

        /**    RFM客户选择的范围值	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：RFM客户选择的范围值 1,2,3,4,5,6,7,8,9</pre> <pre>数据库表中的列名：rfm_region_type </pre> <pre>数据库表中的列类型：INT(11)</pre> */
        public Int32? rfmRegionType
        {
            // Per its getter, the chosen range value is one of 1 to 9.
            get { return _rfmRegionType; }
            set { this._rfmRegionType = value; }
        }

        /**    规则名称	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：规则名称</pre> <pre>数据库表中的列名：name </pre> <pre>数据库表中的列类型：CHAR(32)</pre> */
        public String name
        {
            // Column is CHAR(32), so names beyond 32 characters do not fit.
            get { return _name; }
            set { this._name = value; }
        }

        /**    营销通知 消费提醒通知 消费
	规则中设置的达到多少金额可获得提醒 无其他意义	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：营销通知 消费提醒通知 消费
	规则中设置的达到多少金额可获得提醒 无其他意义</pre> <pre>数据库表中的列名：consumption_notify_amount </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Decimal? consumptionNotifyAmount
        {
            // Null means no amount was set for the reminder.
            get { return _consumptionNotifyAmount; }
            set { this._consumptionNotifyAmount = value; }
        }

        /**    1 通过微信推送
0 不通过微信推送	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：1 通过微信推送
0 不通过微信推送</pre> <pre>数据库表中的列名：consumption_notify_by_wechat </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int32? consumptionNotifyByWechat
        {
            // 1 pushes by WeChat, 0 does not; null is also possible.
            get { return _consumptionNotifyByWechat; }
            set { this._consumptionNotifyByWechat = value; }
        }

        /**    1 短信
0 不通过短信推送	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：1 短信
0 不通过短信推送</pre> <pre>数据库表中的列名：consumption_notify_by_sms </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int32? consumptionNotifyBySms
        {
            // 1 sends by SMS, 0 does not.
            get { return _consumptionNotifyBySms; }
            set { this._consumptionNotifyBySms = value; }
        }

        /**    short 1 营销启用的短信签名
0 系统默认短信签名	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：String 1 营销启用的短信签名
0 系统默认短信签名</pre> <pre>数据库表中的列名：consumption_notify_sms_signature </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public String consumptionNotifySmsSignature
        {
            // Per its getter, 1 selects the marketing signature and 0 the system default, even
            // though the type is String.
            get { return _consumptionNotifySmsSignature; }
            set { this._consumptionNotifySmsSignature = value; }
        }

        /**    消费营销短信模版	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：消费营销短信模版</pre> <pre>数据库表中的列名：consumption_sms_content </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public String consumptionSmsContent
        {
            get { return _consumptionSmsContent; }
            set { this._consumptionSmsContent = value; }
        }

        /**    红包领取通知 微信
1 通过
0 不通过	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：1 微信
1 通过
0 不通过</pre> <pre>数据库表中的列名：reward_notify_by_wechat </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int32? rewardNotifyByWechat
        {
            // 1 sends the reward notice by WeChat, 0 does not.
            get { return _rewardNotifyByWechat; }
            set { this._rewardNotifyByWechat = value; }
        }

        /**    短信短信
1 通过
0 不通过	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：1 短信短信
1 通过
0 不通过</pre> <pre>数据库表中的列名：reward_notify_by_sms </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int32? rewardNotifyBySms
        {
            // 1 sends the reward notice by SMS, 0 does not.
            get { return _rewardNotifyBySms; }
            set { this._rewardNotifyBySms = value; }
        }

        /**    短信签名	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：短信签名</pre> <pre>数据库表中的列名：reward_notify_sms_signature </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public String rewardNotifySmsSignature
        {
            get { return _rewardNotifySmsSignature; }
            set { this._rewardNotifySmsSignature = value; }
        }

        /**    红包短信	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：红包短信</pre> <pre>数据库表中的列名：reward_sms_content </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public String rewardSmsContent
        {
            get { return _rewardSmsContent; }
            set { this._rewardSmsContent = value; }
        }

        /**    是否全部门   0=非全部门 1=全部门	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：是否全部门</pre> <pre>数据库表中的列名：is_include_all </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int16? isIncludeAll
        {
            // 0 means not all departments and 1 means all departments; null leaves it unset.
            get { return _isIncludeAll; }
            set { this._isIncludeAll = value; }
        }

        /**  1 打开领取红包页面  2 打开自定义页面  3 打开指定小程序 	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：如果是自定义页面，就是自定义的URL链接</pre> <pre>数据库表中的列名：reward_miniApp_url_link </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public String rewardMiniAppUrlLink { get; set; }

        /** 自定义赠送金额的短信通知	 	 	@return Int16 <pre>java类型：java.lang.Short1:短信通知0:不短信通知java类型描述：自定义赠送金额的短信通知</pre> <pre>数据库表中的列名：approach_reward_notify_by_sms </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Int16? approachRewardNotifyBySms { get; set; }

        /** 自定义赠送金额  	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：自定义赠送金额</pre> <pre>数据库表中的列名：approach_reward_value </pre> <pre>数据库表中的列类型：NOT_FOUND</pre> */
        public Decimal? approachRewardValue { get; set; }
    }
}
