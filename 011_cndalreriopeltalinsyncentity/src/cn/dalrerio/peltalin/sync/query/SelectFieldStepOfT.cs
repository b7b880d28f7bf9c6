using System.Collections.Generic;
using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// The step after select: the fields to select and the limits; none given means every field
    /// and every row.
    /// </summary>
    public class SelectFieldStep<T> : SelectFieldStep, QueryStep where T : Entity
    {
        private IList<Expression> _expressions;

        private int? _limitSize;

        private int? _limitStart;

        private QueryStep _prev;

        public virtual IList<Expression> expressions
        {
            get { return _expressions; }
        }

        public virtual int? limitSize
        {
            get { return _limitSize; }
        }

        public virtual int? limitStart
        {
            get { return _limitStart; }
        }

        public virtual QueryStep prev
        {
            get { return _prev; }
            set { _prev = value; }
        }
    }
}
