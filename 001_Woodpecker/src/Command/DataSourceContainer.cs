namespace Woodpecker.Command
{
    /// <summary>
    /// 数据源容器: where the command handlers get the client's repositories from.
    /// </summary>
    public abstract class DataSourceContainer
    {
        public abstract T GetContainerObject<T>();
    }
}
