/*
 * Declares a select step with its field expressions plus an optional limit size and start offset.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.query
{
    public interface SelectFieldStep
    {
        IList<Expression> expressions { get; }

        int? limitSize { get; }

        int? limitStart { get; }
    }

}
