/*
 * Records one serial number for a product under a userId, with a state code and creation and sync
 * times. Only SN is marked UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncProductSN : Entity
  {
    public long id { get; set; }

    public long userId { get; set; }

    public long productUid { get; set; }

    [UniqueField]
    public string SN { get; set; }

    public short state { get; set; }

    public DateTime createDateTime { get; set; }

    public DateTime sysUpdateTime { get; set; }
  }
}
