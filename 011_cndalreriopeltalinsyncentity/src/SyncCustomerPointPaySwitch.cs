using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Member payment switch. Both code and userId carry UniqueField, so together they identify a
    /// record.
    /// </summary>
    public class SyncCustomerPointPaySwitch : Entity
    {
        /// <summary>
        /// 是	用户UID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 是	支付方式编号：
        /// "O"*10000：会员支付，例："O100001代表会员支付
        /// </summary>
        [UniqueField]
        public string code { get; set; }

        /// <summary>
        /// 是	显示名称
        /// </summary>
        public string showName { get; set; }

        /// <summary>
        /// 是	对应收银支付方式：ExcellentMemberPay - 超级会员时段支付、MemberPay - 会员支付
        /// </summary>
        public string payMethod { get; set; }

        /// <summary>
        /// 是	同收银端
        /// 0：不允许使用POSPal会员系统 1：允许使用POSPal会员系统
        /// </summary>
        public string usePeltalinCustomer { get; set; }

        /// <summary>
        /// This userId is a string, unlike the numeric userId on the other records. Compare it as
        /// text.
        /// </summary>
        [UniqueField]
        public string userId { get; set; }
        /// <summary>
        /// 是	支付类型
        /// </summary>
        public string currencyType { get; set; }
    }
}
