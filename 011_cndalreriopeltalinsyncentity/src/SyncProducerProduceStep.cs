/*
 * Pairs a producer uid with a produce step uid under its own uid and a creation time. All four are
 * non-virtual properties over private fields, and no property carries UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProducerProduceStep : Entity
    {
        private long _uid;
        /// <summary>
        /// Both references are non-nullable longs, so a missing link end shows as 0 rather than
        /// null.
        /// </summary>
        private long _producerUid;
        private long _produceStepUid;
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _createdDatetime;

        /// <summary>
        /// Unlike most entities here, these properties are not virtual.
        /// </summary>
        public long uid
        {
            get
            {
                return this._uid;
            }
            set
            {
                this._uid = value;
            }
        }

        public long producerUid
        {
            get
            {
                return this._producerUid;
            }
            set
            {
                this._producerUid = value;
            }
        }

        public long produceStepUid
        {
            get
            {
                return this._produceStepUid;
            }
            set
            {
                this._produceStepUid = value;
            }
        }

        public DateTime createdDatetime
        {
            get
            {
                return this._createdDatetime;
            }
            set
            {
                this._createdDatetime = value;
            }
        }
    }
}
