/*
 * Holds one product on an appointment, using private backing fields behind virtual properties.
 * Every value is nullable, so a fresh instance has all fields null rather than zero. sellPrice is
 * an auto-property and, unlike the rest, is not virtual, so a subclass cannot override it.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncAppointmentProduct object for NHibernate mapped table '_pmt_appointment_product'.
    /// </summary>
    public class SyncAppointmentProduct : Entity 
    {
        #region Private Fields
        
        /// <summary>
        /// userId is int? here, while uid and the other ids are long?.
        /// </summary>
        private System.Nullable<int> _userId;
        private System.Nullable<long> _uid;
        private System.Nullable<long> _appointmentUid;
        private System.Nullable<long> _productUid;
        
        #endregion
        #region Public Properties
        public virtual System.Nullable<int> userId
		{
            get { return _userId; }
            set { _userId = value; }
		}

        public virtual System.Nullable<long> uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        
        public virtual System.Nullable<long> appointmentUid
        {
            get { return _appointmentUid; }
            set { _appointmentUid = value; }
        }
        
        public virtual System.Nullable<long> productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        /// <summary>
        /// sellPrice has no explicit backing field in the private region above and keeps its value
        /// on its own.
        /// </summary>
        public System.Nullable<decimal> sellPrice { get; set; }
        #endregion
    }
}
