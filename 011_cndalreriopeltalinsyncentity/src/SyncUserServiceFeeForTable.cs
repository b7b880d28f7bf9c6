/*
 * Join record that links a fee config, given by configUserId and configUid, to a table given by
 * tableUserId and tableUid.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncUserServiceFeeForTable : Entity
  {
    public long configUserId { get; set; }
    public long configUid { get; set; }
    public long tableUserId { get; set; }
    public long tableUid { get; set; }
  }
}
