/*
 * Describes one point-exchange gift rule: which gift and how many, the points and amount it costs,
 * quantity and per-person limits, timestamps, an enable flag and a list of rule items. Besides
 * storing values, it offers Clone, which copies the scalar fields but shares the Items list with
 * the copy.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{

    public class CustomerPointExchangeRule
    {

        private long uid;
        /// <summary>
        /// The int fields GiftType, GiftUserId and Enable read 0 until assigned, while the nullable
        /// limits read null, so an unset limit can be told apart from a limit of zero.
        /// </summary>
        private int giftType;
        private int giftUserId; //赠品所属账户
        private long giftUid;
        /// <summary>
        /// GiftQuantity is a decimal, so fractional quantities are kept exactly.
        /// </summary>
        private decimal giftQuantity;
        private decimal? amountToExchange;
        private decimal? pointToExchange;
        private int? maxQuantity;
        /// <summary>
        /// ExchangedQuantity and MaxQuantity are stored independently; nothing here compares them
        /// or updates ExchangedQuantity.
        /// </summary>
        private int? exchangedQuantity;
        private int? exchangePersonLimit;

        /// <summary>
        /// CreatedDateTime is non-nullable and reads DateTime.MinValue if never set, whereas
        /// UpdateDateTime is nullable and stays null until assigned.
        /// </summary>
        private System.DateTime createdDateTime;

        private DateTime? updateDateTime;

        private int enable;

        /// <summary>
        /// Starts as an empty list so Items can be enumerated without a null check, but the setter
        /// accepts any value, including null.
        /// </summary>
        private List<CustomerPointExchangeRuleItem> items = new List<CustomerPointExchangeRuleItem>();

        public virtual List<CustomerPointExchangeRuleItem> Items
        {
            set
            {
                this.items = value;
            }
            get
            {
                return this.items;
            }
        }



        public virtual int Enable
        {
            set
            {
                this.enable = value;
            }
            get
            {
                return this.enable;
            }
        }


        public virtual DateTime? UpdateDateTime
        {
            set
            {
                this.updateDateTime = value;
            }
            get
            {
                return this.updateDateTime;
            }
        }


        public virtual DateTime CreatedDateTime
        {
            set
            {
                this.createdDateTime = value;
            }
            get
            {
                return this.createdDateTime;
            }
        }


        public virtual int? ExchangePersonLimit
        {
            set
            {
                this.exchangePersonLimit = value;
            }
            get
            {
                return this.exchangePersonLimit;
            }
        }


        public virtual int? ExchangedQuantity
        {
            set
            {
                this.exchangedQuantity = value;
            }
            get
            {
                return this.exchangedQuantity;
            }
        }


        public virtual int? MaxQuantity
        {
            set
            {
                this.maxQuantity = value;
            }
            get
            {
                return this.maxQuantity;
            }
        }


        public virtual int GiftUserId
        {
            set
            {
                this.giftUserId = value;
            }
            get
            {
                return this.giftUserId;
            }
        }


        public virtual int GiftType
        {
            set
            {
                this.giftType = value;
            }
            get
            {
                return this.giftType;
            }
        }


        public virtual decimal? PointToExchange
        {
            set
            {
                this.pointToExchange = value;
            }
            get
            {
                return this.pointToExchange;
            }
        }


        public virtual decimal? AmountToExchange
        {
            set
            {
                this.amountToExchange = value;
            }
            get
            {
                return this.amountToExchange;
            }
        }


        public virtual decimal GiftQuantity
        {
            set
            {
                this.giftQuantity = value;
            }
            get
            {
                return this.giftQuantity;
            }
        }


        public virtual long Uid
        {
            set
            {
                this.uid = value;
            }
            get
            {
                return this.uid;
            }
        }


        public virtual long GiftUid
        {
            set
            {
                this.giftUid = value;
            }
            get
            {
                return this.giftUid;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: value fields are duplicated, but the clone and the
        /// original reference the same Items list. Adding or removing items through one is
        /// therefore seen by the other, so give the clone a new list before editing its items
        /// independently.
        /// </summary>
        public CustomerPointExchangeRule Clone()
        {
            return (CustomerPointExchangeRule)MemberwiseClone();
        }
    }
}
