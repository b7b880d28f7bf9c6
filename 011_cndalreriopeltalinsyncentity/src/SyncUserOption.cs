/*
 * Holds one user's option settings for sync as a flat set of properties. These cover point and
 * amount exchange values, printer templates for ticket, kitchen and chit printing with a selection
 * for each, balance wipe and rounding settings, messages, fee rates and several integer flags. No
 * accessor validates or transforms its value. The nullable members can tell an unset value apart
 * from zero, while the plain int members read as 0 until they are assigned.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserOption : Entity
    {
        private int? _userId;

        /// <summary>
        /// The UniqueField here is userId itself, and it is nullable; SyncNutrient,
        /// SyncUserOperationReason and SyncUserPrinter mark a uid instead, and this class has no
        /// uid member.
        /// </summary>
        [UniqueField]
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// The two exchange values are separate nullable decimals; nothing here keeps one as the
        /// inverse of the other.
        /// </summary>
        private decimal? _amountExchangePoint;

        public virtual decimal? amountExchangePoint
        {
            get { return _amountExchangePoint; }
            set { _amountExchangePoint = value; }
        }

        private decimal? _pointExchangeAmount;

        public virtual decimal? pointExchangeAmount
        {
            get { return _pointExchangeAmount; }
            set { _pointExchangeAmount = value; }
        }

        /// <summary>
        /// As an sbyte? this holds -128 to 127 or null, and the class gives no meaning to
        /// particular values.
        /// </summary>
        private sbyte? _populateFromStore;

        public virtual sbyte? populateFromStore
        {
            get { return _populateFromStore; }
            set { _populateFromStore = value; }
        }

        private decimal? _weeklySalesTarget;

        public virtual decimal? weeklySalesTarget
        {
            get { return _weeklySalesTarget; }
            set { _weeklySalesTarget = value; }
        }

        /// <summary>
        /// Ticket templates come in three text variants, the plain one plus those suffixed 80 and
        /// 110, and each is stored independently.
        /// </summary>
        private String _ticketPrinterTemplate;

        public virtual String ticketPrinterTemplate
        {
            get { return _ticketPrinterTemplate; }
            set { _ticketPrinterTemplate = value; }
        }

        private String _ticketPrinterTemplate80;

        public virtual string ticketPrinterTemplate80
        {
            get { return _ticketPrinterTemplate80; }
            set { _ticketPrinterTemplate80 = value; }
        }

        private string _ticketPrinterTemplate110;

        public virtual string ticketPrinterTemplate110
        {
            get { return _ticketPrinterTemplate110; }
            set { _ticketPrinterTemplate110 = value; }
        }

        /// <summary>
        /// A nullable int kept beside the three ticket templates; this class does not tie its value
        /// to any of them.
        /// </summary>
        private int? _selectedTicketPrinterTemplate;

        public virtual int? selectedTicketPrinterTemplate
        {
            get { return _selectedTicketPrinterTemplate; }
            set { _selectedTicketPrinterTemplate = value; }
        }

        private String _kitchenPrinterTemplate;

        public virtual String kitchenPrinterTemplate
        {
            get { return _kitchenPrinterTemplate; }
            set { _kitchenPrinterTemplate = value; }
        }

        /// <summary>
        /// Kitchen printing has only the plain and 80 variants, with no 110 counterpart.
        /// </summary>
        private String _kitchenPrinterTemplate80;

        public virtual String kitchenPrinterTemplate80
        {
            get { return _kitchenPrinterTemplate80; }
            set { _kitchenPrinterTemplate80 = value; }
        }

        /// <summary>
        /// Like the ticket selection, this is a nullable int that is not checked against the
        /// available variants.
        /// </summary>
        private int? _selectedKitchenPrinterTemplate;

        public virtual int? selectedKitchenPrinterTemplate
        {
            get { return _selectedKitchenPrinterTemplate; }
            set { _selectedKitchenPrinterTemplate = value; }
        }

        private String _chitPrinterTemplate;

        public virtual String chitPrinterTemplate
        {
            get { return _chitPrinterTemplate; }
            set { _chitPrinterTemplate = value; }
        }

        /// <summary>
        /// Chit printing likewise has a plain and an 80 variant, with a nullable selection in
        /// selectedChitPrinterTemplate.
        /// </summary>
        private String _chitPrinterTemplate80;

        public virtual String chitPrinterTemplate80
        {
            get { return _chitPrinterTemplate80; }
            set { _chitPrinterTemplate80 = value; }
        }

        private int? _selectedChitPrinterTemplate;

        public virtual int? selectedChitPrinterTemplate
        {
            get { return _selectedChitPrinterTemplate; }
            set { _selectedChitPrinterTemplate = value; }
        }

        /// <summary>
        /// From here the settings are plain ints, so an entity that never had them assigned carries
        /// 0 rather than null.
        /// </summary>
        private int _barcodeProductPoint;

        public virtual int barcodeProductPoint
        {
            get { return _barcodeProductPoint; }
            set { _barcodeProductPoint = value; }
        }

        private int _stockBelowZero;

        public virtual int stockBelowZero
        {
            get { return _stockBelowZero; }
            set { _stockBelowZero = value; }
        }

        /// <summary>
        /// Six balance settings split wiping and rounding by unit name. They are independent ints,
        /// and nothing here stops several of them from being non-zero at once.
        /// </summary>
        private int _balanceKeepWindow;
        public virtual int balanceKeepWindow
        {
            get { return _balanceKeepWindow; }
            set { _balanceKeepWindow = value; }
        }
        private int _balanceWipeZeroJiao;
        public virtual int balanceWipeZeroJiao
        {
            get { return _balanceWipeZeroJiao; }
            set { _balanceWipeZeroJiao = value; }
        }
        private int _balanceWipeZeroFen;
        public virtual int balanceWipeZeroFen
        {
            get { return _balanceWipeZeroFen; }
            set { _balanceWipeZeroFen = value; }
        }
        private int _balanceRoundingYuan;
        public virtual int balanceRoundingYuan
        {
            get { return _balanceRoundingYuan; }
            set { _balanceRoundingYuan = value; }
        }
        private int _balanceRoundingJiao;
        public virtual int balanceRoundingJiao
        {
            get { return _balanceRoundingJiao; }
            set { _balanceRoundingJiao = value; }
        }
        private int _balanceRoundingFen;
        public virtual int balanceRoundingFen
        {
            get { return _balanceRoundingFen; }
            set { _balanceRoundingFen = value; }
        }

        /// <summary>
        /// Free text; both null and empty are accepted.
        /// </summary>
        private String _ticketReceiptMessage;

        public virtual String ticketReceiptMessage
        {
            get { return _ticketReceiptMessage; }
            set { _ticketReceiptMessage = value; }
        }

        /// <summary>
        /// webOrderRewarning, customerPayAuth and customerPaidSendSms are plain ints that default
        /// to 0, and no value range is enforced on them.
        /// </summary>
        private int _webOrderRewarning;

        public virtual int webOrderRewarning
        {
            get { return _webOrderRewarning; }
            set { _webOrderRewarning = value; }
        }

        private int _customerPayAuth;

        public virtual int customerPayAuth
        {
            get { return _customerPayAuth; }
            set { _customerPayAuth = value; }
        }

        private int _customerPaidSendSms;

        public virtual int customerPaidSendSms
        {
            get { return _customerPaidSendSms; }
            set { _customerPaidSendSms = value; }
        }

        private string _labelMessage;

        public virtual string labelMessage {
            get { return _labelMessage; }
            set { _labelMessage = value; }
        }

        /// <summary>
        /// shareCustomer, customerRechargeToHeadquarter and showCustomerSecretInfoAtTerminal return
        /// to nullable ints, so an unset value stays null.
        /// </summary>
        private int? _shareCustomer;

        public virtual int? shareCustomer {
            get { return _shareCustomer; }
            set { _shareCustomer = value; }
        }

        /// <summary>
        /// Rates are stored as given with no range check; this class does not fix whether 6 or 0.06
        /// is meant.
        /// </summary>
        private decimal? _taxFeeRate;

        public virtual decimal? taxFeeRate
        {
            get { return _taxFeeRate; }
            set { _taxFeeRate = value; }
        }

        private decimal? _serviceFeeRate;

        public virtual decimal? serviceFeeRate
        {
            get { return _serviceFeeRate; }
            set { _serviceFeeRate = value; }
        }

        private int? _customerRechargeToHeadquarter;

        public virtual int? customerRechargeToHeadquarter
        {
            get { return _customerRechargeToHeadquarter; }
            set { _customerRechargeToHeadquarter = value; }
        }

        private int? _showCustomerSecretInfoAtTerminal;

        public virtual int? showCustomerSecretInfoAtTerminal {
            get { return _showCustomerSecretInfoAtTerminal; }
            set { _showCustomerSecretInfoAtTerminal = value; }
        }

        /// <summary>
        /// A single string; any list structure inside it is left to whoever reads it.
        /// </summary>
        private String _balanceWipeLimitPayMethods;

        public virtual string balanceWipeLimitPayMethods
        {
            get { return _balanceWipeLimitPayMethods; }
            set { _balanceWipeLimitPayMethods = value; }
        }
    }
}
