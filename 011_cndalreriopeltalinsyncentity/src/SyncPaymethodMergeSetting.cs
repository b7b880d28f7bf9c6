/*
 * Merge setting for pay methods. wxpayMethodCode, alipayPayMethodCode and unionpayMethodCode are
 * required ints, eRMBpayMethodCode is nullable, and there are a display name, a merge flag and two
 * timestamps. Only uid is tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPaymethodMergeSetting : Entity
    {
        public int userId  { get; set; }


        [UniqueField]
        public long uid  { get; set; }

 
        public int wxpayMethodCode  { get; set; }


        public int alipayPayMethodCode  { get; set; }


        public int unionpayMethodCode  { get; set; }


        public int? eRMBpayMethodCode  { get; set; }

   
        public string showName  { get; set; }


        public short merge  { get; set; }


        public DateTime createDateTime  { get; set; }


        public DateTime sysUpdateTime  { get; set; }

    }
}
