/*
 * Holds one coupon payment switch for a user: a pay method code tagged UniqueField, a sub number,
 * a display name, an int enable flag and an optional order number.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// SyncCouponPaySwitch object for NHibernate mapped table 'coupon_pay_switch'.
	/// </summary>
    public class SyncCouponPaySwitch : Entity
	{
		public long id {get; set;}
        public int userId { get; set; }
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public string paymethodCode { get; set; }
		public int paySubNumber {get; set;}
		public string showName {get; set;}
		public int enable {get; set;}
		public int? orderNum {get; set;}
	}
}
