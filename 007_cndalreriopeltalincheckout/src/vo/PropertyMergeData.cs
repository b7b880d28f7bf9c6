using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// A property bag value that is gathered, not replaced, when two lines merge.
    /// </summary>
    [Serializable]
    public class PropertyMergeData
    {
        public List<object> Data { get; set; } = new List<object>();

        public void addInfo(object info)
        {
            Data.Add(info);
        }
    }
}
