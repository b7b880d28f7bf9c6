/*
 * Holds plain data records for a sync layer. Each class derives from Entity and exposes its values
 * as get/set properties, either over private fields or as auto-properties, with no validation,
 * conversion or logic of its own. Properties that identify a record carry UniqueField, and several
 * product links carry ForeignKey with the string "SyncProduct". The classes never call each other
 * and share no state, so a value set on an instance is returned unchanged, and the order of calls
 * does not matter. Nullable types keep null apart from zero, while plain int, long and decimal
 * members read 0 on a new instance.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Guide record. Every field here is nullable except _limitGuideProduct, which is a plain int.
    /// So a fresh instance reports limitGuideProduct as 0, and that 0 can't be told apart from one
    /// set on purpose.
    /// </summary>
    public class SyncGuider : Entity
    {
        private int? _userId;
        private String _jobNumber;
        private String _name;
        private String _tel;
        /// <summary>
        /// Both timestamps are stored as text, not DateTime, so nothing here parses them or checks
        /// their format. Any string, including an empty one, comes back exactly as assigned.
        /// SyncProduct holds the same pair as DateTime?, so copying between the two needs a
        /// conversion by the caller.
        /// </summary>
        private String _createdDatetime;
        private String _updatedDatetime;
        private int? _enable;
        private long? _uid;
        private String _photoPath;
        private String _remarks;
        private int _limitGuideProduct;
        public virtual int? userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual String jobNumber
        {
            get { return this._jobNumber; }
            set { this._jobNumber = value; }
        }
        public virtual String name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        public virtual String tel
        {
            get { return this._tel; }
            set { this._tel = value; }
        }
        public virtual String createdDatetime
        {
            get { return this._createdDatetime; }
            set { this._createdDatetime = value; }
        }
        public virtual String updatedDatetime
        {
            get { return this._updatedDatetime; }
            set { this._updatedDatetime = value; }
        }
        public virtual int? enable
        {
            get { return this._enable; }
            set { this._enable = value; }
        }
        /// <summary>
        /// uid is the only property in this class marked UniqueField. It is nullable, so an
        /// instance built without it holds null in the marked property.
        /// </summary>
        [UniqueField]
        public virtual long? uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual String photoPath
        {
            get { return this._photoPath; }
            set { this._photoPath = value; }
        }
        public virtual String remarks
        {
            get { return this._remarks; }
            set { this._remarks = value; }
        }
        public virtual int limitGuideProduct
        {
            get { return this._limitGuideProduct; }
            set { this._limitGuideProduct = value; }
        }
        /// <summary>
        /// This auto-property is not virtual, unlike the field-backed properties above, so a
        /// derived type can hide it but not override it. Int16? keeps null distinct from 0.
        /// </summary>
        public Int16? showInClient { get; set; }
    }

    /// <summary>
    /// Pass product record. It refers to other records only through numbers such as productUid and
    /// promotionRuleUid. Nothing here checks that those uids exist, or that the time and usage
    /// limit values agree with one another.
    /// </summary>
    public class SyncPassProduct : Entity
    {
        private long? _uid;
        private int? _userId;
        /// <summary>
        /// This public, non-virtual auto-property sits among the private fields and has its own
        /// hidden storage rather than a named field.
        /// </summary>
        public DateTime? eventsBeginTime { get; set; }
        private int? _passProductType;
        private String _description;
        private int? _promotionRuleUserId;
        private long? _productUid;
        private long? _promotionRuleUid;
        private int? _times;
        private decimal? _price;
        private int? _enable;
        private int? _timeLimitable;
        /// <summary>
        /// Unlike timeLimitable, this is a plain int. A new instance therefore reports
        /// timeLimitType as 0 even while timeLimitable is still null.
        /// </summary>
        private int _timeLimitType;
        /// <summary>
        /// The begin and end bounds are independent DateTime? values, and nothing orders them. An
        /// end earlier than the begin, or either bound left null, is stored exactly as given.
        /// </summary>
        private DateTime? _limitBeginDateTime;
        private DateTime? _limitEndDateTime;
        /// <summary>
        /// durationInDays is kept apart from the begin/end window. Both may be set at once, and
        /// nothing in this class picks one over the other.
        /// </summary>
        private int? _durationInDays;
        /// <summary>
        /// usageLimitType is Int16? while usageLimitTimes beside it is int?. Both can be null, and
        /// neither is checked against the other.
        /// </summary>
        private Int16? _usageLimitType;
        private int? _usageLimitTimes;
        private int? _showInRShop;
        private int? _usageLimitInCreated;
        private int? _sourceType;
        private int? _timeCustomizable;
        private String _instructions;
        private Int16? _setTimeBySell;
        public Int16? selfrefundable { get; set; }

        /// <summary>
        /// Marked UniqueField with no argument. Compare SyncProduct.uid and
        /// SyncProductAttribute.uid, which pass true to the attribute constructor.
        /// </summary>
        [UniqueField]
        public virtual long? uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual int? userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual int? passProductType
        {
            get { return this._passProductType; }
            set { this._passProductType = value; }
        }
        public virtual String description
        {
            get { return this._description; }
            set { this._description = value; }
        }
        public virtual int? promotionRuleUserId
        {
            get { return this._promotionRuleUserId; }
            set { this._promotionRuleUserId = value; }
        }
        public virtual long? productUid
        {
            get { return this._productUid; }
            set { this._productUid = value; }
        }
        public virtual long? promotionRuleUid
        {
            get { return this._promotionRuleUid; }
            set { this._promotionRuleUid = value; }
        }
        public virtual int? times
        {
            get { return this._times; }
            set { this._times = value; }
        }
        /// <summary>
        /// A nullable decimal, so a price of null stays distinct from a price of 0m.
        /// </summary>
        public virtual decimal? price
        {
            get { return this._price; }
            set { this._price = value; }
        }
        public virtual int? enable
        {
            get { return this._enable; }
            set { this._enable = value; }
        }
        public virtual int? timeLimitable
        {
            get { return this._timeLimitable; }
            set { this._timeLimitable = value; }
        }
        public virtual int timeLimitType
        {
            get { return this._timeLimitType; }
            set { this._timeLimitType = value; }
        }
        public virtual DateTime? limitBeginDateTime
        {
            get { return this._limitBeginDateTime; }
            set { this._limitBeginDateTime = value; }
        }
        public virtual DateTime? limitEndDateTime
        {
            get { return this._limitEndDateTime; }
            set { this._limitEndDateTime = value; }
        }
        public virtual int? durationInDays
        {
            get { return this._durationInDays; }
            set { this._durationInDays = value; }
        }
        public virtual Int16? usageLimitType
        {
            get { return this._usageLimitType; }
            set { this._usageLimitType = value; }
        }
        public virtual int? usageLimitTimes
        {
            get { return this._usageLimitTimes; }
            set { this._usageLimitTimes = value; }
        }
        public virtual int? showInRShop
        {
            get { return this._showInRShop; }
            set { this._showInRShop = value; }
        }
        public virtual int? usageLimitInCreated
        {
            get { return this._usageLimitInCreated; }
            set { this._usageLimitInCreated = value; }
        }
        public virtual int? sourceType
        {
            get { return this._sourceType; }
            set { this._sourceType = value; }
        }
        public virtual int? timeCustomizable
        {
            get { return this._timeCustomizable; }
            set { this._timeCustomizable = value; }
        }
        public virtual String instructions
        {
            get { return this._instructions; }
            set { this._instructions = value; }
        }
        /// <summary>
        /// Not virtual, unlike the properties around it, though it still forwards to
        /// _setTimeBySell. A derived type can hide it but not override it.
        /// </summary>
        public Int16? setTimeBySell
        {
            get { return this._setTimeBySell; }
            set { this._setTimeBySell = value; }
        }
        /// <summary>
        /// Two more non-virtual auto-properties, declared after the field-backed members. They read
        /// null until set.
        /// </summary>
        public String imgUrl { get; set; }
        public Int16? durationActivateMode { get; set; }
    }

    /// <summary>
    /// Product record. ForeignKey attributes elsewhere in this file pass the string "SyncProduct",
    /// which matches this class's name. That string is not tied to the type at compile time, so
    /// renaming this class would leave those strings unchanged.
    /// </summary>
    public class SyncProduct : Entity
    {
        /// <summary>
        /// An int? id is held next to the long? uid. Only uid carries UniqueField, and nothing here
        /// keeps the two values in step.
        /// </summary>
        private int? _id;
        private long? _uid;
        private long? _categoryUid;
        private long? _supplierUid;
        private int? _userId;
        private String _name;
        private String _barcode;
        private decimal? _buyPrice;
        private decimal? _sellPrice;
        /// <summary>
        /// stock, maxStock and minStock are independent decimal? values. Nothing enforces minStock
        /// &lt;= stock &lt;= maxStock, and decimal allows fractional amounts such as 2.5 as well as
        /// negatives.
        /// </summary>
        private decimal? _stock;
        private decimal? _maxStock;
        private decimal? _minStock;
        private String _pinyin;
        private decimal? _sellPrice2;
        private decimal? _customerPrice;
        /// <summary>
        /// Kept as text, while createdDatetime and updatedDatetime here are DateTime?. So this
        /// value is not parsed. shelfLife beside it is a bare int? whose unit this code does not
        /// fix.
        /// </summary>
        private String _productionDate;
        private int? _shelfLife;
        /// <summary>
        /// attribute1 to attribute4 use plain private fields. attribute5 to attribute10 further
        /// down use private auto-properties instead, but callers of the public properties see no
        /// difference.
        /// </summary>
        private String _attribute1;
        private String _attribute2;
        private String _attribute3;
        private String _attribute4;
        private int? _isPoint;
        private int? _isCustomerDiscount;
        private int? _enable;
        private String _description;
        private DateTime? _createdDatetime;
        private DateTime? _updatedDatetime;
        private int? _isGift;
        private int? _isCaseProduct;
        /// <summary>
        /// This is a private auto-property, not a field like those above. The public noStock
        /// property therefore forwards through a second property to hidden storage, and reads and
        /// writes behave just as they would with a field.
        /// </summary>
        private Int16? _noStock { get; set; }

        public virtual int? id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        /// <summary>
        /// Marked UniqueField(true), as is SyncProductAttribute.uid, while the other uids in this
        /// file use UniqueField with no argument. The true is passed to the attribute's
        /// constructor.
        /// </summary>
        [UniqueField(true)]
        public virtual long? uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual long? categoryUid
        {
            get { return this._categoryUid; }
            set { this._categoryUid = value; }
        }
        public virtual long? supplierUid
        {
            get { return this._supplierUid; }
            set { this._supplierUid = value; }
        }
        public virtual int? userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual String name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        public virtual String barcode
        {
            get { return this._barcode; }
            set { this._barcode = value; }
        }
        public virtual decimal? buyPrice
        {
            get { return this._buyPrice; }
            set { this._buyPrice = value; }
        }
        public virtual decimal? sellPrice
        {
            get { return this._sellPrice; }
            set { this._sellPrice = value; }
        }
        public virtual decimal? stock
        {
            get { return this._stock; }
            set { this._stock = value; }
        }
        public virtual decimal? maxStock
        {
            get { return this._maxStock; }
            set { this._maxStock = value; }
        }
        public virtual decimal? minStock
        {
            get { return this._minStock; }
            set { this._minStock = value; }
        }
        public virtual String pinyin
        {
            get { return this._pinyin; }
            set { this._pinyin = value; }
        }
        public virtual decimal? sellPrice2
        {
            get { return this._sellPrice2; }
            set { this._sellPrice2 = value; }
        }
        public virtual decimal? customerPrice
        {
            get { return this._customerPrice; }
            set { this._customerPrice = value; }
        }
        public virtual String productionDate
        {
            get { return this._productionDate; }
            set { this._productionDate = value; }
        }
        public virtual int? shelfLife
        {
            get { return this._shelfLife; }
            set { this._shelfLife = value; }
        }
        public virtual String attribute1
        {
            get { return this._attribute1; }
            set { this._attribute1 = value; }
        }
        public virtual String attribute2
        {
            get { return this._attribute2; }
            set { this._attribute2 = value; }
        }
        public virtual String attribute3
        {
            get { return this._attribute3; }
            set { this._attribute3 = value; }
        }
        public virtual String attribute4
        {
            get { return this._attribute4; }
            set { this._attribute4 = value; }
        }
        public virtual int? isPoint
        {
            get { return this._isPoint; }
            set { this._isPoint = value; }
        }
        public virtual int? isCustomerDiscount
        {
            get { return this._isCustomerDiscount; }
            set { this._isCustomerDiscount = value; }
        }
        public virtual int? enable
        {
            get { return this._enable; }
            set { this._enable = value; }
        }
        public virtual String description
        {
            get { return this._description; }
            set { this._description = value; }
        }
        /// <summary>
        /// Here the timestamps are DateTime?, unlike the string timestamps on SyncGuider. A null
        /// stays null, and no time zone handling is applied.
        /// </summary>
        public virtual DateTime? createdDatetime
        {
            get { return this._createdDatetime; }
            set { this._createdDatetime = value; }
        }
        public virtual DateTime? updatedDatetime
        {
            get { return this._updatedDatetime; }
            set { this._updatedDatetime = value; }
        }
        public virtual int? isGift
        {
            get { return this._isGift; }
            set { this._isGift = value; }
        }
        public virtual int? isCaseProduct
        {
            get { return this._isCaseProduct; }
            set { this._isCaseProduct = value; }
        }

        public virtual Int16? noStock
        {
            get { return this._noStock; }
            set { this._noStock = value; }
        }
        /// <summary>
        /// Attributes 5 to 10 each pair a private auto-property with a public virtual wrapper, the
        /// same shape as noStock. Each starts as null.
        /// </summary>
        private String _attribute5 { get; set; }

        public virtual String attribute5
        {
            get { return this._attribute5; }
            set { this._attribute5 = value; }
        }
        private String _attribute6 { get; set; }

        public virtual String attribute6
        {
            get { return this._attribute6; }
            set { this._attribute6 = value; }
        }
        private String _attribute7 { get; set; }

        public virtual String attribute7
        {
            get { return this._attribute7; }
            set { this._attribute7 = value; }
        }
        private String _attribute8 { get; set; }

        public virtual String attribute8
        {
            get { return this._attribute8; }
            set { this._attribute8 = value; }
        }
        private String _attribute9 { get; set; }

        public virtual String attribute9
        {
            get { return this._attribute9; }
            set { this._attribute9 = value; }
        }
        private String _attribute10 { get; set; }

        public virtual String attribute10
        {
            get { return this._attribute10; }
            set { this._attribute10 = value; }
        }
    }

    /// <summary>
    /// Attribute value record. userId, uid and packageUid are plain value types, so on a new
    /// instance each reads 0 rather than null. An unset uid cannot be told from a uid of 0.
    /// </summary>
    public class SyncProductAttribute : Entity
    {
        private int _userId;
        private long _uid;
        private String _attributeGroup;
        private String _attributeName;
        private String _attributeValue;
        private long _packageUid;
        /// <summary>
        /// sortValue is held as text. If values are sorted as strings, "10" comes before "9", so
        /// numeric order needs padding or parsing by whoever sorts. SyncPromotionCombo keeps its
        /// sortValue as an int.
        /// </summary>
        private String _sortValue;
        /// <summary>
        /// These four public, non-virtual auto-properties sit beside the field-backed ones. No
        /// relation between limitForSell and minSellQuantity is checked here.
        /// </summary>
        public long? limitForSell { get; set; }
        public Int16? fixedPrice { get; set; }
        public String attributeCode { get; set; }
        public int? minSellQuantity { get; set; }
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        [UniqueField(true)]
        public virtual long uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual String attributeGroup
        {
            get { return this._attributeGroup; }
            set { this._attributeGroup = value; }
        }
        public virtual String attributeName
        {
            get { return this._attributeName; }
            set { this._attributeName = value; }
        }
        public virtual String attributeValue
        {
            get { return this._attributeValue; }
            set { this._attributeValue = value; }
        }
        public virtual long packageUid
        {
            get { return this._packageUid; }
            set { this._packageUid = value; }
        }
        public virtual String sortValue
        {
            get { return this._sortValue; }
            set { this._sortValue = value; }
        }
    }

    /// <summary>
    /// Link record between a product attribute and a product. It has no uid of its own. Exactly two
    /// properties carry UniqueField, productAttributeUid and productUid, and only productUid also
    /// carries ForeignKey.
    /// </summary>
    public class SyncProductAttributeMapping : Entity
    {
        /// <summary>
        /// Both uids are plain longs. A link that has not been filled in therefore reads 0 for each
        /// uid rather than null.
        /// </summary>
        private int _userId;
        private long _productAttributeUid;
        private long _productUid;
        private Int16? _suggest;
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        [UniqueField]
        public virtual long productAttributeUid
        {
            get { return this._productAttributeUid; }
            set { this._productAttributeUid = value; }
        }
        /// <summary>
        /// This is the one property in the class with both marks. Its value is a number matching a
        /// product uid by value only, and nothing here looks the product up.
        /// </summary>
        [UniqueField]
        [ForeignKey("SyncProduct")]
        public virtual long productUid
        {
            get { return this._productUid; }
            set { this._productUid = value; }
        }
        /// <summary>
        /// Not virtual, unlike the other properties in this class. Int16? keeps an unset suggestion
        /// as null instead of 0.
        /// </summary>
        public Int16? suggest
        {
            get { return this._suggest; }
            set { this._suggest = value; }
        }
    }

    /// <summary>
    /// Image record for a product. productName and barcode are held on the image next to
    /// productUid, and nothing here keeps them matched to the product that productUid names.
    /// </summary>
    public class SyncProductImage : Entity
    {
        private int? _userId;
        private long? _uid;
        private String _productName;
        private String _barcode;
        private int? _isReview;
        /// <summary>
        /// sbyte? holds -128 to 127 or null, unlike isReview beside it, which is int?. An int value
        /// assigned here needs an explicit cast. Outside that range, such a cast wraps in an
        /// unchecked context, so 200 becomes -56, and throws in a checked context.
        /// </summary>
        private sbyte? _isCover;
        private String _path;
        private DateTime? _createdDatetime;
        private DateTime? _updatedDatetime;
        private long? _productUid;
        public virtual int? userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        [UniqueField]
        public virtual long? uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual String productName
        {
            get { return this._productName; }
            set { this._productName = value; }
        }
        public virtual String barcode
        {
            get { return this._barcode; }
            set { this._barcode = value; }
        }
        public virtual int? isReview
        {
            get { return this._isReview; }
            set { this._isReview = value; }
        }
        public virtual sbyte? isCover
        {
            get { return this._isCover; }
            set { this._isCover = value; }
        }
        public virtual String path
        {
            get { return this._path; }
            set { this._path = value; }
        }
        public virtual DateTime? createdDatetime
        {
            get { return this._createdDatetime; }
            set { this._createdDatetime = value; }
        }
        public virtual DateTime? updatedDatetime
        {
            get { return this._updatedDatetime; }
            set { this._updatedDatetime = value; }
        }
        /// <summary>
        /// Nullable even though it is marked ForeignKey, so an image can carry null here. Nothing
        /// in this class rejects that.
        /// </summary>
        [ForeignKey("SyncProduct")]
        public virtual long? productUid
        {
            get { return this._productUid; }
            set { this._productUid = value; }
        }
    }

    /// <summary>
    /// Per-product option record. Its only UniqueField property is productUid, which also carries
    /// ForeignKey, so the class has no uid of its own.
    /// </summary>
    public class SyncProductOption : Entity
    {
        private int _userId;
        /// <summary>
        /// These two fields have no underscore and no property. They are reached only through the
        /// get/set method pairs below, so they do not appear among the type's properties, unlike
        /// the other values in this class.
        /// </summary>
        private String eShopDisplayName;
        private int? _productOrder;
        /// <summary>
        /// hideFromEShop and newHideFromEShop are two separate int? values, and nothing here
        /// derives one from the other.
        /// </summary>
        private int? _hideFromEShop;
        private decimal? eShopSellPrice;
        private long? _productUid;
        private Int16? _hideFromSelfService;
        private int? _newHideFromEShop;
        private Int16? _crossBorderProduct;
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        /// <summary>
        /// Java-style accessor. It returns the field as stored, including null.
        /// </summary>
        public virtual String geteShopDisplayName()
        {
            return eShopDisplayName;
        }

        /// <summary>
        /// The parameter has the same name as the field, so this. is what selects the field.
        /// Without this., the assignment would just set the parameter to itself.
        /// </summary>
        public virtual void seteShopDisplayName(String eShopDisplayName)
        {
            this.eShopDisplayName = eShopDisplayName;
        }

        public virtual int? productOrder
        {
            get { return this._productOrder; }
            set { this._productOrder = value; }
        }
        public virtual int? hideFromEShop
        {
            get { return this._hideFromEShop; }
            set { this._hideFromEShop = value; }
        }

        /// <summary>
        /// Returns the stored decimal? unchanged. Null stays null, and there is no fallback to any
        /// product price.
        /// </summary>
        public virtual decimal? geteShopSellPrice()
        {
            return eShopSellPrice;
        }

        /// <summary>
        /// As with seteShopDisplayName, this. distinguishes the field from the same-named
        /// parameter.
        /// </summary>
        public virtual void seteShopSellPrice(decimal? eShopSellPrice)
        {
            this.eShopSellPrice = eShopSellPrice;
        }
        [ForeignKey("SyncProduct")]
        [UniqueField]
        public virtual long? productUid
        {
            get { return this._productUid; }
            set { this._productUid = value; }
        }
        public virtual Int16? hideFromSelfService
        {
            get { return this._hideFromSelfService; }
            set { this._hideFromSelfService = value; }
        }
        public virtual int? newHideFromEShop
        {
            get { return this._newHideFromEShop; }
            set { this._newHideFromEShop = value; }
        }
        /// <summary>
        /// Not virtual, unlike most properties in this class, so a derived type can hide it but not
        /// override it.
        /// </summary>
        public Int16? crossBorderProduct
        {
            get { return this._crossBorderProduct; }
            set { this._crossBorderProduct = value; }
        }
    }

    /// <summary>
    /// Cash-back rule record. uid, userId and promotionRuleUid are plain values that read 0 until
    /// set, while the amounts are decimal? and may stay null. Nothing here computes a cash back.
    /// For example, requireAmount 100 and backAmount 10 are stored as two numbers, and
    /// stackableQuantity is not checked against them.
    /// </summary>
    public class SyncPromotionCashBack : Entity
    {

        private long _uid;
        private int _userId;
        private long _promotionRuleUid;
        private decimal? _requireAmount;
        private int? _stackableQuantity;
        private decimal? _backAmount;
        private long? _promotionProductSelectionRuleUid;

        [UniqueField]
        public virtual long uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual long promotionRuleUid
        {
            get { return this._promotionRuleUid; }
            set { this._promotionRuleUid = value; }
        }
        public virtual decimal? requireAmount
        {
            get { return this._requireAmount; }
            set { this._requireAmount = value; }
        }
        public virtual int? stackableQuantity
        {
            get { return this._stackableQuantity; }
            set { this._stackableQuantity = value; }
        }
        public virtual decimal? backAmount
        {
            get { return this._backAmount; }
            set { this._backAmount = value; }
        }
        public virtual long? promotionProductSelectionRuleUid
        {
            get { return this._promotionProductSelectionRuleUid; }
            set { this._promotionProductSelectionRuleUid = value; }
        }


    }

    /// <summary>
    /// Combo line record. uid is long?, while promotionRuleUid, productUid and
    /// promotionComboGroupUid are plain longs. So a new instance has a null uid but 0 in each link.
    /// No property here carries ForeignKey, including productUid.
    /// </summary>
    public class SyncPromotionCombo : Entity
    {

        private long? _uid;
        private int _userId;
        private long _promotionRuleUid;
        private long _productUid;
        private int _productQuantity;
        /// <summary>
        /// This holds a number that can match SyncPromotionComboGroup.uid, but nothing here looks
        /// the group up or checks that it exists.
        /// </summary>
        private long _promotionComboGroupUid;
        private long? _promotionOptionPackageUid;
        /// <summary>
        /// A plain decimal, so an unset additionMoney reads 0m, the same as an explicit zero.
        /// </summary>
        private decimal _additionMoney;
        /// <summary>
        /// These non-virtual auto-properties read null until set. Nothing here checks
        /// defaultSelectedQuantity against maxOptionQuantity.
        /// </summary>
        public String platformShowName { get; set; }
        public int? defaultSelectedQuantity { get; set; }
        public int? maxOptionQuantity { get; set; }
        private int _sortValue;


        [UniqueField]
        public virtual long? uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual long promotionRuleUid
        {
            get { return this._promotionRuleUid; }
            set { this._promotionRuleUid = value; }
        }
        public virtual long productUid
        {
            get { return this._productUid; }
            set { this._productUid = value; }
        }
        public virtual int productQuantity
        {
            get { return this._productQuantity; }
            set { this._productQuantity = value; }
        }
        public virtual long promotionComboGroupUid
        {
            get { return this._promotionComboGroupUid; }
            set { this._promotionComboGroupUid = value; }
        }
        public virtual long? promotionOptionPackageUid
        {
            get { return this._promotionOptionPackageUid; }
            set { this._promotionOptionPackageUid = value; }
        }
        public virtual decimal additionMoney
        {
            get { return this._additionMoney; }
            set { this._additionMoney = value; }
        }
        /// <summary>
        /// An int here, where SyncProductAttribute keeps sortValue as a string. It is not virtual
        /// and reads 0 until set.
        /// </summary>
        public int sortValue
        {
            get { return this._sortValue; }
            set { this._sortValue = value; }
        }
    }
    /// <summary>
    /// Combo group record. comboPrice and couponComboPrice are separate decimal? values with
    /// openCouponComboPrice beside them, and nothing here makes one depend on another.
    /// </summary>
    public class SyncPromotionComboGroup : Entity
    {


        private int _userId;
        private long _promotionRuleUid;
        private long _uid;
        private String _comboName;
        private decimal? _comboPrice;
        /// <summary>
        /// A plain int, so an unset showInCategory reads 0 rather than null.
        /// </summary>
        private int _showInCategory;
        private String _defaultImagePath;
        private String _description;
        /// <summary>
        /// These public auto-properties are declared among the fields. They are not virtual and
        /// read null until set.
        /// </summary>
        public int? comboOrder { get; set; }
        public Int16? usageForRecruitCustomer { get; set; }
        public Int16? openCouponComboPrice { get; set; }
        public decimal? couponComboPrice { get; set; }
        public int? allowPosChangePrice { get; set; }
        public int? notAutoMatchCombo { get; set; }
        public virtual int userId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }
        public virtual long promotionRuleUid
        {
            get { return this._promotionRuleUid; }
            set { this._promotionRuleUid = value; }
        }
        [UniqueField]
        public virtual long uid
        {
            get { return this._uid; }
            set { this._uid = value; }
        }
        public virtual String comboName
        {
            get { return this._comboName; }
            set { this._comboName = value; }
        }
        public virtual decimal? comboPrice
        {
            get { return this._comboPrice; }
            set { this._comboPrice = value; }
        }
        public virtual int showInCategory
        {
            get { return this._showInCategory; }
            set { this._showInCategory = value; }
        }
        public virtual String defaultImagePath
        {
            get { return this._defaultImagePath; }
            set { this._defaultImagePath = value; }
        }
        public virtual String description
        {
            get { return this._description; }
            set { this._description = value; }
        }
        /// <summary>
        /// Three more non-virtual auto-properties follow the field-backed members. comboCategoryUid
        /// is a long? link and carries no ForeignKey mark.
        /// </summary>
        public String thirdPartySkuCode { get; set; }
        public int? couponUsageNum { get; set; }
        public long? comboCategoryUid { get; set; }
    }
}
