/*
 * One named custom-code coupon category with an optional orderIndex. uid and userId are both
 * marked UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionCouponCustomCodeCategory : Entity
  {
    [UniqueField]
    public long uid { get; set; }
    [UniqueField]
    public long userId { get; set; }
    public string name { get; set; }
    public int? orderIndex { get; set; }
  }
}
