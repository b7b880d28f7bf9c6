/*
 * Declares a query step carrying a settable action name and entity name.
 */
using System;

namespace cn.dalrerio.peltalin.sync.query {
    public interface ActionStep {
        String actionName { get; set; }

        String entityName { get; set; }
    }
}
