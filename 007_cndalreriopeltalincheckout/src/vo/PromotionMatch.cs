/*
 * Holds the value objects used while matching checkout promotions against basket items.
 * PromotionMatch is an abstract rule-match description: subclasses must supply the title, display
 * flag and option type, and may override the selection rule, option quantity and once-redemption
 * quantity defaults. ExpectedMatchingBasketItem describes one expected line, identified by batch
 * or product uid plus an enjoy type. ExpectedMatchingBindItem gathers these lines into a sorted
 * list, merges duplicate keys by adding their quantities, caches a text key, and checks whether a
 * basket holds the required quantities. PromotionGroupMatch and PromotionProductGroupMatch
 * accumulate per-item quantities and sum totals over their child matches. The remaining classes
 * carry privilege-card choices, usage limits and discount display rows.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using cn.dalrerio.peltalin.checkout.domain;
using PosCheckout.cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.vo
{

    /// <summary>
    /// 规则用户购买匹配关系
    /// </summary>
    public abstract class PromotionMatch
    {

        /// <summary>
        /// 获取标题
        /// </summary>
        /// <returns></returns>
        public abstract string GetTitle();

        /// <summary>
        /// 是否显示 true-显示。false-不显示
        /// </summary>
        /// <returns></returns>
        public abstract bool IsDisplay();

        /// <summary>
        /// 优惠方式选项
        /// </summary>
        /// <returns>优惠方式选项值 OptionType.*</returns>
        public abstract int OptionType();

        /// <summary>
        /// 返回挑选商品规则
        /// </summary>
        /// <returns></returns>
        public virtual PromotionProductSelectionRule GetSelectionRule()
        {
            // No selection rule by default; only subclasses that pick products need to return one.
            return null;
        }

        /// <summary>
        /// 返回操作数量。OptionType.QUANTITY为必填
        /// </summary>
        /// <returns>操作数量</returns>
        public virtual decimal? GetOptionQuantity()
        {
            // The base returns null, so a subclass whose OptionType is QUANTITY must override this
            // to give a value.
            return null;
        }

        /// <summary>
        /// 获取一次兑赠份数
        /// </summary>
        /// <returns>一次兑赠份数</returns>
        public virtual decimal GetOnceRedemptionQuantity()
        {
            // Default of one portion per redemption unless a subclass overrides it.
            return 1;
        }
    }

    /// <summary>
    /// 预期匹配单品对象
    /// </summary>
    [Serializable]
    public class ExpectedMatchingBasketItem
    {
        public long BatchUid { get; set; }
        /// <summary>
        /// Both uids are stored, but only the one chosen by MatchType takes part in MatchKey and
        /// isMatch.
        /// </summary>
        public long ProductUid { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// OrgProductUid is not used by MatchKey or isMatch.
        /// </summary>
        public long OrgProductUid { get; set; }
        /// <summary>
        /// With the default BatchUid, keys and isMatch compare the batch uid; ProductUid must be
        /// set explicitly to match by product.
        /// </summary>
        public ExpectMatchBasketType MatchType { get; set; } = ExpectMatchBasketType.BatchUid;
        /// <summary>
        /// EnjoyType is part of MatchKey, so two lines with the same uid but different enjoy types
        /// are kept as separate entries in a bind item.
        /// </summary>
        public EnjoyPromotionType EnjoyType { get; set; } = EnjoyPromotionType.Both;

        /// <summary>
        /// Leaves uids and quantity at zero, with the default match and enjoy types.
        /// </summary>
        public ExpectedMatchingBasketItem() { }

        public ExpectedMatchingBasketItem(long batchUid, long productUid, decimal quantity)
        {
            this.BatchUid = batchUid;
            this.ProductUid = productUid;
            this.Quantity = quantity;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then sets only OrgProductUid.
        /// </summary>
        public ExpectedMatchingBasketItem(long batchUid, long productUid, long orgProductUid, decimal quantity) : this(batchUid, productUid, quantity)
        {
            this.OrgProductUid = orgProductUid;
        }

        /// <summary>
        /// Recomputed on every read, so changing the uids, MatchType or EnjoyType after the item is
        /// stored in a bind item's sorted list leaves the stored key out of date.
        /// </summary>
        public string MatchKey
        {
            get { return buildMatchKey(BatchUid, ProductUid, MatchType, EnjoyType); }
        }

        /// <summary>
        /// The key is the enjoy type's enum name, a semicolon, then one uid. For example, enjoy
        /// type Both, match type ProductUid and product uid 42 give "Both;42", and the batch uid is
        /// ignored.
        /// </summary>
        public static string buildMatchKey(long batchUid, long productUid, ExpectMatchBasketType matchType, EnjoyPromotionType enjoyType)
        {
            var key = enjoyType + ";";
            if (matchType == ExpectMatchBasketType.ProductUid)
            {
                key += productUid;
            }
            else
            {
                key += batchUid;
            }
            return key;
        }

        /// <summary>
        /// A type of Both accepts this item whatever its EnjoyType; any other type must equal
        /// EnjoyType exactly. After that, only the uid chosen by MatchType is compared, and
        /// quantity is not checked.
        /// </summary>
        public bool isMatch(BasketItem bi, EnjoyPromotionType type = EnjoyPromotionType.Both)
        {
            if (type != EnjoyPromotionType.Both && type != EnjoyType) return false;
            if (MatchType == ExpectMatchBasketType.ProductUid)
            {
                return this.ProductUid == bi.ProductUid;
            }
            return this.BatchUid == bi.BatchUid;
        }
    }

    /// <summary>
    /// 预期匹配单品对象
    /// </summary>
    [Serializable]
    public class ExpectedMatchingBindItem : ICloneable
    {
        /// <summary>
        /// 匹配的条件
        /// </summary>
        public int MatchCount { get; set; }

        /// <summary>
        /// 匹配的期望价格
        /// </summary>
        public decimal ExpectPrice { get; set; }

        /// <summary>
        /// 预期活动中的单品
        /// </summary>
        public SortedList<string, ExpectedMatchingBasketItem> BasketItems { get; set; } = new SortedList<string, ExpectedMatchingBasketItem>();

        /// <summary>
        /// Not set by the constructors or by Clone, so it stays null unless assigned.
        /// </summary>
        public Dictionary<long, decimal> PromotionComboRealQtys { get; set; }

        /// <summary>
        /// 该活动之后使用优惠
        /// </summary>
        public bool EnjoyOtherDiscount { get; set; } = true;

        /// <summary>
        /// This bind-level MatchType decides how containBasketItems groups quantities and how
        /// TryGetItem builds its key. Each stored line's own MatchType decides the key it was
        /// stored under, so the two need to agree for lookups to hit.
        /// </summary>
        public ExpectMatchBasketType MatchType { get; set; } = ExpectMatchBasketType.BatchUid;

        /// <summary>
        /// Each instance starts with its own empty bag.
        /// </summary>
        public PropertyBag PropertyBag { get; set; } = new PropertyBag();


        public ExpectedMatchingBindItem() {}

        /// <summary>
        /// 创建预期单品 多个条件
        /// </summary>
        /// <param name="matchCount"></param>
        /// <param name="basketItems"></param>
        public ExpectedMatchingBindItem(int matchCount, List<ExpectedMatchingBasketItem> basketItems)
        {
            // Lines are added one by one through addBasketItem, so entries in the input list that
            // share a key are merged into one entry with summed quantity.
            this.MatchCount = matchCount;
            foreach (var bItem in basketItems)
            {
                addBasketItem(bItem);
            }
        }

        /// <summary>
        /// 刷新Key
        /// </summary>
        public void refreshMatchKey()
        {
            // Needed after BasketItems or EnjoyOtherDiscount change, because getMatchKey returns
            // the cached text, and addBasketItem does not clear the cache.
            this.matchKey = buildMatchKey();
        }

        /// <summary>
        /// Null until the first getMatchKey or refreshMatchKey call.
        /// </summary>
        private string matchKey;

        /// <summary>
        /// Built lazily on first call and then reused until refreshMatchKey runs.
        /// </summary>
        public string getMatchKey()
        {
            if (this.matchKey == null)
                this.matchKey = buildMatchKey();
            return this.matchKey;
        }

        /// <summary>
        /// Walks the sorted list in key order, so the same set of lines gives the same text
        /// whatever order they were added in. For example, one line keyed "Both;7" with quantity 2
        /// and EnjoyOtherDiscount true gives "2;Both;7;True;".
        /// </summary>
        private string buildMatchKey()
        {
            var keyBuilderStr = new StringBuilder();
            foreach (var ebItem in BasketItems)
            {
                // Quantity is printed without trailing fractional zeros so that 2.00 and 2
                // give the same key text "2", while 10 stays "10".
                keyBuilderStr
                    .Append(ebItem.Value.Quantity.ToString("G29"))
                    .Append(";");
                // The line's key follows its quantity, so lines that differ in quantity or in key
                // produce different text.
                keyBuilderStr.Append(ebItem.Key).Append(";");
            }
            // The flag goes last, so identical lines with different EnjoyOtherDiscount values
            // still get different keys.
            keyBuilderStr.Append(this.EnjoyOtherDiscount).Append(";");
            return keyBuilderStr.ToString();
        }

        /// <summary>
        /// When the key already exists, the stored entry's Quantity is raised in place and the
        /// passed object is not kept. For example, adding batch 5 with quantity 1 twice leaves one
        /// entry with quantity 2.
        /// </summary>
        public void addBasketItem(ExpectedMatchingBasketItem tgBasketItem)
        {
            ExpectedMatchingBasketItem bItem;
            if (BasketItems.TryGetValue(tgBasketItem.MatchKey, out bItem))
            {
                bItem.Quantity += tgBasketItem.Quantity;
            }
            else
            {
                BasketItems.Add(tgBasketItem.MatchKey, tgBasketItem);
            }
        }

        /// <summary>
        /// Groups the basket's quantities by the uid chosen by this bind item's MatchType, then
        /// sums the required quantity per uid and demands each one be present with at least that
        /// amount. An empty BasketItems returns true.
        /// </summary>
        public bool containBasketItems(List<BasketItem> basketItems)
        {
            Dictionary<long, decimal> basketQuantities;
            if (MatchType == ExpectMatchBasketType.ProductUid)
            {
                basketQuantities = BasketItemUtil.groupQuantityByProductUid(basketItems);
            }
            else
            {
                basketQuantities = BasketItemUtil.groupQuantityByBatchUid(basketItems);
            }
            var requiredQuantities = new Dictionary<long, decimal>();
            foreach (var item in this.BasketItems)
            {
                var uid = item.Value.BatchUid;
                if (MatchType == ExpectMatchBasketType.ProductUid)
                {
                    // In product mode the product uid replaces the batch uid, so several batches
                    // of one product add into a single requirement.
                    uid = item.Value.ProductUid;
                }

                decimal qty;
                if (!requiredQuantities.TryGetValue(uid, out qty))
                {
                    qty = 0;
                }
                // Lines that differ only in enjoy type share a uid here, so their quantities add.
                // For example, 1 under Both plus 2 under another type for batch 5 requires 3 of
                // batch 5.
                requiredQuantities[uid] = item.Value.Quantity + qty;
            }
            foreach (var item in requiredQuantities)
            {
                decimal q;
                if (!basketQuantities.TryGetValue(item.Key, out q))
                {
                    // A required uid missing from the basket fails the whole check at once.
                    return false;
                }
                // Only a smaller basket quantity fails; an equal quantity passes.
                if (q.CompareTo(item.Value) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the key from the basket item's uids with this bind item's MatchType and the given
        /// enjoyType. Only the entry stored under that exact enjoy type is found; passing Both
        /// looks for the "Both;" key, not for entries of any type.
        /// </summary>
        public bool TryGetItem(BasketItem bi, out ExpectedMatchingBasketItem ebi, EnjoyPromotionType enjoyType = EnjoyPromotionType.Both)
        {
            var key = ExpectedMatchingBasketItem.buildMatchKey(bi.BatchUid, bi.ProductUid, MatchType, enjoyType);
            return this.BasketItems.TryGetValue(key, out ebi);
        }

        /// <summary>
        /// Scalar settings are copied, and the copy gets a new empty PropertyBag instead of this
        /// instance's contents.
        /// </summary>
        public object Clone()
        {
            // Clone shares the same BasketItems list, so later addBasketItem calls on either
            // instance affect both. PromotionComboRealQtys is not copied. The cached key is not
            // copied and is rebuilt on first use.
            return new ExpectedMatchingBindItem()
            {
                BasketItems = this.BasketItems,
                ExpectPrice = this.ExpectPrice,
                MatchCount = this.MatchCount,
                MatchType = this.MatchType,
                EnjoyOtherDiscount = this.EnjoyOtherDiscount,
                PropertyBag = new PropertyBag()
            };
        }

        /// <summary>
        /// 返回规则的商品项数量
        /// </summary>
        public int ItemCount
        {
            get
            {
                // Counts distinct keyed entries, not the summed quantities.
                return this.BasketItems.Count;
            }
        }

        /// <summary>
        /// 按优惠类型返回规则商品数量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int getItemCount(EnjoyPromotionType type = EnjoyPromotionType.Both)
        {
            // Both counts every entry; any other type counts only entries whose EnjoyType equals
            // it exactly.
            var count = 0;
            foreach (var item in BasketItems)
            {
                var itemType = item.Value.EnjoyType;
                if (type == EnjoyPromotionType.Both || type == itemType)
                    count++;
            }
            return count;
        }
    }

    /// <summary>
    /// 预期匹配单品对象
    /// </summary>
    [Serializable]
    public class ExpectedMatchingAssignItem
    {
        /// <summary>
        /// 预期活动中的单品
        /// </summary>
        public SortedList<long, ExpectedMatchingBasketItem> BasketItems { get; set; } = new SortedList<long, ExpectedMatchingBasketItem>();

        /// <summary>
        /// Starts with an empty list of lines.
        /// </summary>
        public ExpectedMatchingAssignItem() {}

        /// <summary>
        /// 创建预期单品 多个条件
        /// </summary>
        /// <param name="basketItems"></param>
        public ExpectedMatchingAssignItem(List<ExpectedMatchingBasketItem> basketItems)
        {
            // Lines are merged by batch uid alone, unlike the bind item, which keys by enjoy type
            // and match type.
            foreach (var bItem in basketItems)
            {
                addBasketItem(bItem);
            }
        }

        public void addBasketItem(ExpectedMatchingBasketItem tgBasketItem)
        {
            ExpectedMatchingBasketItem bItem;
            // The key ignores each line's MatchType and EnjoyType, so lines with the same batch
            // uid always add into the first stored object.
            if (BasketItems.TryGetValue(tgBasketItem.BatchUid, out bItem))
            {
                bItem.Quantity += tgBasketItem.Quantity;
            }
            else
            {
                BasketItems.Add(tgBasketItem.BatchUid, tgBasketItem);
            }
        }
    }

    /// <summary>
    /// 每次循环一个promotion下生成符合条件的数据
    /// </summary>
    public class PromotionGroupMatch
    {
        /// <summary>
        /// 商品数量
        /// </summary>
        public int Quantity { get; set; } = 0;

        /// <summary>
        /// 符合当前promotion的商品，主要为下面的商品扣相应达成规则的数量用
        /// </summary>
        public Dictionary<BasketItem, decimal> BasketItemSort { get; set; } = new Dictionary<BasketItem, decimal> { };

        /// <summary>
        /// 预期匹配关系
        /// </summary>
        public ExpectedMatchingBindItem BingItem { get; set; }

        /// <summary>
        /// Stores the bind item by reference, so later changes to it are seen through BingItem.
        /// </summary>
        public PromotionGroupMatch(ExpectedMatchingBindItem bingItem, int quantity)
        {
            this.BingItem = bingItem;
            this.Quantity = quantity;
        }

        /// <summary>
        /// TryGetValue leaves qty at zero when the item is absent, so items not yet added read as
        /// 0. Lookup uses BasketItem's own equality.
        /// </summary>
        public virtual decimal getItemQty(BasketItem bi)
        {
            decimal qty;
            this.BasketItemSort.TryGetValue(bi, out qty);
            return qty;
        }

        public virtual void addItemQty(BasketItem bi, decimal qty)
        {
            decimal q = getItemQty(bi);
            // Adds onto the current amount. For example, adding 1 and then 2 for the same item
            // stores 3.
            this.BasketItemSort[bi] = q + qty;
        }
    }

    /// <summary>
    /// Pairs one discount group with a use count and its product matches; every total below is a
    /// plain sum over Items, so an empty Items list gives zero.
    /// </summary>
    public class PromotionProductGroupMatch
    {
        /// <summary>
        /// 优惠组
        /// </summary>
        public PromotionProductDiscountGroup Promotion { get; set; }

        /// <summary>
        /// 使用次数
        /// </summary>
        public int UseCount { get; set; }

        public List<PromotionProductMatch> Items { get; set; } = new List<PromotionProductMatch>();

        /// <summary>
        /// UseCount starts at 0 with this constructor.
        /// </summary>
        public PromotionProductGroupMatch(PromotionProductDiscountGroup promotion)
        {
            this.Promotion = promotion;
        }

        public PromotionProductGroupMatch(PromotionProductDiscountGroup promotion, int useCount)
        {
            this.Promotion = promotion;
            this.UseCount = useCount;
        }

        /// <summary>
        /// 加使用次数
        /// </summary>
        /// <param name="useCount"></param>
        public virtual void addUseCount(int useCount)
        {
            // Adds without any bound check, so negative values lower the count.
            this.UseCount += useCount;
        }

        /// <summary>
        /// 返回购物车商品使用数量
        /// </summary>
        /// <param name="basketItem"></param>
        /// <returns></returns>
        public virtual decimal getUseQuantity(BasketItem basketItem)
        {
            var q = default(decimal);
            foreach (var item in this.Items)
            {
                // Each child reports its own quantity for this basket item, and the group's figure
                // is their sum.
                q += item.getUseQuantity(basketItem);
            }
            return q;
        }

        /// <summary>
        /// 返回购物卡使用金额
        /// </summary>
        /// <param name="shoppingCard"></param>
        /// <returns></returns>
        public virtual decimal getUseMoneyInShoppingCard(ShoppingCard shoppingCard)
        {
            var m = default(decimal);
            foreach (var item in this.Items)
            {
                // Sums each child's use of this one card, giving the group's total for it.
                m += item.getUseMoneyInShoppingCard(shoppingCard);
            }
            return m;
        }

        /// <summary>
        /// 返回权益卡使用次数
        /// </summary>
        /// <param name="privilegeCardItem"></param>
        public virtual int getUseTimesInPrivilegeCardItem(CustomerPrivilegeCardItem privilegeCardItem)
        {
            var m = 0;
            foreach (var item in this.Items)
            {
                // Sums each child's use count for this one privilege option.
                m += item.getUseTimesInPrivilegeCardItem(privilegeCardItem);
            }
            return m;
        }

        /// <summary>
        /// 返回使用总数量
        /// </summary>
        /// <returns></returns>
        public virtual decimal getTotalUseQuantity()
        {
            var q = default(decimal);
            foreach (var item in this.Items)
            {
                // Sums each child's own total, across all basket items.
                q += item.getTotalUseQuantity();
            }
            return q;
        }

        /// <summary>
        /// 返回购物卡使用总金额
        /// </summary>
        /// <returns></returns>
        public virtual decimal getTotalUseMoneyInShoppingCard()
        {
            var m = default(decimal);
            foreach (var item in this.Items)
            {
                // Sums the shopping-card totals of all children, across all cards.
                m += item.getTotalUseMoneyInShoppingCard();
            }
            return m;
        }

        /// <summary>
        /// 返回权益卡总使用次数
        /// </summary>
        public virtual int getTotalUseTimesInPrivilegeCard()
        {
            var m = 0;
            foreach (var item in this.Items)
            {
                // Sums the privilege-card use counts of all children, across all cards.
                m += item.getTotalUseTimesInPrivilegeCard();
            }
            return m;
        }

        /// <summary>
        /// 返回使用金额
        /// </summary>
        /// <param name="discountModel"></param>
        public virtual decimal getTotalOriginalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            var totalOriginalMoney = default(decimal);
            foreach (var item in this.Items)
            {
                // The three filters are passed unchanged to every child, so any nulls are passed
                // on as null.
                totalOriginalMoney += item.getTotalOriginalMoney(discountModel, discountMode, subjectType);
            }
            return totalOriginalMoney;
        }

        /// <summary>
        /// 返回目标金额
        /// </summary>
        /// <param name="discountModel"></param>
        public virtual decimal getTotalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            var tm = default(decimal);
            foreach (var item in this.Items)
            {
                // Same pass-through of the filters as getTotalOriginalMoney, but summing each
                // child's target amount.
                tm += item.getTotalMoney(discountModel, discountMode, subjectType);
            }
            return tm;
        }

        /// <summary>
        /// 返回优惠金额
        /// </summary>
        public virtual decimal getTotalDiscountMoney()
        {
            var m = default(decimal);
            foreach (var item in this.Items)
            {
                // Sums each child's discount amount.
                m += item.getTotalDiscountMoney();
            }
            return m;
        }

        /// <summary>
        /// 返回满赠赠送的凭证金
        /// </summary>
        public virtual decimal getTotalCredentialMoney()
        {
            var m = default(decimal);
            foreach (var item in this.Items)
            {
                // Sums each child's credential money.
                m += item.getTotalCredentialMoney();
            }
            return m;
        }
    }


    /// <summary>
    /// 命中满减满赠
    /// </summary>
    public class ThirdDiscountProductItem : ThirdDiscountItem
    {
        /// <summary>
        /// Lowercase property names, kept as they stand because other code may bind to them.
        /// </summary>
        public long batchUid { set; get; }

        public long productUid { set; get; }
    }

    /// <summary>
    /// 选择的权益卡选项
    /// </summary>
    public class SelectPrivilegeCardItem
    {
        /// <summary>
        /// Stores the card and option references as given, together with the starting use count.
        /// </summary>
        public SelectPrivilegeCardItem(CustomerPrivilegeCard card, CustomerPrivilegeCardItem cardItem, int useTimes)
        {
            this.Card = card;
            this.CardItem = cardItem;
            this.UseTimes = useTimes;
        }

        /// <summary>
        /// 自定义权益卡
        /// </summary>
        public CustomerPrivilegeCard Card { get; set; }

        /// <summary>
        /// 权益选项
        /// </summary>
        public CustomerPrivilegeCardItem CardItem { get; set; }

        /// <summary>
        /// 使用次数
        /// </summary>
        public int UseTimes { get; set; } = 0;

        /// <summary>
        /// 增加使用次数
        /// </summary>
        /// <param name="useTimes"></param>
        public void addUseTimes(int useTimes)
        {
            // Adds without checking any limit, such as those in CustomerPrivilegeLimit.
            UseTimes += useTimes;
        }
    }

    /// <summary>
    /// 权益使用限额
    /// </summary>
    [Serializable]
    public class CustomerPrivilegeLimit
    {
        /// <summary>
        /// 权益卡UID
        /// </summary>
        public long CardUid { get; set; }

        /// <summary>
        /// 权益选项UID
        /// </summary>
        public long CardItemId { get; set; }

        /// <summary>
        /// 活动规则UID
        /// </summary>
        public long PromotionRuleUid { get; set; }

        /// <summary>
        /// 每人次限制
        /// </summary>
        public int CustomerTotalTimes { get; set; }

        /// <summary>
        /// 每日总次数限制
        /// </summary>
        public int DayTotalTimes { get; set; }

        /// <summary>
        /// 每周总次数限制
        /// </summary>
        public int WeekTotalTimes { get; set; }

        /// <summary>
        /// 每月总次数限制
        /// </summary>
        public int MonthTotalTimes { get; set; }

        /// <summary>
        /// 每日总单量限制
        /// </summary>
        public int DayTotalTickets { get; set; }

        /// <summary>
        /// 每周总单量限制
        /// </summary>
        public int WeekTotalTickets { get; set; }

        /// <summary>
        /// 每月总单量限制
        /// </summary>
        public int MonthTotalTickets { get; set; }
    }

    /// <summary>
    /// 折扣显示项目
    /// </summary>
    public class DiscountDisplayItem
    {

        /// <summary>
        /// 是否可以操作
        /// </summary>
        public bool Operable { get; set; } = true;

        /// <summary>
        /// 显示类型
        /// </summary>
        public DisplayType DisplayType { get; set; }

        /// <summary>
        /// 显示名字
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 活动UID
        /// </summary>
        public long RuleUid { get; set; }

        /// <summary>
        /// 已使用了的次数
        /// </summary>
        public int UsedTimes { get; set; } = 0;

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscountMoney { get; set; } = 0;

        /// <summary>
        /// 消耗積分
        /// </summary>
        public decimal UsePoint { get; set; } = 0;


        /// <summary>
        /// 是否为优惠券
        /// </summary>
        public bool IsCoupon { get; set; }

        /// <summary>
        /// 优惠劵号码
        /// </summary>
        public string CouponCode { get; set; }

        /// <summary>
        /// 是否购物卡
        /// </summary>
        public bool IsShoppingCard { get; set; }

        /// <summary>
        /// 购物卡UID
        /// </summary>
        public long ShoppingCardUid { get; set; }

        /// <summary>
        /// 是否通票卡
        /// </summary>
        public bool IsPassCard { get; set; }

        /// <summary>
        /// 通票UID
        /// </summary>
        public long CustomerPassProductUid { get; set; }

        /// <summary>
        /// 是否权益卡
        /// </summary>
        public bool IsPrivilegeCard { get; set; }

        /// <summary>
        /// 自定义权益卡UID
        /// </summary>
        public long CustomerPrivilegeCardUid { get; set; }

        public bool IsPointExchangeMoney()
        {
            // A point-exchange row with UsePoint at zero or below returns false; points must
            // actually be spent.
            return UsePoint > 0 && DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.CUSTOMER_POINT_EXCHANGE_MONEY;
        }

        public bool IsManualOrderDiscount()
        {
            // Each of these checks looks only at DisplayType and ignores the money and flag
            // fields.
            return DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.ENTIRE_DISCOUNT;
        }

        /// <summary>
        /// 手动去价格
        /// </summary>
        /// <returns></returns>
        public bool IsManualOrderAmount()
        {
            return DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.ENTIRE_PRICE;
        }

        public bool IsManualOrderReductionAmount()
        {
            return DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.ENTIRE_REDUCE;
        }
        
        /// <summary>
        /// 是否整单免单
        /// </summary>
        /// <returns></returns>
        public bool IsManualOrderFree()
        {
            // Tests only the display type; DiscountMoney is not examined.
            return DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.ENTIRE_FREE;
        }


        /// <summary>
        /// 是否抹零
        /// </summary>
        /// <returns></returns>
        public bool IsWipeZero()
        {
            // Wipe-zero rounding is recognised purely by its display type.
            return DisplayType == PosCheckout.cn.dalrerio.peltalin.checkout.vo.DisplayType.ROUND_DISCOUNT;
        }
    }
}
