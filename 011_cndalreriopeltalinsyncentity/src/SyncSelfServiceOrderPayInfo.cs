/*
 * Records one payment on a self-service order: the order id and number, the time, the method code
 * and name, the amount, an external order number and a state. No member carries a mapping
 * attribute.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncSelfServiceOrderPayInfo : Entity
  { 
    public long id { get; set; }

    public long userId { get; set; }

    public long productOrderId { get; set; }

    public string orderNo { get; set; }

    public DateTime datetime { get; set; }

    public int payMethodCode { get; set; }

    public string payMethodName { get; set; }

    public decimal payAmount { get; set; }
    
    public string extendOrderNo { get; set; }

    public short state { get; set; }
  }
}
