/*
 * Describes one allocation plan as plain auto-properties: its owner, destination, contact details,
 * quantity, status and timestamps. It also holds optional links to the request, split and order it
 * relates to. It derives from Entity and has no behaviour, so every rule about status values, or
 * about which links are filled, lives in the code that reads and writes it. Nullable members are
 * optional. Non-nullable numeric members read as 0 when unset.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>拨货单</summary>
    public class SyncAllocationPlan : Entity
    {
        /// <summary>用户Id</summary>
        public long userId { get; set; }
        /// <summary>拨货单Id</summary>
        public long uid { get; set; }

        /// <summary>订单编号</summary>
        public string orderNo { get; set; }

        /// <summary>订单来源类型 0:门店叫货 1:其他 2 网订 3 电订 4 电商 5 t网订</summary>
        public int orderSourceType { get; set; }

        /// <summary>叫货登记表Id</summary>
        public long? productRequestId { get; set; }

        /// <summary>配送路线Id</summary>
        public long deliveryRouteId { get; set; }

        /// <summary>分店Id</summary>
        public long? targetStoreId { get; set; }

        /// <summary>联系人</summary>
        public string contactName { get; set; }

        /// <summary>联系手机</summary>
        public string contactNumber { get; set; }

        /// <summary>联系电话</summary>
        public string contactTel { get; set; }

        /// <summary>叫货数</summary>
        public decimal requestProductQuantity { get; set; }

        /// <summary>状态  '状态 0:新增 1:已分配 2:已完成 3:已取消'</summary>
        public short status { get; set; }

        /// <summary>是否取消</summary>
        public short enabled { get; set; }

        /// <summary>订单创建时间</summary>
        public DateTime createdDatetime { get; set; }

        /// <summary>系统上次修改时间</summary>
        public DateTime sysUpdateDatetime { get; set; }

        /// <summary>配送路线门店排序号</summary>
        public long deliveryRouteStoreSortNumber { get; set; }

        /// <summary>
        /// productOrderId is an int? while the other ids here are long, so a value above
        /// int.MaxValue (2,147,483,647) cannot be stored in it.
        /// </summary>
        public int? productOrderId { get; set; }

        /// <summary>
        /// Optional link; null means no split id is set, which is distinct from 0.
        /// </summary>
        public long? productRequestSplitId { get; set; }

        /// <summary>
        /// originalOrderNo is a separate string from orderNo and may be null or empty; nothing in
        /// the class ties the two together.
        /// </summary>
        public string originalOrderNo { get; set; }
        /// <summary>拨货单开单人</summary>
        public long? createCashierUid { get; set; }
        /// <summary>拨单人,是操作[拨货Uid]的人 也可以是自动拨 空表自动拨</summary>
        public long? allocationPlanCashierUid { get; set; }

        /// <summary>
        /// Free text; this class sets no length limit on it.
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// printedNum is nullable, and C# lifted arithmetic makes null + 1 stay null, so a count
        /// that starts as null has to be set to 0 before it is incremented.
        /// </summary>
        public int? printedNum { get; set; }

        /// <summary>叫货订单编号</summary>
        public string productRequestOrderNumber { get; set; }

        /// <summary>指定发货时间</summary>
        public DateTime? specifiedDeliveryTime { get; set; }

        /// <summary>指定到货时间</summary>
        public DateTime? specifiedArriveTime { get; set; }

        /// <summary>创建人-线上云会员模式为会员uid  线上直营云其它默认为10000 线下为登入用户iD</summary>
        public long? createUserId { get; set; }

        /// <summary>商品区域</summary>
        public long? productAreaUid { get; set; }

        /// <summary>
        /// Nullable long; it stays null when unset.
        /// </summary>
        public long? originalAllocationPlanUid { get; set; }
 
        /// <summary>业务大类型0：物流运输，1：附属服务，2：其他费用</summary>
        public short? businessType { get; set; }

        /// <summary>联系地址</summary>
        public string contactAddress { get; set; }

        /// <summary>
        /// This timestamp is nullable, unlike createdDatetime, and nothing here ties it to
        /// productRequestId, so either can be set without the other.
        /// </summary>
        public DateTime? productRequestCreatedDatetime { get; set; }
    }
}
