/*
 * Basis for basket matching, by implicit value: BatchUid 0, ProductUid 1.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum ExpectMatchBasketType
    {
        BatchUid,
        ProductUid
    }
}
