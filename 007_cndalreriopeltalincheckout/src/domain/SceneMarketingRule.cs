using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 场景营销规则 (its columns as synced).
    /// </summary>
    [Serializable]
    public class SceneMarketingRule
    {
        public virtual long Uid { get; set; }
        public virtual string Name { get; set; }
        public virtual decimal RequireValue { get; set; }
        public virtual decimal? MaxReward { get; set; }
        public virtual string PayMethodCode { get; set; }
        public virtual DateTime StartDateTime { get; set; }
        public virtual DateTime EndDateTime { get; set; }
        public virtual string CronExpression { get; set; }
        public virtual string ExcludeDateTime { get; set; }
    }
}
