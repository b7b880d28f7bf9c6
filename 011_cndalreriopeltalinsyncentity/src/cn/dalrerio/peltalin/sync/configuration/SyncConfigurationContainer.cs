/*
 * Holds the process-wide sync configuration in one eagerly created instance, reached through
 * instance. Callers plug in a dialect, SQL executor, exception logger and parameter converter
 * through setters that return the container for chaining. They also register consumers and add
 * mappings, which go to the shared MappingCollection. Until set, the four plugged-in members are
 * null, while the consumer list and mapping collection start empty. No member takes a lock.
 */
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.sqlbuilder;
using cn.dalrerio.peltalin.sync.subscription;
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.configuration
{
    public class SyncConfigurationContainer
    {
        /// <summary>
        /// Created by the static initializer, and the private constructor prevents any other
        /// instance from being made.
        /// </summary>
        private static SyncConfigurationContainer ourInstance = new SyncConfigurationContainer();

        public static SyncConfigurationContainer instance
        {
            get { return ourInstance; }
        }

        private Dialect _dialect;

        private SQLExecutor _sqlExecutor;

        private ExceptionLogger _exceptionLogger;

        private ParameterConverter _parameterConverter;

        private IList<Consumer> _consumers = new List<Consumer>();

        private MappingCollection _mappingCollection = new MappingCollection();

        private SyncConfigurationContainer()
        {

        }

        public virtual Dialect dialect
        {
            get { return _dialect; }
        }

        /// <summary>
        /// Replaces the current dialect, including with null; the other setters behave the same
        /// way.
        /// </summary>
        public virtual SyncConfigurationContainer setDialect(Dialect dialect)
        {
            _dialect = dialect;
            return this;
        }

        public virtual SyncConfigurationContainer add(Mapping mapping)
        {
            _mappingCollection.add(mapping);
            return this;
        }

        /// <summary>
        /// The lookup ignores case and returns null for an unknown entity name.
        /// </summary>
        public virtual IList<Mapping> get(String entityName)
        {
            return _mappingCollection.get(entityName);
        }

        public virtual SQLExecutor sqlExecutor
        {
            get { return _sqlExecutor; }
        }

        public virtual SyncConfigurationContainer setSqlExecutor(SQLExecutor sqlExecutor)
        {
            _sqlExecutor = sqlExecutor;
            return this;
        }

        public virtual ExceptionLogger exceptionLogger
        {
            get { return _exceptionLogger; }
        }

        public virtual SyncConfigurationContainer setExceptionLogger(ExceptionLogger exceptionLogger)
        {
            _exceptionLogger = exceptionLogger;
            return this;
        }

        public virtual SyncConfigurationContainer addConsumer(Consumer consumer)
        {
            _consumers.Add(consumer);
            return this;
        }

        /// <summary>
        /// Returns the live list itself, so a caller that adds to it changes what every later
        /// reader sees.
        /// </summary>
        public virtual IList<Consumer> consumers
        {
            get { return _consumers; }
        }

        /// <summary>
        /// This is the same collection that add and get use, so calling addRange with isClear on it
        /// drops mappings added earlier through add.
        /// </summary>
        public virtual MappingCollection mappingCollection
        {
            get { return _mappingCollection; }
        }

        public virtual ParameterConverter parameterConverter
        {
            get { return _parameterConverter; }
        }

        public virtual SyncConfigurationContainer setParameterConverter(ParameterConverter parameterConverter)
        {
            _parameterConverter = parameterConverter;
            return this;
        }
    }
}
