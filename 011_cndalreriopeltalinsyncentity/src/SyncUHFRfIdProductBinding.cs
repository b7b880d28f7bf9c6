namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Unlike SyncRfidProductBinding, no field here is marked unique, so the EPC may repeat.
    /// </summary>
    public class SyncUHFRfIdProductBinding: Entity
	{
        /// <summary>
        /// ID
        /// </summary>
        public long id { get; set; }        

        /// <summary>
        /// 商户账号ID
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 商品UID
        /// </summary>
        public long productUid { get; set; }

        /// <summary>
        /// 标签Epc编号
        /// </summary>
        public string rfidCardEpc { get; set; }

        /// <summary>
        /// 标签状态	
        /// </summary>
        public int rfidCardStatus { get; set; }
	}
}
