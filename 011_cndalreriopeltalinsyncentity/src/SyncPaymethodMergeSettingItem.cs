using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Pattern that assigns a pay code under a merge setting, linked by settingUserId and
    /// settingUid.
    /// </summary>
    public class SyncPaymethodMergeSettingItem : Entity
    {
        /// <summary>
        /// 是	父类规则UserId
        /// </summary>
        public long settingUserId { get; set; }

        /// <summary>
        /// 是	父类规则Uid
        /// </summary>
        public long settingUid { get; set; }

        /// <summary>
        /// 是	支付方式编号
        /// </summary>
        public int payMethodCode { get; set; }

        /// <summary>
        /// 是	正则表达式
        /// </summary>
        public string regexExp { get; set; }

        /// <summary>
        /// 是	排序号
        /// </summary>
        public int? sortNum { get; set; }

        /// <summary>
        /// 是	创建时间
        /// </summary>
        public DateTime createDateTime { get; set; }

        /// <summary>
        /// 是	规则最后更新时间
        /// </summary>
        public DateTime sysUpdateTime { get; set; }
    }
}
