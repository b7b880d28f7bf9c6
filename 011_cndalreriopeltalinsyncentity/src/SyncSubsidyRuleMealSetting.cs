/*
 * Sets one meal window for the subsidy rule given by ruleUserId and ruleUid: meal type and name,
 * start and end times, a subsidy amount and an optional usage limit.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSubsidyRuleMealSetting : Entity
    {
        public long ruleUserId { get; set; }

        public long ruleUid { get; set; }

        public long mealType { get; set; }

        public string mealName { get; set; }

        public TimeSpan hourStart { get; set; }

        public TimeSpan hourEnd { get; set; }

        public decimal mealSubsidiesAmount { get; set; }

        public int? usageLimitTimes { get; set; }
    }

}
