/*
 * Holds one shopping card's checkout state: its id, its rule id and rule object, a product
 * selection rule, a list of basis entries and four optional decimal amounts. Every property only
 * reads or writes its backing field, with no checks or derived values, so callers must keep any
 * link between Balance, UseAmount, CanUseAmount and RealUseAmount. Entries are added through
 * addShoppingCardBasis or by replacing the whole list. Clone returns a copy that shares the list
 * and rule objects with the original.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace cn.dalrerio.peltalin.checkout.vo
{
    using cn.dalrerio.peltalin.checkout.domain;

    public class ShoppingCard
    {
        virtual public long Uid
        {
            set
            {
                uid = value;
            }

            get
            {
                return uid;
            }
        }

        /// <summary>
        /// The setter replaces the list reference itself; setting it to null makes
        /// addShoppingCardBasis throw a NullReferenceException.
        /// </summary>
        virtual public IList<ShoppingCardBasis> ShoppingCardBasiss
        {
            set
            {
                shoppingCardBasiss = value;
            }

            get
            {
                return shoppingCardBasiss;
            }
        }

        virtual public long ShoppingCardRuleUid
        {
            set
            {
                shoppingCardRuleUid = value;
            }

            get
            {
                return shoppingCardRuleUid;
            }
        }

        /// <summary>
        /// A null value means no amount was set, which differs from zero; this class computes none
        /// of the four amounts.
        /// </summary>
        virtual public Nullable<decimal> Balance
        {
            set
            {
                balance = value;
            }

            get
            {
                return balance;
            }
        }

        virtual public Nullable<decimal> UseAmount
        {
            set
            {
                useAmount = value;
            }

            get
            {
                return useAmount;
            }
        }

        virtual public Nullable<decimal> CanUseAmount
        {
            set
            {
                canUseAmount = value;
            }

            get
            {
                return canUseAmount;
            }
        }

        virtual public Nullable<decimal> RealUseAmount
        {
            set
            {
                realUseAmount = value;
            }

            get
            {
                return realUseAmount;
            }
        }

        virtual public ShoppingCardRule ShoppingCardRule
        {
            set
            {
                shoppingCardRule = value;
            }

            get
            {
                return shoppingCardRule;
            }
        }

        virtual public ShoppingCardProductSelectionRule SelectionRule
        {
            set
            {
                selectionRule = value;
            }

            get
            {
                return selectionRule;
            }
        }

        /// <summary>
        /// Appends to the list currently held, so duplicates are kept, and any clone that shares
        /// this list sees the new entry.
        /// </summary>
        public virtual void addShoppingCardBasis(ShoppingCardBasis shoppingCardBasis)
        {
            shoppingCardBasiss.Add(shoppingCardBasis);
        }

        public ShoppingCard Clone()
        {
            // Ids and amounts are copied by value, but the clone and the original point at the
            // same basis list and rule objects, so adding a basis to either one adds it to both.
            return (ShoppingCard)this.MemberwiseClone();//浅复制
        }

        private long uid;
        /// <summary>
        /// Starts as an empty List so a new card can take entries without first setting
        /// ShoppingCardBasiss.
        /// </summary>
        private IList<ShoppingCardBasis> shoppingCardBasiss = new List<ShoppingCardBasis>();
        private long shoppingCardRuleUid;
        private Nullable<decimal> balance;
        private Nullable<decimal> useAmount;
        private ShoppingCardProductSelectionRule selectionRule;
        private ShoppingCardRule shoppingCardRule;
        private Nullable<decimal> canUseAmount;
        private Nullable<decimal> realUseAmount;
    }
}
