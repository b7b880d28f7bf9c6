/*
 * Records, per account, whether a payment method is switched on, along with its display name and
 * channel. The method is keyed by the int payMethodCode, the only member marked UniqueField.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPayMethodSwitch : Entity
    {
        private int? _userId;
        /// 
        /// 账号
        /// 
        public int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _payMethod;
        /// 
        /// 支付方式
        /// 
        public string payMethod
        {
            get { return _payMethod; }
            set { _payMethod = value; }
        }

        private int _payMethodCode;
        /// 
        /// 支付方式编号
        /// 
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public int payMethodCode
        {
            get { return _payMethodCode; }
            set { _payMethodCode = value; }
        }

        /// <summary>
        /// Nullable, so a switch whose enable is unset is in neither of the two documented states.
        /// </summary>
        private int? _enable;
        /// 
        /// 1 不禁用 0 禁用
        /// 
        public int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        /// 
        /// 展示名
        /// 
        public string showName { get; set; }

        public string payChannel { get; set; }
    }
}
