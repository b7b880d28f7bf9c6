/*
 * Links a semi-finished product to an optional finished product, with output quantity and unit,
 * minimum produce quantity, shelf-life, reminder and bake times. Only uid is marked UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncSemiFinishedProduct : Entity
  {
    public int userId { get; set; }
    [UniqueField]
    public long uid { get; set; }
    public long semiFinishedProductUid { get; set; }
    public int hasFinishedProduct { get; set; }
    public long? finishedProductUid { get; set; }
    public long? finishedProductUnitUid { get; set; }
    public decimal? finishedProductQuantity { get; set; }
    public decimal? minProduceQuantity { get; set; }
    public int? shelfLife { get; set; }
    public int? shelfLifeMinute { get; set; }
    public int? expiredRemindTime { get; set; }
    public int? bakeHour { get; set; }
    public int? bakeMinute { get; set; }
    /**
    * 标准物品产出率
    * 产出公式: 产出数量=投入数量*标准物品产出率
    */
    public decimal? standardProductRate { get; set; }
  }
}
