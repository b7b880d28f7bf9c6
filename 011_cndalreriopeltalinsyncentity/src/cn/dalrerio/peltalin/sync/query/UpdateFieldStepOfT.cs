using System.Collections.Generic;
using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// The step after update: the fields to update; none given means every field of the entity.
    /// </summary>
    public class UpdateFieldStep<T> : UpdateFieldStep, QueryStep where T : Entity
    {
        private IList<Expression> _expressions;

        private QueryStep _prev;

        public virtual IList<Expression> expressions
        {
            get { return _expressions; }
        }

        public virtual QueryStep prev
        {
            get { return _prev; }
            set { _prev = value; }
        }
    }
}
