/*
 * Declares an insert step that exposes its list of field expressions.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.query {
    public interface InsertFieldStep {
        IList<Expression> expressions { get; }
    }
}
