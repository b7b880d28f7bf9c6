/*
 * Adds per-cashier limits: lowest discount, lowest discount price and a days limit for cancelling
 * tickets. They are tied to cashierUid, the UniqueField member, rather than to a uid of its own.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCashierExt : Entity
    {
        /// <summary>
        /// userId and cashierUid are non-nullable, so an unset value reads as 0, while the three
        /// limits stay null when absent.
        /// </summary>
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _cashierUid;
        [UniqueField]
        public virtual long cashierUid { get { return _cashierUid; } set { _cashierUid = value; } }

        private int? _lowestDiscount;
        public virtual int? lowestDiscount { get { return _lowestDiscount; } set { _lowestDiscount = value; } }

        private decimal? _lowestDiscountPrice;
        public virtual decimal? lowestDiscountPrice { get { return _lowestDiscountPrice; } set { _lowestDiscountPrice = value; } }

        private int? _cancelTicketDaysLimit;
        public virtual int? cancelTicketDaysLimit { get { return _cancelTicketDaysLimit; } set { _cancelTicketDaysLimit = value; } }
    }
}
