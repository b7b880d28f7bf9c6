/*
 * Holds integer codes for point exchange kinds; rules are queried using
 * POINT_EXCHANGE_GIFT_PRODUCT.
 */
namespace cn.dalrerio.peltalin.checkout.discount.rule.point
{
	public class PointExchangeType
	{
		public const int POINT_EXCHANGE_MONEY = 1;
		public const int POINT_EXCHANGE_PRODUCT = 2;
		public const int POINT_EXCHANGE_MONEYANDPRODUCT = 3;
		public const int POINT_EXCHANGE_GIFT_PRODUCT = 0;
		public const int POINT_EXCHANGE_GIFT_COUPON = 1;
	}

}
