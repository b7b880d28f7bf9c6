using System;

namespace cn.dalrerio.peltalin.sync.mapping
{
    /// <summary>
    /// Marks a column that holds the uid of a main entity (e.g. "SyncProduct"), so the rows of a
    /// main entity's data package can be removed with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ForeignKeyAttribute : Attribute
    {
        private String _mainEntityName;

        public ForeignKeyAttribute(String mainEntityName)
        {
            _mainEntityName = mainEntityName;
        }

        public virtual String mainEntityName
        {
            get { return _mainEntityName; }
        }
    }
}
