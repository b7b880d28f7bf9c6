/*
 * Declares a query function that exposes one untyped parameter object.
 */
namespace cn.dalrerio.peltalin.sync.query
{
    public interface ParameterFunction
    {
        object parameter { get; }
    }
}
