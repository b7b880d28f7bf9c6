-- The tables of the POS client's local SQLite database that the checkout engine reads (the sync
-- engine, part 011, fills them). Columns as the engine's queries read them; dates as text
-- 'yyyy-MM-dd HH:mm:ss'; money and quantities as NUMERIC.

create table if not exists userconfig (userId integer, configTypeNumber integer, configValue text);

create table if not exists promotionrule (uid integer, userId integer, type text, enable integer, name text,
  startDatetime text, endDatetime text, promotionCouponUid integer, forCustomer integer, enjoyCustomerDiscount integer,
  cronExpression text, cronTimeRanges text, excludeDateTime text, maxDiscountableQuantity numeric,
  discountHighPriceProductFirst integer, useType integer, shoppingCardRuleUserId integer, shoppingCardRuleUid integer,
  sortValue integer, paymethods text, modes text, customerLimitTimes integer, newCustomerLimitable integer,
  usageLimitType integer, usageLimitTimes integer, ruleScope integer default 0);

create table if not exists promotionproductdiscount (uid integer, userId integer, promotionRuleUid integer, productUid integer,
  discount numeric, discountPrice numeric, discountType integer, promotionProductSelectionRuleUid integer,
  requireAmount numeric, requireAmountCalcType integer, requireAmountSelectionRuleUid integer, categoryUid integer);

create table if not exists promotiongift (uid integer, userId integer, promotionRuleUid integer, basketProductsAndCount text,
  giftProductsAndCount text, basketProductOptionQuantity numeric, giftProductOptionQuantity numeric, limitTimes integer,
  basketSelectionAndCount text, giftSelectionAndCount text, promotionType integer);

create table if not exists promotionproductredemption (uid integer, userId integer, promotionRuleUid integer,
  requireTotalAmount numeric, redemptionProductsAndCount text, redemptionPrice numeric);

create table if not exists promotionproductredemptiongroup (uid integer, userId integer, promotionRuleUid integer,
  requireType integer, requireTotalAmount numeric, redemptionPrice numeric, promotionProductSelectionRuleUid integer,
  limitTimes integer, isWholeMulti integer, limitSameProduct integer);

create table if not exists promotionproductredemptionnew (uid integer, userId integer, promotionRuleUid integer,
  promotionProductRedemptionGroupUid integer, productUid integer, promotionOptionPackageUid integer);

create table if not exists promotionoptionpackage (uid integer, userId integer, optionQuantity numeric, packageName text, packageOrder integer);

create table if not exists promotionsecondproducthalfpricegroup (uid integer, userId integer, promotionRuleUid integer,
  promotionProductSelectionRuleUid integer, secondProductDiscount numeric, limitSameProduct integer);

create table if not exists promotionsecondproducthalfprice (uid integer, userId integer, promotionRuleUid integer,
  productUid integer, promotionSecondProductHalfPriceGroupUid integer);

create table if not exists promotioncombogroup (uid integer, userId integer, promotionRuleUid integer, comboPrice numeric,
  comboName text, couponUsageNum integer, openCouponComboPrice integer, couponComboPrice numeric, notAutoMatchCombo integer);

create table if not exists promotioncombo (uid integer, userId integer, groupUid integer, productUid integer,
  productQuantity numeric, promotionOptionPackageUid integer, additionMoney numeric);

create table if not exists promotioncashback (uid integer, userId integer, promotionRuleUid integer, requireAmount numeric,
  backAmount numeric, promotionProductSelectionRuleUid integer, stackableQuantity integer);

create table if not exists promotiongradientdiscount (uid integer, userId integer, promotionRuleUid integer,
  promotionProductSelectionRuleUid integer, discountType integer, preferentialType integer, limitSameProduct integer,
  openCountScope integer, countScopeSelectionRuleUid integer);

create table if not exists promotiongradientdiscountitem (uid integer, userId integer, promotiongradientdiscountUid integer,
  requireQuantity numeric, discount numeric, deductAmount numeric, specialAmount numeric, overRequireQuantity integer);

create table if not exists promotioncoupon (uid integer, userId integer, enable integer, name text, description text,
  startDate text, endDate text, avaliableQuantity integer, printable integer, printingRequireCustomer integer,
  printingRequireAmount integer, requiredAmount numeric, usageLimitAmountType integer, usageLimitAmount numeric,
  couponIncomeValue numeric, printingProductSelectionRuleUid integer, codeLength integer);

create table if not exists PromotionProductSelectionRule (uid integer, userId integer, isIncludeAll integer);

create table if not exists PromotionProductSelectionRuleItem (uid integer, userId integer, productSelectionRuleUid integer,
  entityType text, entityKey integer, includeType integer, `group` integer);

create table if not exists productselectionrule (uid integer, userId integer, isIncludeAll integer);

create table if not exists productselectionruleitem (uid integer, userId integer, productSelectionRuleUid integer,
  entityType text, entityKey integer, includeType integer);

create table if not exists promotionsuperrule (uid integer, userId integer, promotionType text, promotionRuleUid integer,
  promotionRuleUserId integer, superPromotionType text, levelType integer, superType integer);

create table if not exists promotionsuperruleitem (uid integer, userId integer, superRuleUid integer, promotionRuleUid integer,
  levelType integer, superType integer);

