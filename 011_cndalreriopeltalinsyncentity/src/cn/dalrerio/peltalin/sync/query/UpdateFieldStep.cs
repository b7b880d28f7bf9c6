/*
 * Declares an update step that exposes its list of field expressions.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.query {
    public interface UpdateFieldStep {
        IList<Expression> expressions { get; }
    }
}
