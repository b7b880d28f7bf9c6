using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using DataProviders;
using Newtonsoft.Json;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.Infrastructure.Extensions;
using PassProduct = cn.dalrerio.peltalin.checkout.domain.PassProduct;

namespace cn.dalrerio.peltalin.checkout.data
{
    /// <summary>
    /// The engine's data from the POS client's local SQLite database (schema/checkout.sql), read
    /// through the client's DBHelper. The promotion queries of DataProviders/* are used where they
    /// exist; the other loaders follow them: the client's database holds one store's data, rules
    /// are enabled ones, and a date loads the rules running on that day.
    /// </summary>
    public class SQLiteDataProvider : AbstractDataProvider
    {
        #region 公共

        private static List<SQLiteParameter> dateParams(DateTime? date, long? promotionCouponUid, ref string sql)
        {
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            if (date != null)
            {
                sql += "and date(pr.startDatetime) <= @NowDate and pr.endDatetime >= @NowDate ";
                param.Add(new SQLiteParameter("@NowDate", date.Value.ToString("yyyy-MM-dd HH:mm:ss.f")));
            }
            if (promotionCouponUid != null)
            {
                sql += "and pr.promotionCouponUid = @PromotionCouponUid ";
                param.Add(new SQLiteParameter("@PromotionCouponUid", promotionCouponUid));
            }
            return param;
        }

