/*
 * Defines the sync entities for debt subjects, debt users, enterprises, enterprise tags and range
 * degrade rules, and the machinery that turns query steps into sync definitions and stores fetched
 * rows in local tables. SyncDSL starts a step chain whose first step records an action and entity
 * name; SyncService.buildSyncDefinition walks each chain back through its prev links into one
 * numbered SyncDefinitionItem. SyncService.consume hands the finished definition and a single
 * shared ConsumptionResult to every configured consumer in turn. The persist methods write a
 * SelectResult into each table mapped to an entity: an insert with an ON CONFLICT upsert when
 * every mapping declares unique columns, and REPLACE INTO otherwise. The removeDataPackage
 * overloads delete rows either by IN-list conditions or by foreign keys equal to package uids.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.entity;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.query;
using cn.dalrerio.peltalin.sync.subscription;
using cn.dalrerio.peltalin.sync.configuration;

namespace ObneTo.entity {
    /// <summary>
    /// Debt subject entity holding credit limit, arrears and credit settings; unlike SyncDebtUser
    /// it marks no property with UniqueField, and its creditLimit is non-nullable.
    /// </summary>
    public class SyncDebtSubject : Entity 
    {
        public int userId{get;set;}
        public long uid{get;set;}
        public String name{get;set;}
        public short subjectType{get;set;}
        public decimal creditLimit{get;set;}
        public decimal amountInArrear{get;set;}
        public int createUserId{get;set;}
        public sbyte enable{get;set;}
        public DateTime sysCreateTime{get;set;}
        public DateTime? sysUpdateTime{get;set;}

        public int? creditPeriod{get;set;}

        public short? creditType{get;set;}
    }
    
    public class SyncDebtUser : Entity 
    {
        /// <summary>
        /// userId is the only property in this class carrying the UniqueField attribute.
        /// </summary>
        [UniqueField]
        public int userId{get;set;}
        public decimal? creditLimit{get;set;}

        public decimal amountInArrear{get;set;}

        public sbyte enable{get;set;}

        public DateTime sysCreateTime{get;set;}

        public DateTime? sysUpdateTime{get;set;}

        /// <summary>
        /// The reminder times are kept as plain strings; nothing here parses or checks their
        /// format.
        /// </summary>
        public String monthRemindTime{get;set;}

        public String dayRemindTime{get;set;}
    }
    
    /// <summary>
    /// Enterprise entity; its userId and createUserId are long here, while the debt classes use int
    /// for the same names.
    /// </summary>
    public class SyncEnterprise : Entity 
    {
        public long userId{get;set;}

        public long uid{get;set;}

        public String name{get;set;}

        public String invoiceInfo{get;set;}

        public String contactName{get;set;}

        public String contactTel{get;set;}

        public String address{get;set;}

        public int subjectUserId{get;set;}

        public long subjectUid{get;set;}

        public short allowInvoicing{get;set;}

        public String receiptAccount{get;set;}

        public String invoicingAccount{get;set;}

        public short payAfterExpress{get;set;}

        public String unionPayVirtualAccount{get;set;}

        public long createUserId{get;set;}

        public long? createCashierUid{get;set;}

        public DateTime? createDatetime{get;set;}

        public DateTime? sysUpdateDatetime{get;set;}

        public String code{get;set;}

        public short enable{get;set;}
    }
    
    /// <summary>
    /// Tag entity that points to its group through groupUid; orderIndex and createdUserId may be
    /// absent.
    /// </summary>
    public class SyncEnterpriseTag : Entity 
    {
        public long userId{get;set;}

        public long uid{get;set;}

        public long groupUid{get;set;}

        public String name{get;set;}

        public int? orderIndex{get;set;}

        public long? createdUserId{get;set;}
    }
    
    public class SyncEnterpriseTagGroup : Entity 
    {
        public long userId{get;set;}

        public long uid{get;set;}

        public String name{get;set;}

        public short? groupType{get;set;}

        public short? isRequired{get;set;}

        public short? orderIndex{get;set;}
    }
    
    /// <summary>
    /// Mapping row that joins an enterprise uid to a tag uid, with its own id and a non-nullable
    /// creation time.
    /// </summary>
    public class SyncEnterpriseTagMapping : Entity 
    {
        public long id{get;set;}
        
        public long userId{get;set;}

        public long enterpriseUid{get;set;}

        public long enterpriseTagUid{get;set;}

        public DateTime createdDateTime{get;set;}
    }
    
    public class SyncRangeDegradeRule:Entity
    {
        /// <summary>
        /// Private auto-properties act as backing storage; each public property below only reads or
        /// writes its matching private one, with no checks on ranges or bounds.
        /// </summary>
        private int _id { get; set; }

        private int _userId { get; set; }

        private long _categoryUid { get; set; }

        private sbyte _degradeType { get; set; }

        private long _degradeToCategoryUid { get; set; }

        private decimal _leftBound { get; set; }

        private decimal _rightBound { get; set; }

        private DateTime _createDatetime { get; set; }

        private DateTime _updateDatetime { get; set; }
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
    
        public int userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        public long categoryUid
        {
            get
            {
                return _categoryUid;
            }

            set
            {
                _categoryUid = value;
            }
        }

        public sbyte degradeType
        {
            get
            {
                return _degradeType;
            }

            set
            {
                _degradeType = value;
            }
        }

        public long degradeToCategoryUid
        {
            get
            {
                return _degradeToCategoryUid;
            }

            set
            {
                _degradeToCategoryUid = value;
            }
        }

        public decimal leftBound
        {
            get
            {
                return _leftBound;
            }

            set
            {
                _leftBound = value;
            }
        }

        public decimal rightBound
        {
            get
            {
                return _rightBound;
            }

            set
            {
                _rightBound = value;
            }
        }

        public DateTime createDatetime
        {
            get
            {
                return _createDatetime;
            }

            set
            {
                _createDatetime = value;
            }
        }

        public DateTime updateDatetime
        {
            get
            {
                return _updateDatetime;
            }

            set
            {
                _updateDatetime = value;
            }
        }
    }
}

namespace cn.dalrerio.peltalin.sync {

    /// <summary>
    /// Shared result passed to every consumer during SyncService.consume, so anything one consumer
    /// stores is visible to the consumers after it.
    /// </summary>
    public class ConsumptionResult 
    {
        private DateTime ? _nextSyncTime;
        public virtual void putContext(string key, object value) {
            // Indexer assignment adds a new key or overwrites an existing one, so a later
            // putContext with the same key replaces the earlier value.
            context[key] = value;
        }
        public virtual object getContext(string key) {
            // Returns null for a missing key instead of throwing; a key that was stored with a
            // null value also yields null, so the two cases cannot be told apart.
            if(!context.ContainsKey(key)) return null;return context[key];
        }
        public virtual DateTime ? nextSyncTime {
            get {
                return _nextSyncTime;
            }
            set {
                _nextSyncTime = value;
            }
        }

        public virtual IList<SyncDefinitionItemExecuteResult> syncDefinitionItemExecuteResult {
            get {
                return _syncDefinitionItemExecuteResult;
            }
            set {
                _syncDefinitionItemExecuteResult = value;
            }
        }
        /// <summary>
        /// Each ConsumptionResult gets its own dictionary and result list, so nothing leaks between
        /// separate consume calls.
        /// </summary>
        IDictionary<string, object> context = new Dictionary<string, object>();
        IList<SyncDefinitionItemExecuteResult> _syncDefinitionItemExecuteResult = new List<SyncDefinitionItemExecuteResult>();
    }
    
    /// <summary>
    /// Holds a version string and an ordered list of items; buildSyncDefinition fills the list and
    /// numbers the items from 1 in the order the steps were given.
    /// </summary>
    [Serializable]public class SyncDefinition 
    {
        private string _version;

        public virtual string version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public virtual IList<SyncDefinitionItem> syncDefinitionItems
        {
            get
            {
                return _syncDefinitionItems;
            }
            set
            {
                _syncDefinitionItems = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so a definition built from zero steps still has a non-null,
        /// empty item list.
        /// </summary>
        private IList<SyncDefinitionItem> _syncDefinitionItems = new List<SyncDefinitionItem>();
    }
    
    /// <summary>
    /// One flattened query: action, entity name, assignments, condition and paging, all copied out
    /// of a step chain by buildSyncDefinitionItem.
    /// </summary>
    [Serializable]public class SyncDefinitionItem{
        /// <summary>
        /// limitStart and limitSize are only set when the chain holds a SelectFieldStep; for
        /// insert, update and delete items they stay null.
        /// </summary>
        public int? limitStart{get;set;}
        
        public  int? limitSize{get;set;}

        
        private DateTime ? _createdDateTime;
        internal string _actionName;
        internal IList<Expression> _assignExpressions;
        internal Condition _condition;
        string _entityName;
        int _id;

        public virtual DateTime ? createdDateTime
        {
            get
            {
                return _createdDateTime;
            }
            set
            {
                _createdDateTime = value;
            }
        }
        public virtual string actionName
        {
            get
            {
                return _actionName;
            }
            set
            {
                _actionName = value;
            }
        }
        public virtual IList<Expression> assignExpressions
        {
            get
            {
                return _assignExpressions;
            }
            set
            {
                _assignExpressions = value;
            }
        }
        public virtual Condition condition
        {
            get
            {
                return _condition;
            }
            set
            {
                _condition = value;
            }
        }
        public virtual string entityName
        {
            get
            {
                return _entityName;
            }
            set
            {
                _entityName = value;
            }
        }
        
        public virtual int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// buildSyncDefinition gives this same DynamicCondition object to every item it builds, so
        /// a change to it shows in all of them.
        /// </summary>
        public DynamicCondition dynamicCondition{get;set;}

    }

    public class DynamicCondition
    {
        public IEnumerable<MultipleValuesCondition> multipleValuesConditions{get;set;}
    } 
    /// <summary>
    /// filedName is an entity field name; removeDataPackage turns it into a table column through
    /// the mapping, and each entry in values becomes its own parameter in an IN list.
    /// </summary>
    public class MultipleValuesCondition{
        public string filedName{get;set;}
        public List<String> values{get;set;}
    }

    /// <summary>
    /// Generic per-item result: itemId matches SyncDefinitionItem.id and result is untyped, so
    /// readers must cast it themselves.
    /// </summary>
    [Serializable]public class SyncDefinitionItemExecuteResult{
        int _itemId;
        object _result;
        public virtual string entityName{get;set;}
        public virtual int itemId
        {
            get
            {
                return _itemId;
            }
            set
            {
                _itemId = value;
            }
        }
        public virtual object result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
    }
    
    /// <summary>
    /// Adds an entity name to the typed first-sync result; the base class carries no entity name of
    /// its own.
    /// </summary>
    public class DataPackageSyncDefinitionItemExecuteResult: FirstSyncDefinitionItemExecuteResult {
        public virtual string entityName{get;set;}
    }
    /// <summary>
    /// Typed result holding a SelectResult, the form the persist methods take as input.
    /// </summary>
    public class FirstSyncDefinitionItemExecuteResult{
        int _itemId;
        SelectResult _result;
        public virtual int itemId
        {
            get
            {
                return _itemId;
            }
            set
            {
                _itemId = value;
            }
        }
        public virtual SelectResult result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
    }
    /// <summary>
    /// Each entry point creates an ActionStep recording the action and the entity's short type
    /// name, then returns the next step with prev pointing back to it; buildSyncDefinitionItem
    /// later walks those prev links. For example, select&lt;SyncDebtUser&gt;() records action
    /// "select" and entity "SyncDebtUser". Because only typeof(T).Name is used, entity types with
    /// the same class name in different namespaces get the same entity name.
    /// </summary>
    public class SyncDSL {
        public static DeleteWhereStep<T> delete<T>() where T : Entity
        {
            ActionStep<T> queryStep = new ActionStep<T>();
            queryStep.actionName = "delete";
            queryStep.entityName = typeof(T).Name;
            DeleteWhereStep<T> next = new DeleteWhereStep<T>();
            next.prev = queryStep;
            return next;
        }
        public static UpdateFieldStep<T> update<T>() where T : Entity
        {
            ActionStep<T> queryStep = new ActionStep<T>();
            queryStep.actionName = "update";
            queryStep.entityName = typeof(T).Name;
            UpdateFieldStep<T> next = new UpdateFieldStep<T>();
            next.prev = queryStep;
            return next;
        }
        public static InsertFieldStep<T> insert<T>() where T : Entity
        {
            ActionStep<T> queryStep = new ActionStep<T>();
            queryStep.actionName = "insert";
            queryStep.entityName = typeof(T).Name;
            InsertFieldStep<T> next = new InsertFieldStep<T>();
            next.prev = queryStep;
            return next;
        }
        public static SelectFieldStep<T> select<T>() where T : Entity
        {
            ActionStep<T> queryStep = new ActionStep<T>();
            queryStep.actionName = "select";
            queryStep.entityName = typeof(T).Name;
            SelectFieldStep<T> next = new SelectFieldStep<T>();
            next.prev = queryStep;
            return next;
        }
    }
    /// <summary>
    /// Static entry points for building definitions, running consumers, and writing or deleting
    /// synced rows in local tables.
    /// </summary>
    public class SyncService {
        /// <summary>
        /// Consumers run in the order the configuration lists them, all writing to one
        /// ConsumptionResult; with no consumers configured the result comes back empty.
        /// </summary>
        public static ConsumptionResult consume(SyncDefinition syncDefinition) {
            ConsumptionResult consumptionResult = new ConsumptionResult();
            foreach(var consumer in    SyncConfigurationContainer.instance.consumers    ) {
                consumer.consume(syncDefinition, consumptionResult);
            }
            return consumptionResult;
        }
        public static SyncDefinition buildSyncDefinition(string version, params QueryStep[] querySteps) {
            // Convenience overload that builds items with no dynamic condition.
            return buildSyncDefinition(version, null, querySteps);
        }

        public static SyncDefinition buildSyncDefinition(string version, DynamicCondition dynamicCondition, params QueryStep[] querySteps) {
            SyncDefinition syncDefinition = new SyncDefinition();
            syncDefinition.version = version;
            // Ids start at 1 and follow argument order, so three steps give items 1, 2 and 3; an
            // empty step array gives a definition with no items.
            int id = 1;
            foreach(var querStep in querySteps) {
                var syncDefinitionItem = buildSyncDefinitionItem(querStep, dynamicCondition);
                syncDefinitionItem.id = id++;
                syncDefinition.syncDefinitionItems.Add(syncDefinitionItem);
            }
            return syncDefinition;
        }

        /// <summary>
        /// Walks from the given step back to the chain's start through prev, copying what each kind
        /// of step holds. Because the loop visits steps from last to first, when two steps of the
        /// same kind appear, the one nearer the start is seen last and its values win. Fields that
        /// no step supplies stay null.
        /// </summary>
        public static SyncDefinitionItem buildSyncDefinitionItem(QueryStep queryStep, DynamicCondition dynamicCondition) {
            string actionName = null;
            IList<Expression> assignExpressions = null;
            Condition condition = null;
            string entityName = null;
            // Creation time is the local clock at build time, not UTC, and is set even though no
            // step supplies it.
            DateTime ? createdDateTime = DateTime.Now;
            int?  limitSize = null;
            int?  limitStart = null;
            for(var step = queryStep; step!=null;step=step.prev) {
                if(step is ActionStep) {
                    actionName = ((ActionStep)step).actionName;
                    entityName = ((ActionStep)step).entityName;
                } else if(step is ConditionStep) {
                    condition = ((ConditionStep)step).condition;
                } else if(step is UpdateFieldStep) {
                    assignExpressions = ((UpdateFieldStep)step).expressions;
                } else if(step is InsertFieldStep) {
                    assignExpressions = ((InsertFieldStep)step).expressions;
                } else if(step is SelectFieldStep) {
                    assignExpressions = ((SelectFieldStep)step).expressions;
                    limitSize = ((SelectFieldStep)step).limitSize;
                    limitStart = ((SelectFieldStep)step).limitStart;
                }
            }
            var syncDefinitionItem = new SyncDefinitionItem();
            syncDefinitionItem.actionName = actionName;
            syncDefinitionItem.assignExpressions = assignExpressions;
            syncDefinitionItem.condition = condition;
            syncDefinitionItem.createdDateTime = createdDateTime;
            syncDefinitionItem.dynamicCondition = dynamicCondition;
            syncDefinitionItem.entityName = entityName;
            syncDefinitionItem.limitStart = limitStart;
            syncDefinitionItem.limitSize = limitSize;
            return syncDefinitionItem;
        }

        /// <summary>
        /// Builds one DELETE whose WHERE joins one IN list per condition with AND. For example,
        /// conditions on fields a with values ["x","y"] and b with ["z"] give roughly delete from
        /// "t" WHERE "colA" in (p0_0,p0_1) and "colB" in (p1_0), using the dialect's quotes and
        /// parameter prefix.
        /// </summary>
        public static void removeDataPackage(SQLExecutor sqlExecutor, Mapping mapping, DynamicCondition dynamicCondition) {
            // Returning early when there are no conditions keeps the method from producing a bare
            // WHERE with nothing after it.
            if(dynamicCondition == null || dynamicCondition.multipleValuesConditions == null || !dynamicCondition.multipleValuesConditions.Any()) return;
            var dialect = SyncConfigurationContainer.instance.dialect;
            StringBuilder sb = new StringBuilder();
            sb.Append(" delete from ").Append(dialect.openQuote()).Append(mapping.tableName).Append(dialect.closeQuote());
            sb.Append(" WHERE ");
            var sqlParameters = new List<SQLParameter>();
            // The count is taken once and used both to bound the loop and to decide where the AND
            // separators go.
            var conditionCount = dynamicCondition.multipleValuesConditions.Count();
            for(int i = 0; i<conditionCount ; i++) {
                var condition = dynamicCondition.multipleValuesConditions.ElementAt(i);
                sb.Append(dialect.openQuote());
                var dbFiledName = mapping.fieldMapping.getFiledNameOfTable(condition.filedName);
                sb.Append(dbFiledName);
                sb.Append(dialect.closeQuote());
                sb.Append(" in (");
                for(int j=0; j<condition.values.Count; j++) {
                    var value = condition.values[j];
                    // The name is built from both the condition index and the value index, so
                    // parameters stay distinct across all IN lists; the quoted form is used both
                    // in the SQL text and as the SQLParameter name.
                    var parameterName = dialect.quoteParameter("p" + i + "_" + j);
                    sb.Append(parameterName);
                    sqlParameters.Add(new SQLParameter(parameterName, value));
                    if(j != condition.values.Count - 1) {
                        sb.Append(",");
                    }
                }
                sb.Append(")");
                if(i != conditionCount-1) {
                    sb.Append(" and ");
                }
            }
            string sql = sb.ToString();
            sqlExecutor.executeSQL(sql, sqlParameters);
        }
        /// <summary>
        /// Runs one DELETE per package uid, comparing every foreign-key column that links this
        /// table to mainEntityName against that same uid. With columns a and b and uids 5 and 7 it
        /// runs the statement twice, first binding a and b to 5, then both to 7.
        /// </summary>
        public static void removeDataPackage(SQLExecutor sqlExecutor, string mainEntityName, Mapping mapping, IEnumerable<long> packageUIds) {
            if(packageUIds==null || !packageUIds.Any())  return;
            var dialect = SyncConfigurationContainer.instance.dialect;
            var fieldMapping = mapping.getForeignKeyFieldMapping(mainEntityName);
            // Nothing is deleted when the mapping has no foreign key to the main entity, which
            // keeps a WHERE with no columns from ever being built.
            if(fieldMapping == null || !fieldMapping.filedNamesOfTable.Any()) return;	
            StringBuilder sb = new StringBuilder();
            sb.Append(" delete from ").Append(dialect.openQuote()).Append(mapping.tableName).Append(dialect.closeQuote());
            sb.Append(" WHERE ");
            bool first = true;
            foreach(var dbFiledName in fieldMapping.filedNamesOfTable) {
                if(!first) {
                    sb.Append(" and ");
                }
                first = false;
                sb.Append(dialect.openQuote());
                sb.Append(dbFiledName);
                sb.Append(dialect.closeQuote());
                sb.Append("=");
                // The placeholder reuses the column name, so the parameter list below must use the
                // same dialect-quoted name for each column.
                sb.Append(dialect.quoteParameter(dbFiledName));
            }
            string sql = sb.ToString();
            var sqlParameters = new List<SQLParameter>();
            foreach(var packageUid in packageUIds) {
                foreach(var filedName in fieldMapping.filedNamesOfTable) {
                    sqlParameters.Add(new SQLParameter(dialect.quoteParameter(filedName), packageUid));
                }
                sqlExecutor.executeSQL(sql, sqlParameters);
                // Clearing after each execution means the next uid starts with an empty parameter
                // list instead of piling up bindings from earlier uids.
                sqlParameters.Clear();
            }
        }
        public static void persistSelectResult(string entityName, SelectResult selectResult) {
            // Uses the executor from the shared configuration instead of one passed in by the
            // caller.
            persistSelectResult(SyncConfigurationContainer.instance.sqlExecutor, entityName, selectResult);
        }

        /// <summary>
        /// REPLACE INTO path, used when some mapping of the entity has no unique columns. For each
        /// table mapped to the entity it keeps only the entity fields that appear in the result,
        /// then runs one statement per row; N rows with M matched columns give N statements with M
        /// parameters each.
        /// </summary>
        public static void persistSelectResult2(SQLExecutor sqlExecutor, string entityName, SelectResult selectResult) {
            // Nothing is written for a missing or empty row set, so no mapping lookup happens in
            // that case.
            if(selectResult.rowResults == null || selectResult.rowResults.Count == 0) return;
            IList<Mapping> mappings = SyncConfigurationContainer.instance.get(entityName);//获取实体和表的映射关系
            if(mappings == null || mappings.Count == 0)return;
            var dialect = SyncConfigurationContainer.instance.dialect;
            var fields = selectResult.fields;
            foreach(var mapping in mappings) {
                var fieldMapping = mapping.fieldMapping;
                IList<int?> fieldIndexes = new List<int?>();
                IList<string> filedNamesOfTable = new List<string>();
                foreach(var filedNameOfEntity in fieldMapping.filedNamesOfEntity) {
                    for(int i = 0; i<fields.Count; i++) {
                        Field field = fields[i];
                        // Field names are compared case-insensitively, and the break keeps only
                        // the first result column that matches each entity field.
                        if(filedNameOfEntity.Equals(field.name, StringComparison.CurrentCultureIgnoreCase) ) {
                            fieldIndexes.Add(i);
                            filedNamesOfTable.Add(fieldMapping.getFiledNameOfTable(filedNameOfEntity));
                            break;
                        }
                    }
                }
                // A mapped table with none of its fields in the result is skipped instead of
                // getting an empty column list.
                if(fieldIndexes.Count == 0) continue;
                StringBuilder sb = new StringBuilder();
                sb.Append(" replace into ").Append(dialect.openQuote()).Append(mapping.tableName).Append(dialect.closeQuote());
                sb.Append(" (");
                foreach(var a in fieldIndexes) {
                    int colIndex= (int)a;//实体字段在结果集中的下标
                    sb.Append(dialect.openQuote());
                    sb.Append(fieldMapping.getFiledNameOfTable(fields[colIndex].name));
                    sb.Append(dialect.closeQuote());
                    sb.Append(",");
                }
                // Drops the trailing comma; this is safe because the check above guarantees at
                // least one column.
                sb.Length = sb.Length - 1;
                sb.Append(") ");
                sb.Append("values (");
                foreach(var rowResult in selectResult.rowResults) {
                    StringBuilder sb2 = new StringBuilder();
                    // The shared header is copied into a fresh builder for each row, so every
                    // row's values are added to the same column list without changing the header.
                    sb2.Append(sb);
                    IList<SQLParameter> sqlParameters = new List<SQLParameter>();
                    foreach(var fieldIndex in fieldIndexes) {
                        int colIndex2= (int)fieldIndex;
                        sb2.Append(dialect.quoteParameter(fields[colIndex2].name));
                        sqlParameters.Add(new SQLParameter(fields[colIndex2].name, rowResult.values[colIndex2]));
                        sb2.Append(",");
                    }
                    sb2.Length = sb2.Length - 1;
                    sb2.Append(")");
                    var sql = sb2.ToString();
                    sqlExecutor.executeSQL(sql, sqlParameters);                        
                }
            }
        }

        /// <summary>
        /// Picks the write strategy for the entity as a whole: if even one mapping lacks unique
        /// columns, every mapping goes through the REPLACE INTO path. Otherwise each mapped table
        /// gets one INSERT per row that ends in an ON CONFLICT DO UPDATE clause.
        /// </summary>
        public static void persistSelectResult(SQLExecutor sqlExecutor, string entityName, SelectResult selectResult) {
            if(selectResult.rowResults == null || selectResult.rowResults.Count == 0) return;
            IList<Mapping> mappings = SyncConfigurationContainer.instance.get(entityName);//获取实体和表的映射关系
            if(mappings == null || mappings.Count == 0)return;
            // Because of the Any check, one mapping without unique columns is enough to send all
            // mappings down the replace path.
            if(mappings.Any(o=> o.uniqueFieldMapping == null || !o.uniqueFieldMapping.filedNamesOfTable.Any()) ) {
                persistSelectResult2(sqlExecutor, entityName, selectResult);
            } else {
                //遍历每个映射实体-表的静态配置
                var dialect = SyncConfigurationContainer.instance.dialect;
                var fields = selectResult.fields;
                foreach(var mapping in mappings) {
                    var fieldMapping = mapping.fieldMapping;
                    IList<int?> fieldIndexes = new List<int?>();
                    IList<string> filedNamesOfTable = new List<string>();
                    foreach(var filedNameOfEntity in fieldMapping.filedNamesOfEntity) {
                        //从获取到的selectResult数据中获取fields，也即我们要同步的字段信息
                        for(int i = 0; i<fields.Count; i++) {
                            Field field = fields[i];
                            if(filedNameOfEntity.Equals(field.name, StringComparison.CurrentCultureIgnoreCase) ) {
                                fieldIndexes.Add(i);
                                filedNamesOfTable.Add(fieldMapping.getFiledNameOfTable(filedNameOfEntity));
                                break;
                            }
                        }
                    }
                    // As in the replace path, tables with no matched columns produce no statement.
                    if(fieldIndexes.Count == 0) continue;
                    StringBuilder sb = new StringBuilder();
                    sb.Append(" insert into ").Append(dialect.openQuote()).Append(mapping.tableName).Append(dialect.closeQuote());
                    sb.Append(" (");
                    //构建 insert into table （列，列....列）
                    //构建最终字段名（列写法）
                    foreach(var a in fieldIndexes) {
                        int colIndex= (int)a;
                        sb.Append(dialect.openQuote());
                        sb.Append(fieldMapping.getFiledNameOfTable(fields[colIndex].name));
                        sb.Append(dialect.closeQuote());
                        sb.Append(",");
                    }
                    sb.Length = sb.Length - 1;
                    sb.Append(") ");
                    sb.Append("values (");
                    //拼接values值，多行更新。
                    //遍历全部的rowResults（所有的行数据）
                    foreach(var rowResult in selectResult.rowResults) {
                        // Each row builds its own copy of the header, so rows never share SQL text
                        // or parameter lists.
                        StringBuilder sb2 = new StringBuilder();
                        sb2.Append(sb);
                        IList<SQLParameter> sqlParameters = new List<SQLParameter>();
                        foreach(var fieldIndex in fieldIndexes) {
                            int colIndex2= (int)fieldIndex;
                            sb2.Append(dialect.quoteParameter(fields[colIndex2].name));//拼接?，占位符
                            //fieldIndexes【实体的需要展示的字段】
                            sqlParameters.Add(new SQLParameter(fields[colIndex2].name, rowResult.values[colIndex2]));
                            sb2.Append(",");
                        }
                        sb2.Length = sb2.Length - 1;
                        sb2.Append(")");
                        //有唯一索引的情况，改写冲突时的动作
                        if(mapping.uniqueFieldMapping!=null && mapping.uniqueFieldMapping.filedNamesOfTable.Any()) {
                            // Uses the upsert form shared by SQLite and PostgreSQL. With matched
                            // columns userId and enable and unique column userId, one row gives
                            // roughly insert into "t" ("userId","enable") values (?userId,?enable)
                            // ON CONFLICT(userId) DO UPDATE SET
                            // "userId"=excluded."userId","enable"=excluded."enable".
                            sb2.Append(" ON CONFLICT(");
                            foreach(var t in mapping.uniqueFieldMapping.filedNamesOfTable) {
                                // Unique column names are written without the dialect's quotes,
                                // unlike the column names elsewhere in the statement.
                                sb2.Append(t);
                                sb2.Append(",");
                            }
                            sb2.Length = sb2.Length - 1;
                            sb2.Append(") DO UPDATE SET");
                            // Every matched column is overwritten from the excluded row, including
                            // the unique columns themselves, so a conflicting row ends up holding
                            // the new values.
                            foreach(var fieldIndex in fieldIndexes) {
                                int colIndex2= (int)fieldIndex;
                                string columnName = fieldMapping.getFiledNameOfTable(fields[colIndex2].name);
                                sb2.Append(dialect.openQuote());
                                sb2.Append(columnName);
                                sb2.Append(dialect.closeQuote());
                                sb2.Append("=excluded.");
                                sb2.Append(dialect.openQuote());
                                sb2.Append(columnName);
                                sb2.Append(dialect.closeQuote());
                                sb2.Append(",");
                            }
                            // Drops the trailing comma left by the SET list.
                            sb2.Length = sb2.Length - 1;
                        }
                        var sql = sb2.ToString();
                        //执行本地数据库sql语句
                        //数据同步到客户端的本地数据库
                        sqlExecutor.executeSQL(sql, sqlParameters);                        
                    }
                }
            }
        }
    }
    }

namespace cn.dalrerio.peltalin.sync.subscription {    
    /// <summary>
    /// Name and value pair passed to SQLExecutor.executeSQL; both stay settable after construction.
    /// </summary>
    [Serializable]public class SQLParameter {
        string _name;
        
        object _value;
        public SQLParameter(string name, object value) {
            _name = name;
            _value = value;
        }
        
        public virtual string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        
        public virtual object value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
