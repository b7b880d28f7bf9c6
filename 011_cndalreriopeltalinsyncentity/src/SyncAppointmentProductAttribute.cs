/*
 * Holds one attribute of a product on an appointment. It links the appointment, the appointment
 * product and the product by nullable long ids, and carries a group, name and value as strings.
 * Every property is virtual and only reads or writes its private field, with no checks or
 * conversion, so null and empty strings pass through unchanged.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncAppointmentProductAttribute object for NHibernate mapped table '_pmt_appointment_product_attribute'.
    /// </summary>
    public class SyncAppointmentProductAttribute : Entity 
    {
        #region Private Fields
        
        /// <summary>
        /// Only userId is int?; the other ids are long?, and all of them start as null.
        /// </summary>
        private System.Nullable<int> _userId;
        private System.Nullable<long> _productAttributeUid;
        private System.Nullable<long> _appointmentUid;
        private System.Nullable<long> _appointmentProductUid;
        private System.Nullable<long> _productUid;
        /// <summary>
        /// Group, name and value are free strings, and nothing here enforces that a name belongs to
        /// its group or that a value is non-empty.
        /// </summary>
        private string _attributeGroup;
        private string _attributeName;
        private string _attributeValue;
        
        #endregion
        #region Public Properties
        public virtual System.Nullable<int> userId
		{
            get { return _userId; }
            set { _userId = value; }
		}

        public virtual System.Nullable<long> productAttributeUid
        {
            get { return _productAttributeUid; }
            set { _productAttributeUid = value; }
        }

        public virtual System.Nullable<long> appointmentUid
        {
            get { return _appointmentUid; }
            set { _appointmentUid = value; }
        }
        
        /// <summary>
        /// appointmentProductUid and productUid are stored separately, and nothing in the class
        /// relates the two values.
        /// </summary>
        public virtual System.Nullable<long> appointmentProductUid
        {
            get { return _appointmentProductUid; }
            set { _appointmentProductUid = value; }
        }
        
        public virtual System.Nullable<long> productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }
        
        /// <summary>
        /// Each string property returns exactly what was last assigned, including null, so callers
        /// that compare attributes must handle null themselves.
        /// </summary>
        public virtual string attributeGroup
        {
            get { return _attributeGroup; }
            set { _attributeGroup = value; }
        }
        
        public virtual string attributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }
        
        public virtual string attributeValue
        {
            get { return _attributeValue; }
            set { _attributeValue = value; }
        }
        
        #endregion
    }
}
