/*
 * Three guider scheduling records. The first is a rule with uid tagged UniqueField, a name, a
 * creation time and a short enable value. The second is a rule item that points back to its rule
 * through ruleUserId and ruleUid and gives an hourType with hourStart and hourEnd. The third is a
 * per-guider setting that places a guider on a datetime with a scheduleType and an optional rule
 * uid. Links between them are by matching values only, and nothing here checks that the rule
 * exists. The setting's properties are virtual, while the other two classes' properties are not.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncGuiderScheduleRule : Entity
    {
        int _userId;

        long _uid;

        string _name;

        DateTime _createdDatetime;

        /// <summary>
        /// enable is a short that defaults to 0 on a new instance.
        /// </summary>
        short _enable;

        public int userId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        [UniqueField]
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

        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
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

        public short enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
            }
        }
    }

    /// <summary>
    /// This record carries no UniqueField, and its own identifier is an int id.
    /// </summary>
    public class SyncGuiderScheduleRuleItem : Entity
    {
        int _id;

        /// <summary>
        /// This is an int, matching the int userId of SyncGuiderScheduleRule, so together with
        /// ruleUid it locates the parent rule.
        /// </summary>
        int _ruleUserId;

        long _ruleUid;

        /// <summary>
        /// This is a short whose meaning of values is not defined in this class.
        /// </summary>
        short _hourType;

        /// <summary>
        /// hourStart and hourEnd are plain ints. Nothing here fixes their unit or range or requires
        /// hourStart to be below hourEnd.
        /// </summary>
        int _hourStart;

        int _hourEnd;

        DateTime _createdDatetime;

        /// <summary>
        /// This is nullable and stays null until first set, while createdDatetime defaults to
        /// DateTime.MinValue.
        /// </summary>
        DateTime? _updatedDatetime;

        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public int ruleUserId
        {
            get
            {
                return this._ruleUserId;
            }
            set
            {
                this._ruleUserId = value;
            }
        }

        public long ruleUid
        {
            get
            {
                return this._ruleUid;
            }
            set
            {
                this._ruleUid = value;
            }
        }

        public short hourType
        {
            get
            {
                return this._hourType;
            }
            set
            {
                this._hourType = value;
            }
        }

        public int hourStart
        {
            get
            {
                return this._hourStart;
            }
            set
            {
                this._hourStart = value;
            }
        }

        public int hourEnd
        {
            get
            {
                return this._hourEnd;
            }
            set
            {
                this._hourEnd = value;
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

        public DateTime? updatedDatetime
        {
            get
            {
                return this._updatedDatetime;
            }
            set
            {
                this._updatedDatetime = value;
            }
        }
    }

    /// <summary>
    /// Setting that places one guider, by guiderUid, on a datetime with a scheduleType.
    /// </summary>
    public class SyncGuiderScheduleSetting : Entity
    {
        int _userId;

        long _uid;

        /// <summary>
        /// This links to a guider by uid value only.
        /// </summary>
        long _guiderUid;

        DateTime _datetime;

        int _scheduleType;

        /// <summary>
        /// This is nullable: it is null when the setting names no schedule rule, and otherwise it
        /// holds a SyncGuiderScheduleRule uid.
        /// </summary>
        long? _scheduleRuleUid;

        DateTime _createdDatetime;

        DateTime? _updatedDatetime;

        public virtual int userId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        /// <summary>
        /// Only uid is tagged UniqueField in this class, and userId is not.
        /// </summary>
        [UniqueField]
        public virtual long uid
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

        public virtual long guiderUid
        {
            get
            {
                return this._guiderUid;
            }
            set
            {
                this._guiderUid = value;
            }
        }

        public virtual DateTime datetime
        {
            get
            {
                return this._datetime;
            }
            set
            {
                this._datetime = value;
            }
        }

        public virtual int scheduleType
        {
            get
            {
                return this._scheduleType;
            }
            set
            {
                this._scheduleType = value;
            }
        }

        public virtual long? scheduleRuleUid
        {
            get
            {
                return this._scheduleRuleUid;
            }
            set
            {
                this._scheduleRuleUid = value;
            }
        }

        public virtual DateTime createdDatetime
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

        public virtual DateTime? updatedDatetime
        {
            get
            {
                return this._updatedDatetime;
            }
            set
            {
                this._updatedDatetime = value;
            }
        }
    }
}
