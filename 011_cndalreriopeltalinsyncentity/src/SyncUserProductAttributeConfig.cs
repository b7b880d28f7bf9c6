/*
 * Keeps one QR code format string for a userId, with creation and sync-update times. Only uid is
 * marked UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncUserProductAttributeConfig : Entity
  {
    [UniqueField]
    public long uid { get; set; }

    public long userId { get; set; }

    public string qrCodeFormat { get; set; }

    public DateTime createDatetime { get; set; }

    public DateTime sysUpdateDatetime { get; set; }
  }
}
