/*
 * Declares a callback that receives a sync definition with its consumption result, plus a string
 * key constant whose value equals its own name.
 */
namespace cn.dalrerio.peltalin.sync.subscription
{
    public interface Consumer
    {
        void consume(SyncDefinition syncDefinition, ConsumptionResult consumptionResult);
    }

    public static class Consumer_Fields
    {
        public const string EXCEPTION_ON_SYNC_DEFINITION_ITEM = "EXCEPTION_ON_SYNC_DEFINITION_ITEM";
    }
}
