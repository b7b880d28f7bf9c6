/*
 * One condition: a field name paired with an untyped object value.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncEntityConditionRuleItem
    {
        public string filedName { get; set; }
        public object values { get; set; }
    }
}
