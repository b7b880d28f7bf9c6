namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// H5支付信息
    /// </summary>
    public class SyncPeltalinH5Pay : Entity
	{
        /// <summary>
        /// 交易号
        /// </summary>
        public string sn { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        public int? payMethodCode { get; set; }

        /// <summary>
        /// 支付类型名称
        /// </summary>
        public string payMethodName { get; set; } 

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal payAmount { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string comment { get; set; }
	}
}
