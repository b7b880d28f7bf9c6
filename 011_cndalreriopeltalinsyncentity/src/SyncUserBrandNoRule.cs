/*
 * Configures brand number rules for a userId. It holds a rule type, a prefixStatus code, a general
 * prefix and three further prefix strings, start and end numbers kept as strings, and a status.
 * userId and uid carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncUserBrandNoRule : Entity
  {
    [UniqueField]
    public int userId { get; set; }

    [UniqueField]
    public long uid { get; set; }

    public short ruleType { get; set; }

    public short prefixStatus { get; set; }

    public string prefix { get; set; }

    public string meituanPrefix { get; set; }

    public string elemePrefix { get; set; }

    public string douyinPrefix { get; set; }

    public string startBrandNo { get; set; }

    public string endBrandNo { get; set; }

    public short status { get; set; }
  }
}
