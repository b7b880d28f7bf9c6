using System;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// A field by name: of an entity, or a column of a result set.
    /// </summary>
    [Serializable]
    public class Field
    {
        private String _name;

        public Field(String name)
        {
            _name = name;
        }

        public virtual String name
        {
            get { return _name; }
        }
    }
}