create table if not exists promotionsharerule (uid integer, userId integer, name text, type integer, promotionType text,
  promotionRuleUid integer, productStack integer, status integer, createdDatetime text);

create table if not exists promotionshareruleorder (uid integer, userId integer, shareRuleUid integer, promotionType text,
  promotionRuleUid integer, sameTypeShare integer);

create table if not exists promotionshareruleproductset (uid integer, userId integer, shareRuleUid integer, name text);

create table if not exists promotionshareruleproduct (uid integer, userId integer, shareRuleProductSetUid integer,
  promotionType text, promotionRuleUid integer, sameTypeShare integer);

create table if not exists promotionshareruleexclusion (uid integer, userId integer, shareRuleUid integer, promotionType text,
  promotionRuleUid integer, levelType integer);

create table if not exists promotionsortrule (uid integer, userId integer, promotionType text, sort integer);

create table if not exists promotionsortruleitem (uid integer, userId integer, sortRuleUid integer, promotionRuleUid integer, sort integer);

create table if not exists promotionrulecustomercategory (uid integer, ruleUserId integer, ruleUid integer,
  customerUserId integer, customerCategoryUid integer);

create table if not exists promotionruleenterprisecategory (uid integer, ruleUserId integer, ruleUid integer, enterpriseCategoryUid integer);

create table if not exists productattributepackagepaticipaterule (uid integer, userId integer, packageUid integer,
  promotionType integer, includeType integer);

create table if not exists productattributepackagepaticipateruleitem (uid integer, ruleUid integer, ruleUserId integer, promotionRuleUid integer);

create table if not exists cashcouponrule (uid integer, userId integer, name text, cashAmount numeric, startDatetime text,
  endDatetime text, stackableQuantity integer, promotionProductSelectionRuleUid integer, enable integer);

create table if not exists shoppingcardrule (uid integer, userId integer, name text, shoppingCardProductSelectionRuleUid integer,
  payLimit numeric, enable integer);

create table if not exists scenemarketingrule (uid integer, userId integer, name text, requireValue numeric, maxReward numeric,
  payMethodCode text, startDatetime text, endDatetime text, cronExpression text, excludeDateTime text, enable integer);

create table if not exists customerpassproduct (uid integer, userId integer, customerUid integer, passProductUid integer,
  productUid integer, description text, times integer, availableTimes integer, price numeric, promotionRuleUid integer, enable integer);

create table if not exists passproductitem (uid integer, userId integer, passProductUid integer, productUid integer,
  times integer, productPrice numeric);

create table if not exists customerpointrule (uid integer, userId integer, enablePointReward integer, pointRewardType integer,
  amountExchangePoint numeric, pointRewardRequiredAmount numeric, enablePointExchange integer, pointExchangeType integer,
  pointExchangeAmount numeric, amountToExchange numeric, amountExchangeMode integer, maxPercentage numeric,
  pointExchangeOneProduct numeric, maxExchangePointOnce numeric, discountNoPoint integer, barcodeProductPoint integer,
  vipPriceNotPoint integer, lessDiscountNotPoint numeric, shortfallExchangeable integer, calculateRule integer, paymethods text);

create table if not exists customerpointexchangerule (uid integer, userId integer, giftType integer, giftUid integer,
  giftUserId integer, giftQuantity numeric, pointToExchange numeric, amountToExchange numeric, maxQuantity integer,
  exchangedQuantity integer, exchangePersonLimit integer, enable integer, createdDateTime text);

create table if not exists customerpointexchangeruleitem (uid integer, userId integer, customerPointExchangeRuleUid integer,
  giftQuantity numeric, amountToExchange numeric, pointToExchange numeric);

create table if not exists customerpointexchangeproductandmoney (uid integer, userId integer, pointExchangeRuleUid integer,
  productUid integer, requirePoint numeric, requireMoney numeric, beginDateTime text, endDateTime text, customerCategoryUids text);

create table if not exists customermanagement (userId integer, customerDay integer, customerDayPointMultiple numeric,
  customerDayType integer, customerDays text);

create table if not exists customercategorypointrule (uid integer, userId integer, categoryUid integer, nomalMultiple numeric,
  birthdayMultiple numeric, dayRange integer);

create table if not exists customercategoryfestivalpointrule (uid integer, userId integer, categoryUid integer,
  multiple numeric, beginDate text, endDate text);

create table if not exists paymethodpointrule (userId integer, paymethodCode text, pointRate numeric);

create table if not exists customerpointexchangeproduct (uid integer, userId integer, customerPointRuleUid integer,
  productUid integer, pointExchangeOneProduct numeric);

create table if not exists categorypointrule (uid integer, userId integer, categoryUid integer, ruleType integer,
  fixedPoint numeric, sellPricePercent numeric);

create table if not exists customerpointexchangeamount (uid integer, userId integer, pointExchangeAmount numeric,
  amountToExchange numeric, amountExchangeMode integer, maxPercentage numeric);

create table if not exists settlementrule (uid integer, userId integer, discountName text, discountType text);

create table if not exists productbatchprice (uid integer, userId integer, productUid integer, batchNO text, batchPrice numeric,
  productionDate text, expiryDate text);
