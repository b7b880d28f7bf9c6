/*
 * Carries a single order number string as an entity, with no other fields and no UniqueField
 * marker.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrder : Entity
    {
        private string _orderNo;
        /// 
        /// 订单编号
        /// 
        public string orderNo
        {
            get { return _orderNo; }
            set { _orderNo = value; }
        }

    }
}
