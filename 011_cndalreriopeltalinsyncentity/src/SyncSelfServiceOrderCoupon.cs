/*
 * Records one coupon code against a self-service order number, with a state, a comment and a
 * usedTime that stays null until it is set.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncSelfServiceOrderCoupon : Entity
  {
    public long id { get; set; }

    public long userId { get; set; }

    public long createdByUserId { get; set; }

    public string orderNo { get; set; }

    public string couponCode { get; set; }

    public DateTime? usedTime { get; set; }

    public short state { get; set; }

    public string comment { get; set; }
  }
}