        /// <summary>
        /// Promotions of a type joined with their rule: one object per row of the rule's table.
        /// </summary>
        private static List<T> queryPromotions<T>(string fields, string table, string type, DateTime? date, long? promotionCouponUid, Func<DBThreadDataReader, T> build) where T : PromotionRuleConfiguration
        {
            string sql = "select " + fields + ",t.promotionRuleUid" + PromotionCommonProviderFields;
            sql += "from promotionrule pr inner join " + table + " t on t.promotionRuleUid = pr.uid ";
            sql += "where pr.type = @Type and pr.`enable` = 1 ";
            List<SQLiteParameter> param = dateParams(date, promotionCouponUid, ref sql);
            param.Add(new SQLiteParameter("@Type", type));
            sql += "order by pr.uid asc ";
            List<T> list = new List<T>();
            try
            {
                using (DBThreadDataReader reader = DBHelper.GetReader(sql, param.ToArray()))
                {
                    while (reader.Read())
                    {
                        T promotion = build(reader);
                        PromotionCommonProvider.buildPromotion(promotion, reader);
                        list.Add(promotion);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw;
            }
            return list;
        }

        private static string PromotionCommonProviderFields
        {
            get { return PromotionCommonProvider.getPromotionQueryField(); }
        }

        private static IList<T> entities<T>(Func<DataRow, T> map, string sql, params SQLiteParameter[] param)
        {
            try
            {
                return DBHelper.GetEntities(map, sql, param);
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw;
            }
        }

        private static decimal? dec(DBThreadDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? (decimal?)null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        private static long? lng(DBThreadDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? (long?)null : Convert.ToInt64(value);
        }

        private static int? num(DBThreadDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }

        private static string str(DBThreadDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? null : Convert.ToString(value);
        }

        private static DateTime? dateOf(DataRow row, string name)
        {
            string text = row.GetValue<string>(name, null, null, null);
            DateTime date;
            return text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// The uids as parameters @Uid0, @Uid1, ... for an "in (...)" list.
        /// </summary>
        private static string inList(IEnumerable<long> uids, out SQLiteParameter[] param)
        {
            param = uids.Select((u, i) => new SQLiteParameter("@Uid" + i, u)).ToArray();
            return string.Join(",", param.Select(p => p.ParameterName));
        }

        #endregion

        #region 配置

        public override string getUserConfigValue(int? userId, int configNumber)
        {
            IList<string> values = entities(row => row.GetValue<string>("configValue"),
                "select configValue from userconfig where configTypeNumber = @ConfigNumber and (@UserId is null or userId = @UserId) order by userId desc limit 1",
                new SQLiteParameter("@ConfigNumber", configNumber), new SQLiteParameter("@UserId", (object)userId ?? DBNull.Value));
            return values.FirstOrDefault();
        }

        #endregion

        #region 促销规则

        public override IList<PromotionGift> getPromotionGifts(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return queryPromotions("t.basketProductsAndCount,t.giftProductsAndCount,t.basketProductOptionQuantity,t.giftProductOptionQuantity,t.limitTimes,t.basketSelectionAndCount,t.giftSelectionAndCount,t.promotionType as giftMode",
                "promotiongift", "PromotionGift", date, promotionCouponUid, reader => new PromotionGift
                {
                    BasketProductsAndCount = str(reader, "basketProductsAndCount"),
                    GiftProductsAndCount = str(reader, "giftProductsAndCount"),
                    RequireItemsQuorumQuantity = dec(reader, "basketProductOptionQuantity"),
                    GiftItemsQuorumQuantity = dec(reader, "giftProductOptionQuantity"),
                    LimitTimes = num(reader, "limitTimes"),
                    BasketSelectionAndCount = str(reader, "basketSelectionAndCount"),
                    GiftSelectionAndCount = str(reader, "giftSelectionAndCount"),
                    Mode = num(reader, "giftMode").GetValueOrDefault()
                });
        }

        public override IList<PromotionProductDiscountGroup> getPromotionProductDiscounts(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return PromotionProudctDiscountProvider.QueryPromotionProudctDiscount(userId, date, promotionCouponUid);
        }

        public override IList<PromotionProductRedemption> getPromotionProductRedemptions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return PromotionProductRedemptionProvider.QueryPromotionProductRedemption(userId, date, promotionCouponUid);
        }

        public override IList<PromotionProductRedemptionGroup> getPromotionProductRedemptionGroups(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return PromotionProductRedemptionNewProvider.QueryPromotionProductRedemptionGroups(userId, date, promotionCouponUid);
        }

        public override IList<PromotionSecondProductHalfPriceGroup> getPromotionSecondProductHalfPriceGroups(int? userId, DateTime? date, long? promotionCouponUid)
        {
            List<PromotionSecondProductHalfPriceGroup> groups = queryPromotions("t.uid,t.promotionProductSelectionRuleUid,t.secondProductDiscount,t.limitSameProduct",
                "promotionsecondproducthalfpricegroup", "PromotionSecondProductHalfPrice", date, promotionCouponUid, reader => new PromotionSecondProductHalfPriceGroup
                {
                    Uid = Convert.ToInt64(reader["uid"]),
                    PromotionProductSelectionRuleUid = lng(reader, "promotionProductSelectionRuleUid"),
                    SecondProductDiscount = dec(reader, "secondProductDiscount"),
                    LimitSameProduct = num(reader, "limitSameProduct"),
                    PromotionRuleMaxDiscountableQuantity = dec(reader, "maxDiscountableQuantity")
                });
            if (groups.Count > 0)
            {
                Dictionary<long, PromotionSecondProductHalfPriceGroup> dict = groups.ToDictionary(g => g.Uid);
                entities(row =>
                {
                    PromotionSecondProductHalfPriceGroup group;
                    if (dict.TryGetValue(row.GetValue<long>("promotionSecondProductHalfPriceGroupUid"), out group))
                    {
                        group.PromotionSecondProductHalfPrices.Add(new PromotionSecondProductHalfPrice { ProductUid = row.GetValue<long>("productUid") });
                    }
                    return 0;
                }, "select promotionSecondProductHalfPriceGroupUid, productUid from promotionsecondproducthalfprice where promotionSecondProductHalfPriceGroupUid in (" + inList(dict.Keys, out SQLiteParameter[] uidParam) + ")", uidParam);
            }
            return groups;
        }

        public override IList<PromotionComboGroup> getPromotionComboGroups(int? userId, DateTime? date, long? promotionCouponUid)
        {
            List<PromotionComboGroup> groups = queryPromotions("t.uid,t.comboPrice,t.comboName,t.couponUsageNum,t.openCouponComboPrice,t.couponComboPrice,t.notAutoMatchCombo",
                "promotioncombogroup", "PromotionCombo", date, promotionCouponUid, reader => new PromotionComboGroup
                {
                    Uid = Convert.ToInt64(reader["uid"]),
                    ComboPrice = dec(reader, "comboPrice").GetValueOrDefault(),
                    ComboName = str(reader, "comboName"),
                    CouponUsageNum = num(reader, "couponUsageNum"),
                    OpenCouponComboPrice = num(reader, "openCouponComboPrice") == 1,
                    CouponComboPrice = dec(reader, "couponComboPrice").GetValueOrDefault(),
                    NotAutoMatchCombo = num(reader, "notAutoMatchCombo") == 1
                });
            if (groups.Count == 0)
            {
                return groups;
            }
            Dictionary<long, PromotionComboGroup> dict = groups.ToDictionary(g => g.Uid);
            Dictionary<string, PromotionOptionPackage> packages = new Dictionary<string, PromotionOptionPackage>();
            // A combo line in an option package is one of the package's choices; the package
            // itself is left joined so that a line whose package is missing stays a fixed line.
            entities(row =>
            {
                PromotionComboGroup group;
                if (!dict.TryGetValue(row.GetValue<long>("groupUid"), out group))
                {
                    return 0;
                }
                PromotionCombo combo = new PromotionCombo
                {
                    Uid = row.GetValue<long>("uid"),
                    GroupUid = group.Uid,
                    ProductUid = row.GetValue<long>("productUid"),
                    ProductQuantity = row.GetValue<decimal>("productQuantity"),
                    PromotionOptionPackageUid = row.GetValue<long>("packageUid"),
                    AdditionMoney = row.GetNullableValue<decimal>("additionMoney", null, null, null)
                };
                group.PromotionCombos.Add(combo);
                if (combo.PromotionOptionPackageUid > 0)
                {
                    string key = group.Uid + "_" + combo.PromotionOptionPackageUid;
                    PromotionOptionPackage package;
                    if (!packages.TryGetValue(key, out package))
                    {
                        package = new PromotionOptionPackage { Uid = combo.PromotionOptionPackageUid, OptionQuantity = row.GetNullableValue<decimal>("optionQuantity", null, null, null) ?? 1 };
                        packages[key] = package;
                        group.PromotionOptionPackages.Add(package);
                    }
                    package.PromotionCombos.Add(combo);
                }
                return 0;
            }, "select c.uid, c.groupUid, c.productUid, c.productQuantity, c.additionMoney, pop.uid as packageUid, pop.optionQuantity "
               + "from promotioncombo c left join promotionoptionpackage pop on c.promotionOptionPackageUid = pop.uid "
               + "where c.groupUid in (" + inList(dict.Keys, out SQLiteParameter[] uidParam) + ") order by c.uid", uidParam);
            return groups;
        }

        public override IList<PromotionCashBack> getPromotionCashBacks(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return queryPromotions("t.uid,t.requireAmount,t.backAmount,t.promotionProductSelectionRuleUid,t.stackableQuantity",
                "promotioncashback", "PromotionCashBack", date, promotionCouponUid, reader => new PromotionCashBack
                {
                    Uid = Convert.ToInt64(reader["uid"]),
                    RequireAmount = dec(reader, "requireAmount").GetValueOrDefault(),
                    BackAmount = dec(reader, "backAmount").GetValueOrDefault(),
                    PromotionProductSelectionRuleUid = lng(reader, "promotionProductSelectionRuleUid"),
                    StackableQuantity = num(reader, "stackableQuantity")
                });
        }

        public override IList<PromotionGradientDiscount> getPromotionGradientDiscounts(int? userId, DateTime? date, long? promotionCouponUid)
        {
            List<PromotionGradientDiscount> promotions = queryPromotions("t.uid,t.promotionProductSelectionRuleUid,t.discountType,t.preferentialType,t.limitSameProduct,t.openCountScope,t.countScopeSelectionRuleUid",
                "promotiongradientdiscount", "PromotionGradientDiscount", date, promotionCouponUid, reader => new PromotionGradientDiscount
                {
                    Uid = Convert.ToInt64(reader["uid"]),
                    PromotionProductSelectionRuleUid = lng(reader, "promotionProductSelectionRuleUid").GetValueOrDefault(),
                    DiscountCriteria = num(reader, "discountType").GetValueOrDefault(),
                    DiscountMethod = num(reader, "preferentialType").GetValueOrDefault(),
                    LimitSameProduct = num(reader, "limitSameProduct"),
                    OpenCountScope = num(reader, "openCountScope") == 1,
                    CountScopeSelectionRuleUid = lng(reader, "countScopeSelectionRuleUid").GetValueOrDefault()
                });
            if (promotions.Count > 0)
            {
                Dictionary<long, PromotionGradientDiscount> dict = promotions.ToDictionary(p => p.Uid);
                entities(row =>
                {
                    PromotionGradientDiscount promotion;
                    if (dict.TryGetValue(row.GetValue<long>("promotiongradientdiscountUid"), out promotion))
                    {
                        promotion.PromotionGradientDiscountItems.Add(new PromotionGradientDiscountItem
                        {
                            RequireValue = row.GetValue<decimal>("requireQuantity"),
                            Discount = row.GetNullableValue<decimal>("discount", null, null, null),
                            DeductAmount = row.GetNullableValue<decimal>("deductAmount", null, null, null),
                            SpecialAmount = row.GetNullableValue<decimal>("specialAmount", null, null, null),
                            OverRequireQuantity = row.GetValue<int>("overRequireQuantity") == 1
                        });
                    }
                    return 0;
                }, "select promotiongradientdiscountUid, requireQuantity, discount, deductAmount, specialAmount, overRequireQuantity from promotiongradientdiscountitem where promotiongradientdiscountUid in (" + inList(dict.Keys, out SQLiteParameter[] uidParam) + ") order by requireQuantity", uidParam);
            }
            return promotions;
        }

        public override List<PromotionRule> getPromotionRules(int? userId, DateTime? date, long? uid = null)
        {
            string sql = "select pr.uid as promotionRuleUid" + PromotionCommonProviderFields + "from promotionrule pr where pr.`enable` = 1 ";
            List<SQLiteParameter> param = dateParams(date, null, ref sql);
            if (uid != null)
            {
                sql += "and pr.uid = @Uid ";
                param.Add(new SQLiteParameter("@Uid", uid));
            }
            List<PromotionRule> rules = new List<PromotionRule>();
            using (DBThreadDataReader reader = DBHelper.GetReader(sql, param.ToArray()))
            {
                while (reader.Read())
                {
                    PromotionRuleConfiguration configuration = new PromotionRuleConfiguration();
                    PromotionCommonProvider.buildPromotion(configuration, reader);
                    rules.Add(configuration.PromotionRule);
                }
            }
            return rules;
        }

        public override List<PromotionSuperRule> getPromotionSuperRules(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return PromotionSuperRuleProvider.QueryPromotionSuperRules(userId, date, promotionCouponUid);
        }

        public override List<PromotionShareRule> getPromotionShareRules(int? userId, DateTime? date)
        {
            return PromotionShareRuleProvider.QueryRules(userId, date);
        }

        public override PromotionProductSelectionRule getPromotionProductSelectionRule(long? promotionProductSelectionRuleUid, int? userId)
        {
            return PromotionProductSelectionRuleProvider.getPromotionProductSelectionRule(promotionProductSelectionRuleUid);
        }

        public override List<PromotionProductSelectionRule> getPromotionProductSelectionRules(List<long> selectRuleUids, int? userId)
        {
            if (selectRuleUids.Count == 0)
            {
                return new List<PromotionProductSelectionRule>();
            }
            return PromotionProductSelectionRuleProvider.getPromotionProductSelectionRules(selectRuleUids);
        }

        public override List<ProductAttrPackPartRule> getProductAttrPackPartRules(int? userId, List<long> packageUids)
        {
            return ProductAttributePackagePaticipateRuleProvider.queryRules();
        }

        public override List<PromotionSortRule> getPromotionSortRules(int? userId)
        {
            Dictionary<long, PromotionSortRule> dict = new Dictionary<long, PromotionSortRule>();
            List<PromotionSortRule> rules = new List<PromotionSortRule>();
            entities(row =>
            {
                long uid = row.GetValue<long>("uid");
                PromotionSortRule rule;
                if (!dict.TryGetValue(uid, out rule))
                {
                    rule = new PromotionSortRule { Uid = uid, Sort = row.GetValue<int>("sort"), ModelType = DiscountModelTypeUtil.getDiscountModelType(row.GetValue<string>("promotionType")) };
                    dict[uid] = rule;
                    rules.Add(rule);
                }
                long promotionRuleUid = row.GetValue<long>("promotionRuleUid");
                if (promotionRuleUid > 0)
                {
                    rule.PromotionRuleUids.Add(promotionRuleUid);
                }
                return rule;
            }, "select r.uid, r.promotionType, r.sort, ri.promotionRuleUid from promotionsortrule r left join promotionsortruleitem ri on ri.sortRuleUid = r.uid order by r.sort, r.uid, ri.sort");
            return rules;
        }

        public override Dictionary<long, List<long>> getPromotionRuleCustomerCategoryDict(int? userId)
        {
            return categoryDict("select ruleUid, customerCategoryUid as categoryUid from promotionrulecustomercategory");
        }

        public override Dictionary<long, List<long>> getPromotionRuleEnterpriseCategoryDict(int? userId)
        {
            return categoryDict("select ruleUid, enterpriseCategoryUid as categoryUid from promotionruleenterprisecategory");
        }

        private static Dictionary<long, List<long>> categoryDict(string sql)
        {
            Dictionary<long, List<long>> dict = new Dictionary<long, List<long>>();
            entities(row =>
            {
                long ruleUid = row.GetValue<long>("ruleUid");
                List<long> uids;
                if (!dict.TryGetValue(ruleUid, out uids))
                {
                    uids = new List<long>();
                    dict[ruleUid] = uids;
                }
                uids.Add(row.GetValue<long>("categoryUid"));
                return 0;
            }, sql);
            return dict;
        }

        public override IList<long?> getPromotionProductUids(int? userId, long promotionCouponUid)
        {
            return entities(row => row.GetNullableValue<long>("productUid", null, null, null),
                "select ppd.productUid from promotionrule pr inner join promotionproductdiscount ppd on ppd.promotionRuleUid = pr.uid where pr.`enable` = 1 and pr.promotionCouponUid = @PromotionCouponUid",
                new SQLiteParameter("@PromotionCouponUid", promotionCouponUid));
        }

        public override IList<SceneMarketingRule> getSceneMarketingRules(DateTime date, int? userId)
        {
            return entities(row => new SceneMarketingRule
            {
                Uid = row.GetValue<long>("uid"),
                Name = row.GetValue<string>("name"),
                RequireValue = row.GetValue<decimal>("requireValue"),
                MaxReward = row.GetNullableValue<decimal>("maxReward", null, null, null),
                PayMethodCode = row.GetValue<string>("payMethodCode"),
                StartDateTime = dateOf(row, "startDatetime").GetValueOrDefault(),
                EndDateTime = dateOf(row, "endDatetime").GetValueOrDefault(),
                CronExpression = row.GetValue<string>("cronExpression"),
                ExcludeDateTime = row.GetValue<string>("excludeDateTime")
            }, "select * from scenemarketingrule where enable = 1 and date(startDatetime) <= @NowDate and endDatetime >= @NowDate",
               new SQLiteParameter("@NowDate", date.ToString("yyyy-MM-dd HH:mm:ss.f")));
        }

        public override IList<SettlementRule> getSettlementRules(int? userId)
        {
            return entities(row => new SettlementRule
            {
                Uid = row.GetValue<long>("uid"),
                DiscountName = row.GetValue<string>("discountName"),
                DiscountType = row.GetValue<string>("discountType")
            }, "select uid, discountName, discountType from settlementrule");
        }

        public override ProductSelectRule getProductSelectRule(int? userId, long uid)
        {
            ProductSelectRule rule = new ProductSelectRule();
            entities(row =>
            {
                rule.Uid = row.GetValue<long>("uid");
                rule.IncludeAll = row.GetValue<int>("isIncludeAll") == 1;
                string entityType = row.GetValue<string>("entityType");
                long key = row.GetValue<long>("entityKey");
                bool include = row.GetValue<int>("includeType") == 1;
                if (entityType == "product")
                {
                    (include ? rule.IncludeProductUids : rule.ExceptProductUids).Add(key);
                }
                else if (entityType == "category")
                {
                    (include ? rule.IncludeCategoryUids : rule.ExceptCategoryUids).Add(key);
                }
                else if (entityType == "productTag")
                {
                    (include ? rule.IncludeTagUids : rule.ExceptTagUids).Add(key);
                }
                else if (entityType == "productBrand")
                {
                    (include ? rule.IncludeBrandUids : rule.ExceptBrandUids).Add(key);
                }
                return rule;
            }, "select r.uid, r.isIncludeAll, ri.entityType, ri.entityKey, ri.includeType from productselectionrule r left join productselectionruleitem ri on ri.productSelectionRuleUid = r.uid where r.uid = @Uid",
               new SQLiteParameter("@Uid", uid));
            return rule;
        }

        public override ProductBatchPrice getProductBatchPrice(int? userId, DateTime? date, long productUid, string batchNo)
        {
            return entities(row => new ProductBatchPrice
            {
                Uid = row.GetValue<long>("uid"),
                ProductUid = row.GetValue<long>("productUid"),
                BatchNo = row.GetValue<string>("batchNO"),
                BatchPrice = row.GetNullableValue<decimal>("batchPrice", null, null, null)
            }, "select uid, productUid, batchNO, batchPrice from productbatchprice where productUid = @ProductUid and batchNO = @BatchNo",
               new SQLiteParameter("@ProductUid", productUid), new SQLiteParameter("@BatchNo", batchNo)).FirstOrDefault();
        }

        #endregion

        #region 券、卡

        private const string couponFields = "c.uid, c.enable, c.name, c.description, c.startDate, c.endDate, c.avaliableQuantity, c.printable, c.printingRequireCustomer, c.printingRequireAmount, c.requiredAmount, c.usageLimitAmountType, c.usageLimitAmount, c.couponIncomeValue, c.printingProductSelectionRuleUid, c.codeLength ";

        private IList<PromotionCoupon> queryCoupons(DateTime? date, long? uid, bool printable)
        {
            string sql = "select " + couponFields + ", pr.uid as promotionRuleUid" + PromotionCommonProviderFields
                + "from promotioncoupon c inner join promotionrule pr on pr.promotionCouponUid = c.uid where c.enable = 1 and pr.`enable` = 1 ";
            List<SQLiteParameter> param = dateParams(date, null, ref sql);
            if (uid != null)
            {
                sql += "and c.uid = @Uid ";
                param.Add(new SQLiteParameter("@Uid", uid));
            }
            if (printable)
            {
                sql += "and c.printable = 1 ";
            }
            List<PromotionCoupon> coupons = new List<PromotionCoupon>();
            using (DBThreadDataReader reader = DBHelper.GetReader(sql, param.ToArray()))
            {
                while (reader.Read())
                {
                    PromotionRuleConfiguration configuration = new PromotionRuleConfiguration();
                    PromotionCommonProvider.buildPromotion(configuration, reader);
                    PromotionCoupon coupon = new PromotionCoupon();
                    coupon.Uid = Convert.ToInt64(reader["uid"]);
                    coupon.Enable = num(reader, "enable").GetValueOrDefault();
                    coupon.Name = str(reader, "name");
                    coupon.Description = str(reader, "description");
                    coupon.AvaliableQuantity = num(reader, "avaliableQuantity").GetValueOrDefault();
                    coupon.Printable = num(reader, "printable");
                    coupon.PrintingRequireCustomer = num(reader, "printingRequireCustomer").GetValueOrDefault();
                    coupon.PrintingRequireAmount = num(reader, "printingRequireAmount").GetValueOrDefault();
                    coupon.RequiredAmount = dec(reader, "requiredAmount");
                    coupon.UsageLimitAmountType = num(reader, "usageLimitAmountType").GetValueOrDefault();
                    coupon.UsageLimitAmount = dec(reader, "usageLimitAmount");
                    coupon.CouponIncomeValue = dec(reader, "couponIncomeValue");
                    coupon.PrintingProductSelectionRuleUid = lng(reader, "printingProductSelectionRuleUid").GetValueOrDefault();
                    coupon.CodeLength = num(reader, "codeLength").GetValueOrDefault();
                    DateTime day;
                    if (DateTime.TryParse(str(reader, "startDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                    {
                        coupon.StartDate = day;
                    }
                    if (DateTime.TryParse(str(reader, "endDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                    {
                        coupon.EndDate = day;
                    }
                    coupon.PromotionRule = configuration.PromotionRule;
                    coupons.Add(coupon);
                }
            }
            return coupons;
        }

        public override IList<PromotionCoupon> getPromotionCoupons(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return queryCoupons(date, promotionCouponUid, false);
        }

        public override IList<PromotionCoupon> getPromotionPunchCoupons(int? userId, DateTime? date, long? promotionCouponUid)
        {
            return queryCoupons(date, promotionCouponUid, true);
        }

        public override IList<CashCouponRule> getCashCouponRules(int? userId, DateTime? date, long? uid)
        {
            string sql = "select * from cashcouponrule where enable = 1 ";
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            if (date != null)
            {
                sql += "and date(startDatetime) <= @NowDate and (endDatetime is null or endDatetime >= @NowDate) ";
                param.Add(new SQLiteParameter("@NowDate", date.Value.ToString("yyyy-MM-dd HH:mm:ss.f")));
            }
            if (uid != null)
            {
                sql += "and uid = @Uid ";
                param.Add(new SQLiteParameter("@Uid", uid));
            }
            return entities(row => new CashCouponRule
            {
                Uid = row.GetValue<long>("uid"),
                UserId = row.GetValue<long>("userId"),
                Name = row.GetValue<string>("name"),
                CashAmount = row.GetValue<decimal>("cashAmount"),
                StartDateTime = dateOf(row, "startDatetime"),
                EndDateTime = dateOf(row, "endDatetime"),
                StackableQuantity = row.GetNullableValue<int>("stackableQuantity", null, null, null),
                PromotionProductSelectionRuleUid = row.GetNullableValue<long>("promotionProductSelectionRuleUid", null, null, null),
                Enable = row.GetValue<int>("enable")
            }, sql, param.ToArray());
        }

        public override IList<ShoppingCardRule> getShoppingCardRules(int? userId, DateTime? date, long? uid)
        {
            string sql = "select * from shoppingcardrule where enable = 1 ";
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            if (uid != null)
            {
                sql += "and uid = @Uid ";
                param.Add(new SQLiteParameter("@Uid", uid));
            }
            return entities(row => new ShoppingCardRule
            {
                Uid = row.GetValue<long>("uid"),
                UserId = row.GetValue<long>("userId"),
                Name = row.GetValue<string>("name"),
                ShoppingCardProductSelectionRuleUid = row.GetNullableValue<long>("shoppingCardProductSelectionRuleUid", null, null, null),
                PayLimit = row.GetNullableValue<decimal>("payLimit", null, null, null),
                Enable = row.GetValue<int>("enable")
            }, sql, param.ToArray());
        }

        public override IList<PassProduct> getPassProducts(long customerUid, int? userId)
        {
            List<PassProduct> passProducts = entities(row =>
            {
                PassProduct passProduct = new PassProduct();
                passProduct.Uid = row.GetValue<long>("passProductUid");
                passProduct.CustomerPassProductUid = row.GetValue<long>("uid");
                passProduct.ProductUid = row.GetNullableValue<long>("productUid", null, null, null);
                passProduct.Description = row.GetValue<string>("description");
                passProduct.Times = row.GetValue<int>("times");
                passProduct.AvailableTimes = row.GetValue<int>("availableTimes");
                passProduct.Price = row.GetNullableValue<decimal>("price", null, null, null);
                passProduct.PromotionRuleUid = row.GetNullableValue<long>("promotionRuleUid", null, null, null);
                passProduct.Enable = row.GetValue<int>("enable");
                return passProduct;
            }, "select * from customerpassproduct where customerUid = @CustomerUid and enable = 1 and availableTimes > 0",
               new SQLiteParameter("@CustomerUid", customerUid)).ToList();
            foreach (PassProduct passProduct in passProducts)
            {
                PassProduct owner = passProduct;
                owner.Items = entities(row => new PassProductItem
                {
                    Uid = row.GetValue<long>("uid"),
                    PassProductUid = row.GetValue<long>("passProductUid"),
                    ProductUid = row.GetValue<long>("productUid"),
                    Times = row.GetValue<int>("times"),
                    AvailableTimes = row.GetValue<int>("times"),
                    ProductPrice = row.GetValue<decimal>("productPrice")
                }, "select * from passproductitem where passProductUid = @PassProductUid", new SQLiteParameter("@PassProductUid", owner.Uid)).ToList();
            }
            return passProducts;
        }

        #endregion

        #region 积分

        public override CustomerPointRule getCustomerPointRule(int? userId)
        {
            return entities(row =>
            {
                CustomerPointRule rule = new CustomerPointRule();
                rule.Uid = row.GetValue<long>("uid");
                rule.EnablePointReward = row.GetValue<int>("enablePointReward");
                rule.PointRewardType = row.GetValue<int>("pointRewardType");
                rule.AmountExchangePoint = row.GetNullableValue<decimal>("amountExchangePoint", null, null, null);
                rule.PointRewardRequiredAmount = row.GetNullableValue<decimal>("pointRewardRequiredAmount", null, null, null);
                rule.EnablePointExchange = row.GetValue<int>("enablePointExchange");
                rule.PointExchangeType = row.GetValue<int>("pointExchangeType");
                rule.PointExchangeAmount = row.GetNullableValue<decimal>("pointExchangeAmount", null, null, null);
                rule.AmountToExchange = row.GetNullableValue<decimal>("amountToExchange", null, null, null);
                rule.AmountExchangeMode = row.GetNullableValue<int>("amountExchangeMode", null, null, null);
                rule.MaxPercentage = row.GetNullableValue<decimal>("maxPercentage", null, null, null);
                rule.PointExchangeOneProduct = row.GetNullableValue<decimal>("pointExchangeOneProduct", null, null, null);
                rule.MaxExchangePointOnce = row.GetNullableValue<decimal>("maxExchangePointOnce", null, null, null);
                rule.DiscountNoPoint = row.GetValue<int>("discountNoPoint");
                rule.BarcodeProductPoint = row.GetValue<int>("barcodeProductPoint");
                rule.VipPriceNotPoint = row.GetNullableValue<int>("vipPriceNotPoint", null, null, null);
                rule.LessDiscountNotPoint = row.GetValue<decimal>("lessDiscountNotPoint");
                rule.ShortfallExchangeable = row.GetNullableValue<int>("shortfallExchangeable", null, null, null);
                rule.CalculateRule = row.GetNullableValue<int>("calculateRule", null, null, null);
                string paymethods = row.GetValue<string>("paymethods");
                if (!string.IsNullOrEmpty(paymethods))
                {
                    rule.Paymethods = paymethods.Split(',').Select(p => int.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToList();
                }
                return rule;
            }, "select * from customerpointrule limit 1").FirstOrDefault();
        }

        public override IList<CustomerPointExchangeRule> getCustomerPointExchangeRules(int userId, int giftType)
        {
            List<CustomerPointExchangeRule> rules = entities(row =>
            {
                CustomerPointExchangeRule rule = new CustomerPointExchangeRule();
                rule.Uid = row.GetValue<long>("uid");
                rule.GiftType = row.GetValue<int>("giftType");
                rule.GiftUid = row.GetValue<long>("giftUid");
                rule.GiftUserId = row.GetValue<int>("giftUserId");
                rule.GiftQuantity = row.GetValue<decimal>("giftQuantity");
                rule.PointToExchange = row.GetNullableValue<decimal>("pointToExchange", null, null, null);
                rule.AmountToExchange = row.GetNullableValue<decimal>("amountToExchange", null, null, null);
                rule.MaxQuantity = row.GetNullableValue<int>("maxQuantity", null, null, null);
                rule.ExchangedQuantity = row.GetNullableValue<int>("exchangedQuantity", null, null, null);
                rule.ExchangePersonLimit = row.GetNullableValue<int>("exchangePersonLimit", null, null, null);
                rule.Enable = row.GetValue<int>("enable");
                return rule;
            }, "select * from customerpointexchangerule where enable = 1 and giftType = @GiftType", new SQLiteParameter("@GiftType", giftType)).ToList();
            if (rules.Count > 0)
            {
                Dictionary<long, CustomerPointExchangeRule> dict = rules.ToDictionary(r => r.Uid);
                entities(row =>
                {
                    CustomerPointExchangeRule rule;
                    if (dict.TryGetValue(row.GetValue<long>("customerPointExchangeRuleUid"), out rule))
                    {
                        rule.Items.Add(new CustomerPointExchangeRuleItem
                        {
                            Uid = row.GetValue<long>("uid"),
                            CustomerPointExchangeRuleUid = rule.Uid,
                            GiftQuantity = row.GetValue<decimal>("giftQuantity"),
                            AmountToExchange = row.GetNullableValue<decimal>("amountToExchange", null, null, null),
                            PointToExchange = row.GetNullableValue<decimal>("pointToExchange", null, null, null)
                        });
                    }
                    return 0;
                }, "select * from customerpointexchangeruleitem where customerPointExchangeRuleUid in (" + inList(dict.Keys, out SQLiteParameter[] uidParam) + ")", uidParam);
            }
            return rules;
        }

        public override IList<CustomerPointExchangeProductAndMoney> getCustomerPointExchangeProductAndMoney(int? userId)
        {
            return entities(row => new CustomerPointExchangeProductAndMoney
            {
                Uid = row.GetValue<long>("uid"),
                PointExchangeRuleUid = row.GetValue<long>("pointExchangeRuleUid"),
                ProductUid = row.GetValue<long>("productUid"),
                RequirePoint = row.GetNullableValue<decimal>("requirePoint", null, null, null),
                RequireMoney = row.GetNullableValue<decimal>("requireMoney", null, null, null),
                BeginDateTime = dateOf(row, "beginDateTime"),
                EndDateTime = dateOf(row, "endDateTime"),
                CustomerCategoryUids = (row.GetValue<string>("customerCategoryUids") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(u => (long?)long.Parse(u.Trim(), CultureInfo.InvariantCulture)).ToList()
            }, "select * from customerpointexchangeproductandmoney");
        }

        public override CustomerManagement getCustomerManagement(int? userId)
        {
            return entities(row =>
            {
                CustomerManagement management = new CustomerManagement();
                management.CustomerDay = row.GetNullableValue<int>("customerDay", null, null, null);
                management.CustomerDayPointMultiple = row.GetNullableValue<decimal>("customerDayPointMultiple", null, null, null);
                management.CustomerDayType = row.GetNullableValue<int>("customerDayType", null, null, null);
                management.CustomerDays = row.GetValue<string>("customerDays");
                return management;
            }, "select * from customermanagement limit 1").FirstOrDefault();
        }

        public override CustomerCategoryPointRule getCustomerCategoryPointRule(int? userId, long customerCategoryUid)
        {
            return entities(row =>
            {
                CustomerCategoryPointRule rule = new CustomerCategoryPointRule();
                rule.CategoryUid = row.GetValue<long>("categoryUid");
                rule.NomalMultiple = row.GetNullableValue<decimal>("nomalMultiple", null, null, null);
                rule.BirthdayMultiple = row.GetNullableValue<decimal>("birthdayMultiple", null, null, null);
                rule.DayRange = row.GetNullableValue<int>("dayRange", null, null, null);
                return rule;
            }, "select * from customercategorypointrule where categoryUid = @CategoryUid", new SQLiteParameter("@CategoryUid", customerCategoryUid)).FirstOrDefault();
        }

        public override IList<CustomerCategoryFestivalPointRule> getCustomerCategoryFestivalPointRules(int? userId)
        {
            return entities(row =>
            {
                CustomerCategoryFestivalPointRule rule = new CustomerCategoryFestivalPointRule();
                rule.CategoryUid = row.GetValue<long>("categoryUid");
                rule.Multiple = row.GetNullableValue<decimal>("multiple", null, null, null);
                rule.BeginDate = dateOf(row, "beginDate").GetValueOrDefault();
                rule.EndDate = dateOf(row, "endDate").GetValueOrDefault();
                return rule;
            }, "select * from customercategoryfestivalpointrule");
        }

        public override Dictionary<string, decimal> getPaymethodPointRules(int? userId)
        {
            Dictionary<string, decimal> rules = new Dictionary<string, decimal>();
            entities(row => rules[row.GetValue<string>("paymethodCode")] = row.GetValue<decimal>("pointRate"), "select paymethodCode, pointRate from paymethodpointrule");
            return rules;
        }

        public override IList<CustomerPointExchangeProduct> getCustomerPointExchangeProducts(long customerPointRuleUid, int? userId)
        {
            return entities(row =>
            {
                CustomerPointExchangeProduct product = new CustomerPointExchangeProduct();
                product.ProductUid = row.GetValue<long>("productUid");
                product.PointExchangeOneProduct = row.GetNullableValue<decimal>("pointExchangeOneProduct", null, null, null);
                return product;
            }, "select productUid, pointExchangeOneProduct from customerpointexchangeproduct where customerPointRuleUid = @RuleUid", new SQLiteParameter("@RuleUid", customerPointRuleUid));
        }

        public override IList<CategoryPointRule> getCategoryPointRules(int? userId)
        {
            return entities(row => new CategoryPointRule
            {
                CategoryUid = row.GetValue<long>("categoryUid"),
                RuleType = row.GetValue<int>("ruleType"),
                FixedPoint = row.GetNullableValue<decimal>("fixedPoint", null, null, null),
                SellPricePercent = row.GetNullableValue<decimal>("sellPricePercent", null, null, null)
            }, "select categoryUid, ruleType, fixedPoint, sellPricePercent from categorypointrule");
        }

        public override IList<CustomerPointExchangeAmount> getCustomerPointExchangeAmount(int? userId)
        {
            return entities(row =>
            {
                CustomerPointExchangeAmount amount = new CustomerPointExchangeAmount();
                amount.Uid = row.GetValue<long>("uid");
                amount.PointExchangeAmount = row.GetValue<decimal>("pointExchangeAmount");
                amount.AmountToExchange = row.GetValue<decimal>("amountToExchange");
                amount.AmountExchangeMode = row.GetNullableValue<int>("amountExchangeMode", null, null, null);
                amount.MaxPercentage = row.GetNullableValue<decimal>("maxPercentage", null, null, null);
                return amount;
            }, "select * from customerpointexchangeamount");
        }

        #endregion

        #region 序列化、日志

        public override string serializeToJson(object @object)
        {
            return JsonConvert.SerializeObject(@object, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public override void logData(int? userId, long customerUid, object data)
        {
            LoggerFactory.GetLogger().InfoAsync("checkout " + userId + " customer " + customerUid + ": " + serializeToJson(data));
        }

        /// <summary>
        /// The bag's entries in name order, each as name=value; list values joined by commas.
        /// </summary>
        public override string propertyBagMatchKey(IDictionary<string, object> bag)
        {
            StringBuilder key = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in bag.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                key.Append(entry.Key).Append('=');
                if (entry.Value is System.Collections.IEnumerable && !(entry.Value is string))
                {
                    key.Append(string.Join(",", ((System.Collections.IEnumerable)entry.Value).Cast<object>()));
                }
                else
                {
                    key.Append(entry.Value);
                }
                key.Append(';');
            }
            return key.ToString();
        }

        #endregion
    }
}
