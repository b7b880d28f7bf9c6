/*
 * Reads per-user checkout switches from the user configuration supplied by
 * DataProviderManager.DataProvider, each under its own numeric key, and turns the string value
 * into a flag or setting. No value is cached here, so each call goes back to the data provider.
 * Most switches are on only for "1". A few are on unless the stored value is a particular string,
 * so for them a missing value means on.
 */
using System;
using cn.dalrerio.peltalin.checkout.data;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class DiscountSwitch
    {
        public static Boolean shoppingCardUnsuperPromotion(int? userId)
        {
            String shoppingCardSwitch = DataProviderManager.DataProvider.getUserConfigValue(userId, 1002);
            // A null or missing value compares unequal to "1", so this and the other "== \"1\""
            // switches read as false when unset.
            return shoppingCardSwitch == "1";
        }

        public static Boolean rewardCouponWhenCouponApplied(int? userId)
        {
            String isHasCouponAndReward = DataProviderManager.DataProvider.getUserConfigValue(userId, 166);
            return isHasCouponAndReward == "1";
        }

        public static Boolean comboShallAutoMatch(int? userId)
        {
            string isAutoMatch = DataProviderManager.DataProvider.getUserConfigValue(userId, 181);
            // On unless the value is exactly "0", so an unset value means true.
            return isAutoMatch != "0";
        }

        public static Boolean usePassProductNeedGaingPoint(int? userId)
        {
            String isHasPoint = DataProviderManager.DataProvider.getUserConfigValue(userId, 603);
            return isHasPoint == "1";
        }

        public static Boolean serviceFeeLevyTax(int? userId)
        {
            String levyTax = DataProviderManager.DataProvider.getUserConfigValue(userId, 132);
            return levyTax == "1";
        }

        // 服务费依赖销售商品明细
        public static Boolean serviceFeeBaseOnDiscountResult(int? userId)
        {
            String result = DataProviderManager.DataProvider.getUserConfigValue(userId, 151);
            // On unless the value is "1", so an unset value means true.
            return result != "1";
        }

        public static Boolean diffCashBackSuper(int? userId)
        {
            String diff = DataProviderManager.DataProvider.getUserConfigValue(userId, 564);
            return diff == "1";
        }

        public static Boolean cashBackSuperPromotion(int? userId)
        {
            String cashBackSuper = DataProviderManager.DataProvider.getUserConfigValue(userId, 806);
            // On unless the value is "1", so an unset value means true.
            return cashBackSuper != "1";
        }

        public static Boolean comboSuperProductDiscount(int? userId)
        {
            String diff = DataProviderManager.DataProvider.getUserConfigValue(userId, 604);
            return diff == "1";
        }

        public static Boolean manualSuperCashBackDiscount(int? userId)
        {
            String manualSuperCashBackDiscount = DataProviderManager.DataProvider.getUserConfigValue(userId, 606);
            return manualSuperCashBackDiscount == "1";
        }

        public static Boolean redemptionSuperPromotion(int? userId)
        {
            String switchValue = DataProviderManager.DataProvider.getUserConfigValue(userId, 100010);
            return "1" == switchValue;
        }

        public static Boolean openSuperPromotion(int? userId)
        {
            String switchValue = DataProviderManager.DataProvider.getUserConfigValue(userId, 1088);
            // Both "1" and "2" count as on. getSuperPromotion returns the raw value so callers can
            // tell the two apart.
            return "1" == switchValue || "2" == switchValue;
        }

        public static String getSuperPromotion(int? userId)
        {
            return DataProviderManager.DataProvider.getUserConfigValue(userId, 1088);
        }

        //获取舍入方式
        public static RoundingType getMoneyRoundingType(int? userId)
        {
            String roundingType = DataProviderManager.DataProvider.getUserConfigValue(userId, 1095);
            // Any value but "1", including none, falls back to ROUNDING_FEN.
            if ("1" == roundingType)
            {
                return RoundingType.WIPE_ZERO_LI;
            }

            return RoundingType.ROUNDING_FEN;
        }
        
        public static Boolean isLog(int userId, Int64 customerUid)
        {
            String customerLogUid = DataProviderManager.DataProvider.getUserConfigValue(userId, -101);
            // True for every customer when set to "1". Otherwise it is true only when the value
            // equals this customer's uid as text and that uid is positive.
            return "1" == customerLogUid || (customerUid > 0 && customerLogUid == customerUid.ToString());
        }

        public static Boolean openPaymethodLimit(int userId)
        {
            String paymethodLimit = DataProviderManager.DataProvider.getUserConfigValue(userId, 8196);
            return "1" == paymethodLimit;
        }

        public static Boolean openTaxByOriginal(int userId)
        {
            String openTaxByOriginal = DataProviderManager.DataProvider.getUserConfigValue(userId, 1514);
            return "1" == openTaxByOriginal;
        }
        
        public static Decimal? prepaidCardLimit(int userId)
        {
            String limit = DataProviderManager.DataProvider.getUserConfigValue(userId, 1430);
            // An empty or blank value means no limit (null). Any other value goes to
            // Decimal.Parse, which throws FormatException for text that is not a number.
            return limit == null || limit.Trim().Length <= 0 ? (Decimal?)null : Decimal.Parse(limit);
        }

        // 第三方折扣支撑足额抵扣
        public static Boolean thirdDiscountSuperPromotion(int userId)
        {
            String switchValue = DataProviderManager.DataProvider.getUserConfigValue(userId, 1451);
            return "1" == switchValue;
        }

        // 整单折扣支持一口价优惠
        public static Boolean entireDiscountFixPrice(int userId)
        {
            String switchValue = DataProviderManager.DataProvider.getUserConfigValue(userId, 1470);
            return "1" == switchValue;
        }

        // 开启支付方式舍入配置
        public static Boolean openPaymethodRounding(int userId)
        {
            String switchValue = DataProviderManager.DataProvider.getUserConfigValue(userId, 9279);
            return "1" == switchValue;
        }
    }
}
