/*
 * Names one product request type as a uid with its typeName, both virtual auto-properties.
 */
using cn.dalrerio.peltalin.sync.mapping;
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncProductRequestType : Entity
  {
    public virtual long uid { get; set; }

    public virtual string typeName { get; set; }
  }
}
