using System;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// The where part of a definition item; carried to the consumers as it is.
    /// </summary>
    [Serializable]
    public class Condition
    {
    }
}
