/*
 * Enumerates two sync business types with the fixed numeric codes 1001 and 1002.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public enum SyncEntityBusinessType
    {
        同步商品业务 = 1001, 同步通用业务 = 1002
    }
}
