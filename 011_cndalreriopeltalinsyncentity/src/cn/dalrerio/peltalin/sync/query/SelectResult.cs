using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// A result set: its fields, and its rows with one value per field in the same order.
    /// </summary>
    [Serializable]
    public class SelectResult
    {
        private IList<Field> _fields = new List<Field>();

        private IList<RowResult> _rowResults = new List<RowResult>();

        public virtual IList<Field> fields
        {
            get { return _fields; }
        }

        public virtual IList<RowResult> rowResults
        {
            get { return _rowResults; }
        }
    }
}
