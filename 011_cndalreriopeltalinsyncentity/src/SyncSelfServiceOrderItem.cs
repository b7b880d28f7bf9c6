/*
 * Models one line of a self-service order. The line is joined to its order through orderNo and to
 * a product through productUid. It carries name, quantity, unit and comment, package fields,
 * discount data, an optional hang-order temp uid, extension JSON and a total. It has no
 * UniqueField member, and every member is a non-virtual auto-property.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    //自助下单子订单
    public class SyncSelfServiceOrderItem : Entity
    {
        //本次订单流水号
        public long id
        {
            get;
            set;
        }

        //主订单的订单编号.
        public string orderNo
        {
            get;
            set;
        }

        public long productUid
        {
            // productUid, packageUid, packageCount and packageGroupUid are non-nullable, so an
            // item outside any package reads 0 in each package field.
            get;
            set;
        }

        //本次购买的商品名称
        public string productName
        {
            get;
            set;
        }

        //本次购买的商品数量
        public decimal productQuantity
        {
            get;
            set;
        }

        //本次购买商品的备注
        public string comment
        {
            get;
            set;
        }

        //商品单位名称
        public string unit
        {
            get;
            set;
        }

        //组合套餐编号
        public string packageNo
        {
            get;
            set;
        }

        //套餐商品UID (如果该商品属于某个套餐的)
        public long packageUid
        {
            get;
            set;
        }

        public int packageCount
        {
            get;
            set;
        }

        public long packageGroupUid
        {
            get;
            set;
        }

        //折扣类型json字符串
        public string discountTypes
        {
            // discountTypes is raw JSON text beside discountPrice and totalAmount, and none of the
            // three is derived from another here.
            get;
            set;
        }

        //折扣金额
        public decimal? discountPrice
        {
            get;
            set;
        }

        public long? hangOrderTempUid
        {
            get;
            set;
        }

        //扩展字段. 将json内容格式化成字符串后存储
        public string extData
        {
            get;
            set;
        }

        //该子订单的总金额
        public decimal? totalAmount
        {
            get;
            set;
        }
    }
}
