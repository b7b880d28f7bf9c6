/*
 * Rule naming a merchant, a business type, tables and uids. syncVersion is not set by the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncEntityRule : Entity
    {
        public SyncEntityRule(long userId, SyncEntityBusinessType businessType,
          List<string> tables, List<long> uids)
        {
            this.userId = userId;
            // The enum is stored as its int value.
            this.businessType = (int)businessType;
            // This builds a new list, so later changes to the caller's tables do not show here. A
            // null tables argument throws from Select.
            this.tables = tables.Select(it => it.ToString()).ToList<string>();
            // This keeps the caller's list by reference, so both sides share later changes.
            this.uids = uids;
        }

        public long userId { get; set; }
        public int businessType { get; set; }

        /// <summary>
        /// 分表同步字段
        /// </summary>
        public string syncVersion { get; set; }
        public List<string> tables { get; set; }
        public List<long> uids { get; set; }

    }
}
