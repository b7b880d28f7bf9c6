// Stand-in for the POS client (PosTouch): builds the store's order numbers (time-based, unique in the process).
using System;
using System.Threading;

namespace PeltaLin.Domain
{
    public static class TicketSNBuilder
    {
        private static int sequence;

        public static string GetStoreOrderSn()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss") + (Interlocked.Increment(ref sequence) % 10000).ToString("0000");
        }
    }
}
