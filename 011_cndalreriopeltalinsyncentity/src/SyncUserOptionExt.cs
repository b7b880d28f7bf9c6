/*
 * Holds a user's print template options, with userId the only property tagged UniqueField. Each
 * document kind has a selector plus template strings in width variants. Pre-ticket and delivery
 * have a base and an 80 variant with int? selectors. Reserve, recharge, allocation and order
 * voucher add a 110 variant and are non-virtual auto-properties. Only recharge has an extra data
 * string.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserOptionExt : Entity
    {
        private int? _userId;
        private int? _selectedPreTicketPrinterTemplate;
        private string _preTicketPrinterTemplate;
        /// <summary>
        /// The 80 variant is a separate string from the base template, so setting one leaves the
        /// other unchanged.
        /// </summary>
        private string _preTicketPrinterTemplate80;
        private int? _selectedDeliveryPrinterTemplate;
        private string _deliveryPrinterTemplate;
        private string _deliveryPrinterTemplate80;

        /// <summary>
        /// The tagged userId is an int?, so an instance can exist with a null userId.
        /// </summary>
        [UniqueField]
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// The selector and the template strings are stored independently; nothing here checks that
        /// a selected value matches a stored template.
        /// </summary>
        public virtual int? selectedPreTicketPrinterTemplate
        {
            get { return _selectedPreTicketPrinterTemplate; }
            set { _selectedPreTicketPrinterTemplate = value; }
        }
        public virtual string preTicketPrinterTemplate
        {
            get { return _preTicketPrinterTemplate; }
            set { _preTicketPrinterTemplate = value; }
        }
        public virtual string preTicketPrinterTemplate80
        {
            get { return _preTicketPrinterTemplate80; }
            set { _preTicketPrinterTemplate80 = value; }
        }
        public virtual int? selectedDeliveryPrinterTemplate
        {
            get { return _selectedDeliveryPrinterTemplate; }
            set { _selectedDeliveryPrinterTemplate = value; }
        }
        public virtual string deliveryPrinterTemplate
        {
            get { return _deliveryPrinterTemplate; }
            set { _deliveryPrinterTemplate = value; }
        }
        public virtual string deliveryPrinterTemplate80
        {
            get { return _deliveryPrinterTemplate80; }
            set { _deliveryPrinterTemplate80 = value; }
        }

        /// <summary>
        /// The reserve selector is int?, while the recharge, allocation and order voucher selectors
        /// below are short?, so their values must fit in a short.
        /// </summary>
        public int? selectedReservePrinterTemplate { get; set; }
        public string reservePrinterTemplate { get; set; }
        public string reservePrinterTemplate80 { get; set; }
        public string reservePrinterTemplate110 { get; set; }

        public short? selectedRechargePrinterTemplate { get; set; }
        public string rechargePrinterTemplate { get; set; }
        public string rechargePrinterTemplate80 { get; set; }
        public string rechargePrinterTemplate110 { get; set; }
        public string rechargePrinterTemplateExtData { get; set; }

        public short? selectedAllocationPrinterTemplate { get; set; }
        public string allocationPrinterTemplate { get; set; }
        public string allocationPrinterTemplate80 { get; set; }
        public string allocationPrinterTemplate110 { get; set; }

        public short? selectedOrderVoucherPrinterTemplate { get; set; }
        public string orderVoucherPrinterTemplate { get; set; }
        public string orderVoucherPrinterTemplate80 { get; set; }
        public string orderVoucherPrinterTemplate110 { get; set; }
    }
}
