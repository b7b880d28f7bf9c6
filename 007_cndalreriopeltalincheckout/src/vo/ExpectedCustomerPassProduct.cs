using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// 指定使用的客户次卡: the pass the cashier chose and the basket items it is to cover.
    /// </summary>
    [Serializable]
    public class ExpectedCustomerPassProduct
    {
        public long CustomerPassProductUid { get; set; }
        public List<BasketItem> BasketItems { get; set; } = new List<BasketItem>();
    }
}
