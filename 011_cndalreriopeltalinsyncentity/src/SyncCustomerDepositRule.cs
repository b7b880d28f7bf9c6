namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Deposit rule record as synced from the server. A null depositAmount means the amount is
    /// entered at the counter rather than fixed.
    /// </summary>
    public class SyncCustomerDepositRule : Entity
    {
        /// <summary>
        /// ID
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// VIP储值规则UID
        /// </summary>
        public long uid { get; set; }

        /// <summary>
        /// 商户ID
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 储值金额 null自定义
        /// </summary>
        public decimal? depositAmount { get; set; }


    }
}
