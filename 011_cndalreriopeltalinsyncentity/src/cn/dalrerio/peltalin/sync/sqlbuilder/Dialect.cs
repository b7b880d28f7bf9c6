using System;

namespace cn.dalrerio.peltalin.sync.sqlbuilder
{
    /// <summary>
    /// How the local database quotes names and writes parameter placeholders.
    /// </summary>
    public interface Dialect
    {
        String openQuote();

        String closeQuote();

        /// <summary>
        /// The placeholder of a named parameter, e.g. @uid.
        /// </summary>
        String quoteParameter(String name);
    }
}
