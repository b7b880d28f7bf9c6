/*
 * Carries point exchange amounts and settings as nullable values, with uid the only property
 * tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPointExchangeAmount:Entity
    {
        private int? _userId;
        private long? _uid;
        private decimal? _pointExchangeAmount;
        private decimal? _amountToExchange;

        /// <summary>
        /// Unlike the properties below, these two are non-virtual auto-properties with
        /// compiler-generated storage.
        /// </summary>
        public short? amountExchangeMode { get; set; }
        public decimal? maxPercentage { get; set; }

        /// <summary>
        /// userId is int? while uid is long?, so a long user id must be narrowed to int before it
        /// can be assigned here.
        /// </summary>
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [UniqueField]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public virtual decimal? pointExchangeAmount
        {
            get { return _pointExchangeAmount; }
            set { _pointExchangeAmount = value; }
        }
        public virtual decimal? amountToExchange
        {
            get { return _amountToExchange; }
            set { _amountToExchange = value; }
        }
    }
}
