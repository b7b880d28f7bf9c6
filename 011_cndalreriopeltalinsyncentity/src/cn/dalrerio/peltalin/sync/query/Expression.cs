using System;

namespace cn.dalrerio.peltalin.sync.query
{
    /// <summary>
    /// One field with an operator and a value, e.g. uid = 5.
    /// </summary>
    [Serializable]
    public class Expression
    {
        private Field _field;

        private String _operator;

        private Object _parameter;

        public virtual Field field
        {
            get { return _field; }
            set { _field = value; }
        }

        public virtual String @operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public virtual Object parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
    }
}
