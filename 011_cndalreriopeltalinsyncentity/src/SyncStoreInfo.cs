/*
 * Holds profile data for one store: contact name and phone, a number, photo, license and
 * evaluation links, a star rating, and creation and update times. userId alone is marked
 * UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity {
  public class SyncStoreInfo : Entity {

    public long id { get; set; }

    [UniqueField]
    public int userId { get; set; }

    public string contacterName { get; set; }

    public string contacterTel { get; set; }

    public string number { get; set; }

    public string storeOwnerPhotoUrl { get; set; }

    public string businessScope { get; set; }

    public string businessLicenseImageUrl { get; set; }

    public string evaluateUrl { get; set; }

    public int evaluateStars { get; set; }

    public DateTime createDateTime { get; set; }

    public DateTime updateDateTime { get; set; }
  }
}
