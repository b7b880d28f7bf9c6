// Stand-in for the POS client (PosTouch): a product billed by time.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    /// <summary>A product billed by time: one copy per started unit of minutes.</summary>
    public class TimingProduct
    {
        public int UnitMinutes { get; set; } = 60;

        public decimal getCopies(int minutes)
        {
            return minutes <= 0 ? 1 : (minutes + UnitMinutes - 1) / UnitMinutes;
        }
    }
}
