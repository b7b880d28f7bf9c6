/*
 * Rounding and zero-wiping modes with explicit codes: 0 is none, 1–7 wipe or round at unit levels,
 * 11–15 are median and half-down variants, 16 wipes to tens, and 8–10 are unused.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum RoundingType
    {
        NONE = 0,
        WIPE_ZERO_JIAO = 1,
        WIPE_ZERO_FEN = 2,
        ROUNDING_JIAO = 3,
        ROUNDING_FEN = 4,
        ROUNDING_YUAN = 5,
        WIPE_ZERO_LI = 6,
        WIPE_ZERO_YUAN = 7,
        MEDIAN_DOWN = 11,
        MEDIAN = 12,
        MEDIAN_UP = 13,
        THREE_HALF_DOWN = 14,
        MEDIAN_DOWN_JIAO = 15,
        WipeZeroTenYuan = 16
    }
}
