/*
 * Declares a query step that links to its predecessor, forming a backward chain.
 */
namespace cn.dalrerio.peltalin.sync.query
{
    public interface QueryStep
    {
        QueryStep prev { get; }
    }
}
