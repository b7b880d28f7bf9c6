using System.Collections.Generic;
using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// The step after insert: the fields to insert; none given means every field of the entity.
    /// </summary>
    public class InsertFieldStep<T> : InsertFieldStep, QueryStep where T : Entity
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
