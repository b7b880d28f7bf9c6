using System;

namespace cn.dalrerio.peltalin.sync.sqlbuilder
{
    /// <summary>
    /// SQLite (3.24 or newer, for ON CONFLICT ... DO UPDATE): "name" and @name.
    /// </summary>
    public class SQLiteDialect : Dialect
    {
        public virtual String openQuote()
        {
            return "\"";
        }

        public virtual String closeQuote()
        {
            return "\"";
        }

        public virtual String quoteParameter(String name)
        {
            return "@" + name;
        }
    }
}
