/*
 * Configures one service fee for a userId: fee type and value, an optional cap, free-condition
 * text, time-based fee settings, effective weekdays and a begin and end time, a status, and a
 * calculation mode with its time conditions. uid and userId carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncUserServiceFeeConfig : Entity
  {
    [UniqueField]
    public long uid { get; set; }
    [UniqueField]
    public long userId { get; set; }
    public short feeType { get; set; }
    public decimal feeValue { get; set; }
    public decimal? maxFeeValue { get; set; }
    public string freeCondition { get; set; }
    public string name { get; set; }
    public short? feeTimeType { get; set; }
    public decimal? feeTimeValue { get; set; }
    public string effectiveWeekDays { get; set; }
    public TimeSpan? effectiveBeginTime { get; set; }
    public TimeSpan? effectiveEndTIme { get; set; }
    public short? status { get; set; }
    public int? feeCalcMode { get; set; }
    public int tieredModeTimeType { get; set; }
    public string feeCalcTimeCondition { get; set; }
    public string feeCalcOverTimeCondition { get; set; }
  }
}
