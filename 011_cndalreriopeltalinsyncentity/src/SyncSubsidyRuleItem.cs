namespace cn.dalrerio.peltalin.sync.entity
{
  /// <summary>
  /// 补贴规则物流客户参与范围
  /// </summary>
  public class SyncSubsidyRuleItem : Entity
  {
    /// <summary>
    /// 公司号
    /// </summary>	
    public long ruleUserId { get; set; }

    /// <summary>
    /// 补贴规则
    /// </summary>	
    public long ruleUid { get; set; }

    /// <summary>
    /// 参与客户id
    /// </summary>	
    public long customerUserId { get; set; }

    /// <summary>
    /// 参与客户分类uid
    /// </summary>	
    public long customerCategoryUid { get; set; }

    /// <summary>
    /// 参与客户部门id
    /// </summary>	
    public long departmentUid { get; set; }
  }
}
