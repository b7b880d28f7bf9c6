using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  /// <summary>
  /// 补贴规则
  /// </summary>
  public class SyncSubsidyRule : Entity
  {
    /// <summary>
    /// 公司号
    /// </summary>	
    public long userId { get; set; }

    /// <summary>
    /// No [UniqueField] is marked. ruleType 0 to 3 picks amount, count, meal or weight as listed
    /// above.
    /// </summary>
    public long uid { get; set; }

    /// <summary>
    /// 规则名称
    /// </summary>	
    public string ruleName { get; set; }

    /// <summary>
    /// 补贴规则类型 
    /// 0-按金额补贴生效规则 1-按次数补贴生效规则 2-按餐补贴生效规则 3-按重量补贴生效规则 
    /// </summary>
    public short ruleType { get; set; }

    /// <summary>
    /// 补贴额度
    /// </summary>	
    public decimal subsidyAmount { get; set; }

    /// <summary>
    /// 补贴周期相关
    /// </summary>	
    public int? subsidyDay { get; set; }

    /// <summary>
    /// 重置补贴额度
    /// </summary>	
    public short? resetSubsidies { get; set; }

    /// <summary>
    /// 是否作用于整个客户 0默认 1 物流客户 2部门 3点客户（明细表）
    /// </summary>	
    public short isWhole { get; set; }

    /// <summary>
    /// 状态
    /// </summary>	
    public short enable { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>	
    public DateTime createdDateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>	
    public DateTime sysUpdateDatetime { get; set; }
  }
}
