/*
 * Child row of a point exchange rule, linked through customerPointExchangeRuleUid. It gives one
 * gift quantity with its amount and point prices, and its updateDateTime is non-nullable.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPointExchangeRuleItem : Entity
    {
        public long userId   { get; set; }


        public long uid   { get; set; }
  
        public long customerPointExchangeRuleUid   { get; set; }



        public decimal giftQuantity   { get; set; }
      
        public decimal? amountToExchange   { get; set; }
 
        public decimal? pointToExchange   { get; set; }
    
        public DateTime createdDateTime   { get; set; }
  
        public DateTime updateDateTime   { get; set; }
    }
}
