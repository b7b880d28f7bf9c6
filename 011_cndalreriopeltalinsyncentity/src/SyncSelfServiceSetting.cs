using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Store self-ordering settings; uid alone is marked [UniqueField].
	/// </summary>
	public class SyncSelfServiceSetting : Entity {

	 /** 行唯一标识 */
        private Int64  _uid ;
	 /** 服务类型 */
        private Int16  _serviceMode ;
	 /** 点单类型 1-点单+下单 2-只下单 3-开台选座后下单 */
        private Int16?  _orderMode ;
	 /** 支付方式 1-下单顺序（先点单，再挂单，挂单后不能修改） 2-结单顺序（先开单，记账修改订单，结单付款） */
        private Int16?  _payMode ;
	 /** 开台选座费用（预留未启用） */
        private Decimal?  _seatsPrice ;
	 /** 自助点餐支持的支付方式 */
        private String  _payMethodOptionJson ;
	 /** 发送后厨打印机和label打印机 */
        private Int32?  _originOrderNumber ;
	 /** 呼叫服务铃选项 */
        private Int16?  _serviceBell ;
	 /** 需要微信登陆才允许自助点单 */
        private Int16?  _requireCustomerLogin ;
	 /** 自行添加菜品到购物车 */
        private Int16?  _selfAppend ;
	 /** 允许自助点单 1-允许 0-禁用 */
        private Int16?  _enableOrder ;
	 /** 允许桌台已开台用户继续点单 1-允许 0-禁用 */
        private Int16?  _enableDeskPay ;
	 /** 消费者点餐界面 底部显示”到收银台买单“ 按钮 1-允许 0-禁用 */
        private Int16?  _enableCashierPay ;
	 /** 自动答复服务触发后自动回复的消息标题 */
        private String  _autoReplyTitle ;
	 /** 自动答复消息内容，文本、jpg、jpeg、png，图文消息最多7篇 */
        private String  _autoReplyContent ;
	 /** 自动答复消息图片 */
        private String  _autoReplyImage ;

        /** 待支付后是否自动结单打印 */
        public Int16? autoClearAndCashier { get; set; }
        /** 支付完成后是否自动开新账单 */
        public Int16? autoCashierAndPrint { get; set; }
        /** 手机二维码显示类型，示例1-固定显示，2-门店大屏中显示 */
        public Int16? qrCodeMode { get; set; }

        /** 自动答复图片MediaID */
        public String autoReplyMediaId { get; set; }
        /** 自助点单支付顺序 1-先下单、先支付 */
        public Int16? paySequence { get; set; }
        /** 进入点餐页是否进行安全验证 */
        public Int16? orderVerify { get; set; }
        /** 走距离判断时关联团购，指定与门店的距离限制：距离小于等于100时允许走安全验证 */
        public Decimal? orderVerifyDistanceLimit { get; set; }
        /** 走动态码判断时需要获取到的codeNo */
        public String orderVerifyCode { get; set; }
        /** 主副屏点餐进入时需要先开通处 */
        public Int16? requireOpenTableForOrder { get; set; }
        /** 需要先开台的cron表达式 */
        public String requireOpenTableCronExpression { get; set; }
        /** 需要先开台的符合cron表达式排除的时间表达式 */
        public String requireOpenTableExcludeDateTime { get; set; }
	 /** 行唯一标识	 	 	@return Int64 <pre>java类型：java.lang.Long </pre> <pre>java类型描述：行唯一标识</pre> <pre>数据库表中的列名：uid </pre> <pre>数据库表中的列类型：BIGINT</pre> */
		[UniqueField]
		public virtual Int64  uid
		{
			get {return  _uid;}
			set { this. _uid = value; }
		}
	 /** 服务类型 	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：服务类型</pre> <pre>数据库表中的列名：service_mode </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16  serviceMode
		{
			get {return  _serviceMode;}
			set { this. _serviceMode = value; }
		}
	 /** 点单类型 1-点单+下单 2-只下单 3-开台选座后下单	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：点单类型 1-点单+下单 2-只下单 3-开台选座后下单</pre> <pre>数据库表中的列名：order_mode </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  orderMode
		{
			get {return  _orderMode;}
			set { this. _orderMode = value; }
		}
	 /** 支付方式 1-下单顺序（先点单，再挂单，挂单后不能修改） 2-结单顺序（先开单，记账修改订单，结单付款）	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：支付方式 1-下单顺序（先点单，再挂单，挂单后不能修改）
	2-结单顺序（先开单，记账修改订单，结单付款）</pre> <pre>数据库表中的列名：pay_mode </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  payMode
		{
			get {return  _payMode;}
			set { this. _payMode = value; }
		}
	 /** 开台选座费用（预留未启用）	 	 	@return Decimal <pre>java类型：java.math.BigDecimal </pre> <pre>java类型描述：开台选座费用（预留未启用）</pre> <pre>数据库表中的列名：seats_price </pre> <pre>数据库表中的列类型：DECIMAL(15,2) UNSIGNED</pre> */
		public virtual Decimal?  seatsPrice
		{
			get {return  _seatsPrice;}
			set { this. _seatsPrice = value; }
		}
	 /** 自助点餐支持的支付方式	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：自助点餐支持的支付方式</pre> <pre>数据库表中的列名：pay_method_option_json </pre> <pre>数据库表中的列类型：TEXT</pre> */
		public virtual String  payMethodOptionJson
		{
			get {return  _payMethodOptionJson;}
			set { this. _payMethodOptionJson = value; }
		}
	 /** 发送后厨打印机和label打印机	 	 	@return Int32 <pre>java类型：java.lang.Integer </pre> <pre>java类型描述：发送后厨打印机和label打印机</pre> <pre>数据库表中的列名：origin_order_number </pre> <pre>数据库表中的列类型：INT(4)</pre> */
		public virtual Int32?  originOrderNumber
		{
			get {return  _originOrderNumber;}
			set { this. _originOrderNumber = value; }
		}
	 /** 呼叫服务铃选项	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：呼叫服务铃选项</pre> <pre>数据库表中的列名：service_bell </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  serviceBell
		{
			get {return  _serviceBell;}
			set { this. _serviceBell = value; }
		}
	 /** 需要微信登陆才允许自助点单	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：需要微信登陆才允许自助点单 </pre> <pre>数据库表中的列名：require_customer_login </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16?  requireCustomerLogin
		{
			get {return  _requireCustomerLogin;}
			set { this. _requireCustomerLogin = value; }
		}
	 /** 自行添加菜品到购物车 上限50	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：自行添加菜品到购物车 上限50</pre> <pre>数据库表中的列名：self_append </pre> <pre>数据库表中的列类型：TINYINT(1)</pre> */
		public virtual Int16?  selfAppend
		{
			get {return  _selfAppend;}
			set { this. _selfAppend = value; }
		}
	 /** 允许自助点单 1-允许 0-禁用	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：允许自助点单  1-允许  0-禁用</pre> <pre>数据库表中的列名：enable_order </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  enableOrder
		{
			get {return  _enableOrder;}
			set { this. _enableOrder = value; }
		}
	 /** 允许桌台已开台用户继续点单 1-允许 0-禁用	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：允许桌台已开台用户继续点单   1-允许  0-禁用</pre> <pre>数据库表中的列名：enable_dest_pay </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  enableDeskPay
		{
			get {return  _enableDeskPay;}
			set { this. _enableDeskPay = value; }
		}
	 /** 消费者点餐界面 底部显示”到收银台买单“ 按钮 1-允许 0-禁用	 	 	@return Int16 <pre>java类型：java.lang.Short </pre> <pre>java类型描述：消费者点餐界面 底部显示”到收银台买单“ 按钮   1-允许  0-禁用</pre> <pre>数据库表中的列名：enable_cashier_pay </pre> <pre>数据库表中的列类型：TINYINT</pre> */
		public virtual Int16?  enableCashierPay
		{
			get {return  _enableCashierPay;}
			set { this. _enableCashierPay = value; }
		}
	 /** 自动答复服务触发后自动回复的消息标题	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：自动答复服务触发后自动回复的消息标题</pre> <pre>数据库表中的列名：auto_reply_title </pre> <pre>数据库表中的列类型：VARCHAR(32)</pre> */
		public virtual String  autoReplyTitle
		{
			get {return  _autoReplyTitle;}
			set { this. _autoReplyTitle = value; }
		}
	 /** 自动答复消息内容，文本、jpg、jpeg、png，图文消息最多7篇	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：自动答复消息内容，文本、jpg、jpeg、png，图文消息最多7篇</pre> <pre>数据库表中的列名：auto_reply_content </pre> <pre>数据库表中的列类型：VARCHAR(4096)</pre> */
		public virtual String  autoReplyContent
		{
			get {return  _autoReplyContent;}
			set { this. _autoReplyContent = value; }
		}
	 /** 自动答复消息图片	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：自动答复消息图片</pre> <pre>数据库表中的列名：auto_reply_image </pre> <pre>数据库表中的列类型：VARCHAR(1024)</pre> */
		public virtual String  autoReplyImage
		{
			get {return  _autoReplyImage;}
			set { this. _autoReplyImage = value; }
		}
  	}
}
