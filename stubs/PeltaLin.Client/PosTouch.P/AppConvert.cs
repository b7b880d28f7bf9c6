// Stand-in for the POS client (PosTouch): amounts as receipts print them.
using System;
using System.Collections.Generic;

namespace PosTouch.P
{
    public static class AppConvert
    {
        public static string ToString(decimal value)
        {
            return value.ToString("0.00");
        }

        public static string ToMoney(decimal value, bool withSymbol)
        {
            return (withSymbol ? "¥" : "") + value.ToString("0.00");
        }
    }
}
