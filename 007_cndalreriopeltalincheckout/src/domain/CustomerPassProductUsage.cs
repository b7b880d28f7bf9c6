using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 客户次卡使用情况 (names as the server sends them).
    /// </summary>
    [Serializable]
    public class CustomerPassProductUsage
    {
        public virtual long customerPassproductUid { get; set; }
        /// <summary>0 不可用</summary>
        public virtual int canUse { get; set; }
        public virtual int usageLimitTimes { get; set; }
        public virtual int useTimesFromCountStartTime { get; set; }
    }
}
