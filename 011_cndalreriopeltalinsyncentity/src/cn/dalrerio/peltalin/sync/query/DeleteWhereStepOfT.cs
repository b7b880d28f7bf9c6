using cn.dalrerio.peltalin.sync.entity;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// The step after delete: the rows of the entity to delete.
    /// </summary>
    public class DeleteWhereStep<T> : QueryStep where T : Entity
    {
        private QueryStep _prev;

        public virtual QueryStep prev
        {
            get { return _prev; }
            set { _prev = value; }
        }
    }
}
