/*
 * One line of a held order, linked through hangOrderTempUid. It holds product, quantity, unit,
 * package details, prices, discount types and a list of SyncHangOrderItemAttribute rows for
 * attributes or package options. SyncHangOrderItemAttribute does not derive from Entity.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncHangOrderItem : Entity
    {
        public Nullable<long> hangOrderTempUid { get; set; }
      
        public Nullable<long> productUid { get; set; }

        public string productName { get; set; }

        /// <summary>
        /// Unlike the prices, the quantity is non-nullable and defaults to 0.
        /// </summary>
        public decimal productQuantity { get; set; }
     
        public string comment { get; set; }
      
        public string unit { get; set; }
      
        public string packageNo { get; set; }
        
        public Nullable<long> packageUid { get; set; }

        public Nullable<int> packageCount { get; set; }

        public Nullable<decimal> sellPrice { get; set; }

        public Nullable<decimal> discountPrice { get; set; }

        /// <summary>
        /// This is a single string, and its format is not defined here.
        /// </summary>
        public string discountTypes { get; set; }

        /// <summary>
        /// 套餐组UID，如果有套餐组信息，则本字段非空，非单商品挂单不传。
        /// </summary>
        public Nullable<long> packageGroupUid { get; set; }

        /// <summary>
        /// This is not initialized, so it stays null until assigned, and readers must allow for
        /// that.
        /// </summary>
        public List<SyncHangOrderItemAttribute> attributes { get; set; }
    }

    public class SyncHangOrderItemAttribute
    {
        public Nullable<long> id { get; set; }
       
        public Nullable<long> productOrderItemId { get; set; }
      
        public long productAttributeUid { get; set; }
     
        public string attributeGroup { get; set; }
        
        public string attributeName { get; set; }
       
        /// <summary>
        /// enjoyDiscount, discountPrice and discountMoney are strings rather than numbers, and this
        /// class does no parsing.
        /// </summary>
        public string attributeValue { get; set; }
        
        /// <summary>
        /// 属性或套餐选项是否享受折扣的标识
        /// 1:表示享受折扣
        /// </summary>
        public string enjoyDiscount { get; set; }
       
        /// <summary>
        /// 套餐选项的折扣价格
        /// </summary>
        public string discountPrice { get; set; }
       
        /// <summary>
        /// 套餐选项的减价金额
        /// </summary>
        public string discountMoney { get; set; }
    }
}
