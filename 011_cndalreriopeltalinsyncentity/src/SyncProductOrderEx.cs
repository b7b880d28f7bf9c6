using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	///     订单额外数据，避免频繁修改订单
	/// </summary>
    public class SyncProductOrderEx : Entity
	{
		/// <summary>
		/// Only the order number is kept here, so extra order data can change without changing the
		/// order itself.
		/// </summary>
		private String _orderNo;

		/// <summary>
		///     订单号
		/// </summary>
		public String orderNo
		{
			get { return _orderNo; }
			set { _orderNo = value; }
		}
	}
}
