/*
 * Base rule contract: reports its discount model type and offers an init step.
 */
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    public interface DiscountRule
    {
        DiscountModelType getDiscountModelType();

        void init();
    }
}
