/*
 * Declares a query step that exposes a single Condition.
 */
namespace cn.dalrerio.peltalin.sync.query
{
    public interface ConditionStep
    {
        Condition condition { get; }
    }
}
