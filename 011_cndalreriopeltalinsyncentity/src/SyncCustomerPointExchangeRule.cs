/*
 * Auto-property record describing a merchant's point exchange rule. It states which gift is given
 * (type, owner, uid, quantity) and its amount and point prices. It also holds limits on total and
 * per-person quantity, an active window with a cron expression and excluded dates, a source rule,
 * and channel flags. Nothing here enforces relations between fields, such as exchangedQuantity
 * staying at or below maxQuantity or startDate coming before endDate.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPointExchangeRule : Entity
    {
        public long userId  { get; set; }


        public long uid  { get; set; }


        public int giftType  { get; set; }


        public long giftUserId  { get; set; }


        public long giftUid  { get; set; }


        public decimal giftQuantity  { get; set; }


        public decimal? amountToExchange  { get; set; }


        public decimal? pointToExchange  { get; set; }

  
        public int? maxQuantity  { get; set; }
   
        public int? exchangedQuantity  { get; set; }
      
        public int? exchangePersonLimit  { get; set; }
      
        public DateTime createdDateTime  { get; set; }
    
        public DateTime? updateDateTime  { get; set; }
 
        public short enable  { get; set; }
  
        public string description  { get; set; }
   
        public DateTime? startDate  { get; set; }
   
        public DateTime? endDate  { get; set; }
  
        /// <summary>
        /// This is kept as raw text, and this class neither parses nor validates the expression.
        /// </summary>
        public string cronExpression  { get; set; }
   
        /// <summary>
        /// This is a plain string whose format is neither defined nor checked here.
        /// </summary>
        public string excludeDateTime  { get; set; }
     
        /// <summary>
        /// fromRuleUserId and fromRuleUid together identify another rule, and both stay null when
        /// unset.
        /// </summary>
        public long? fromRuleUserId  { get; set; }
     
        public long? fromRuleUid  { get; set; }
   
        public short? manageByFromUser  { get; set; }
      
        public short? allowDirectPurchase  { get; set; }
  
        public short? forEshop  { get; set; }
 
        public short? forRshop  { get; set; }

        /// <summary>
        /// 1:新规则，0:老规则
        /// </summary>
        public short? isNewRule  { get; set; }
    

        /// <summary>
        /// 可用的外卖配送方式
        /// 标注 1 表示允许兑换
        /// {
        ///     OwnTakeWay    堂食
        ///     OwnTransfer   自提
        ///     LogisticsWay  快递
        ///     LocalDelivery 同城配送
        /// }
        /// 例如： {"OwnTakeWay":1,"OwnTransfer":1}
        /// 意味着：堂食和自提都可以兑换 
        /// </summary>
        public string deliveryWay  { get; set; }

        /// <summary>
        /// 可用的外卖支付方式
        /// 标注 1 表示允许兑换
        /// {
        ///     OnlinePay 在线支付
        ///     CashPay   现金支付
        /// }
        /// 例如： {"OnlinePay":1,"CashPay":1}
        /// 意味着：在线支付和现金支付都可以兑换 
        /// </summary>
        public string payMethodLimit  { get; set; }
    }
}
