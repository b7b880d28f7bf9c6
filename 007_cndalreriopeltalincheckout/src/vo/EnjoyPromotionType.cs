/*
 * Promotion eligibility choices with implicit values: Both 0, Normal 1, Promotion 2.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum EnjoyPromotionType
    {
        Both,
        Normal,
        Promotion
    }
}
