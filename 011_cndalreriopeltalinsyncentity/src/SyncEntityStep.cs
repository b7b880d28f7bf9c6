/*
 * Builds equality filters for an entity type. SyncEntityStep<T> takes T's class name as its table
 * name, and each field call appends an "=" EntityConditionExpression to its list. field returns
 * the same step so that calls can chain.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.sync.query;

namespace cn.dalrerio.peltalin.sync.entity
{
    [Serializable]
    public class EntityConditionExpression : Expression
    {
        public static EntityConditionExpression conditionExpression(Field field, String @operator, Object parameter)
        {
            EntityConditionExpression expression = new EntityConditionExpression();
            expression.field = field;
            expression.@operator = @operator;
            expression.parameter = parameter;
            return expression;
        }
    }

    public class SyncEntityStep<T> : SyncEntityStep where T : class
    {
        private string _tableName;

        private IList<EntityConditionExpression> _expressions
           = new List<EntityConditionExpression>();

        public SyncEntityStep()
        {
            // This uses the short type name exactly as written, with no namespace and no
            // lowercasing.
            this._tableName = typeof(T).Name;
        }

        /// <summary>
        /// This exposes the live list rather than a copy, so callers can add or remove conditions
        /// directly.
        /// </summary>
        public virtual IList<EntityConditionExpression> expressions { get { return _expressions; } }

        /// <summary>
        /// 实体表名
        /// </summary>
        public virtual string tableName { get { return this._tableName; } }


        /// <summary>
        /// 基于当前实体配置查询字段
        /// </summary>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual SyncEntityStep<T> field(Field field, Object value)
        {
            // The operator is always "=", and calling this twice with the same field appends a
            // second expression instead of replacing the first.
            EntityConditionExpression expression = EntityConditionExpression.conditionExpression(field, "=", value);
            _expressions.Add(expression);

            return this;
        }

    }
}
