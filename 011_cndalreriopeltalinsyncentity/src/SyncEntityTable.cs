/*
 * Holder for the lowercase names of product-related tables, written without separators. A field
 * name does not always match its string: productAttributeMappingTable holds
 * "productattributepackagemapping". Look a table up by its string value rather than deriving it
 * from the field name.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// This struct has only static members, so instances carry no state and the names are reached
    /// through the type.
    /// </summary>
    public struct SyncEntityTable
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of copying them in at compile time.
        /// </summary>
        public static readonly string productTable = "product";
        public static readonly string productCommonAttributeTable = "productcommonattribute";
        public static readonly string cateTable = "cate";
        public static readonly string caseProductItemForRetailTable = "caseproductitemforretail";

        public static readonly string combProductItemTable = "combproductitem";
        public static readonly string productTagMappingTable = "producttagmapping";

        public static readonly string productOptionTable = "productoption";
        public static readonly string productUnitExchangeTable = "productunitexchange";

        /// <summary>
        /// 服饰属性
        /// </summary>
        public static readonly string productAttributeForClothingTable = "productattributeforclothing";

        /// <summary>
        /// 商品SPU图片表
        /// </summary>
        public static readonly string productSpuImageTable = "productspuimage";

        /// <summary>
        /// 商品图片表
        /// </summary>
        public static readonly string productImageTable = "productimage";

        /// <summary>
        /// 客户可见商品价格
        /// </summary>
        public static readonly string productCustomerPriceTable = "productcustomerprice";

        /// <summary>
        /// 商品附加条码表
        /// </summary>
        public static readonly string productExtBarcodesTable = "productextbarcodes";

        /// <summary>
        /// 商品所属供应商范围
        /// </summary>
        public static readonly string productSupplierRangeTable = "productsupplierrange";

        /// <summary>
        /// 商品属性
        /// </summary>
        public static readonly string productAttributeMappingTable = "productattributepackagemapping";

        /// <summary>
        /// 商品可选桌位
        /// </summary>
        public static readonly string productRestaurantTableTable = "productrestauranttable";
    }
}
