/*
 * Holds one client printer: its name, a restaurant area and rule strings in private fields behind
 * non-virtual properties. Timestamps, a sort value and an order type rule are kept as
 * auto-properties after them. Only uid carries UniqueField. The rule values are single strings, so
 * whatever format they hold is parsed elsewhere.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// SyncClientPrinter object for NHibernate mapped table '_client_printer'.
	/// </summary>
	public class SyncClientPrinter : Entity 
	{
        #region Private Fields

        private long _userId;
        private long _uid;
        private string _name;
        private string _restaurantArea;
        /// <summary>
        /// These two rule strings and printOrderTypeRule below may each be null or empty; nothing
        /// in the class checks their content.
        /// </summary>
        private string _clientPrintTypeRule;
        private string _portTypeRule;

        #endregion
		#region Public Properties

        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string restaurantArea
        {
            get { return _restaurantArea; }
            set { _restaurantArea = value; }
        }

        public string clientPrintTypeRule
        {
            get { return _clientPrintTypeRule; }
            set { _clientPrintTypeRule = value; }
        }

        public string portTypeRule
        {
            get { return _portTypeRule; }
            set { _portTypeRule = value; }
        }

        /// <summary>
        /// Both timestamps are non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime createDatetime { get; set; }
        public DateTime sysUpdateDatetime { get; set; }

        /// <summary>
        /// printSort is nullable, so a printer with no sort value holds null instead of 0.
        /// </summary>
        public short? printSort { get; set; }

        public string printOrderTypeRule { get; set; }

        #endregion
    }
}
