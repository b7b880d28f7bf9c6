using System;
using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// First step of a chain: the action and the entity it works on.
    /// </summary>
    public class ActionStep<T> : ActionStep, QueryStep where T : Entity
    {
        private String _actionName;

        private String _entityName;

        private QueryStep _prev;

        public virtual String actionName
        {
            get { return _actionName; }
            set { _actionName = value; }
        }

        public virtual String entityName
        {
            get { return _entityName; }
            set { _entityName = value; }
        }

        public virtual QueryStep prev
        {
            get { return _prev; }
            set { _prev = value; }
        }
    }
}
