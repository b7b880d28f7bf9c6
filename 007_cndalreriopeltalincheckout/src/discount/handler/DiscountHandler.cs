/*
 * Abstract base for discount handlers, each holding the DiscountContext and the DiscountRule it
 * was built with. A subclass implements calculate and calculateExpected, which write into a
 * DiscountResult and return whether they applied anything. The context is fixed by the constructor
 * and exposed read-only, while the rule can be replaced through the DiscountRule property.
 */
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.discount.rule;
namespace cn.dalrerio.peltalin.checkout.discount.handler { 
	public abstract class DiscountHandler
	{
        protected DiscountContext context = null;
        protected DiscountRule discountRule = null;

        public abstract bool calculate(DiscountResult result);

        public abstract bool calculateExpected(DiscountResult result, ExpectedMatchingRuleItem item);

        /// <summary>
        /// Plain settable flag; nothing in this class reads it.
        /// </summary>
        public bool Istemp { get; set; }

        public DiscountHandler(DiscountContext context, DiscountRule discountRule)
        {
            this.context = context;
            this.discountRule = discountRule;
        }

        public DiscountContext Context
        {
            get
            {
                return context;
            }
        }

        public DiscountRule DiscountRule
        {
            get
            {
                return discountRule;
            }

            set
            {
                discountRule = value;
            }
        }
    }
}
