/*
 * Stores one store commitment for a userId: a title, content, a signature, a time and an int
 * status. userId and uid are the members marked UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;


namespace cn.dalrerio.peltalin.sync.entity {
  public class SyncStoreCommitment : Entity {

    public long id { get; set; }

    [UniqueField]
    public int userId { get; set; }

    [UniqueField]
    public long uid { get; set; }

    public string title { get; set; }

    public string content { get; set; }

    public string signature { get; set; }

    public DateTime datetime { get; set; }

    public int status { get; set; }

  }
}
