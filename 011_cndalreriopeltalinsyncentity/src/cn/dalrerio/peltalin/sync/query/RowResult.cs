using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// One row: its values in the order of the result set's fields.
    /// </summary>
    [Serializable]
    public class RowResult
    {
        private IList<Object> _values = new List<Object>();

        public virtual IList<Object> values
        {
            get { return _values; }
        }
    }
}
