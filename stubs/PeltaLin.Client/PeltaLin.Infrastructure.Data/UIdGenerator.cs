// Stand-in for the POS client (PosTouch): its unique id generator (time-based, strictly increasing).
using System;
using System.Threading;

namespace PeltaLin.Infrastructure.Data
{
    public static class UIdGenerator
    {
        private static long last;

        public static long CreateNew()
        {
            var candidate = DateTime.UtcNow.Ticks / 100;
            while (true)
            {
                var previous = Interlocked.Read(ref last);
                var next = Math.Max(candidate, previous + 1);
                if (Interlocked.CompareExchange(ref last, next, previous) == previous)
                {
                    return next;
                }
            }
        }
    }
}
