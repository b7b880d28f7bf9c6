namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// SyncCancelProductOrder object for NHibernate mapped table '_product_cancel_product_order'.
	/// </summary>
	public class SyncCancelProductOrder : Entity
	{
		/// <summary>
		/// The order number is the only data; a row marks the order as cancelled.
		/// </summary>
		private string _orderNo;

        /// <summary>
        /// Virtual so the mapper can proxy it.
        /// </summary>
        public virtual string orderNo 
        { 
            get { return _orderNo; }
            set { _orderNo = value; } 
        }
    }
}
