using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  /// <summary>
  /// 配送线路
  /// </summary>
  public class SyncDeliveryRoute : Entity
  {
    /// <summary>
    /// No [UniqueField] is marked on this record, not even uid.
    /// </summary>
    public long id { get; set; }

    /// <summary>
    /// 公司号
    /// </summary>
    public long userId { get; set; }

    /// <summary>
    /// 记录uid
    /// </summary>	
    public long uid { get; set; }

    /// <summary>
    /// 线路编号
    /// </summary>
    public string routeNumber { get; set; }

    /// <summary>
    /// 线路名
    /// </summary>
    public string routeName { get; set; }

    /// <summary>
    /// 状态
    /// </summary>	
    public short enable { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>	
    public DateTime createdDateTime { get; set; }

    /// <summary>
    /// 同步时间
    /// </summary>	
    public DateTime sysUpdateTime { get; set; }

    /// <summary>
    /// 创建用户uid
    /// </summary>	
    public long createUserId { get; set; }
  }
}
