/*
 * Sales channel mode with lowercase members: retail 0, wholesale 1.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum SalesMode
    {
        retail,
        wholesale
    }
}
