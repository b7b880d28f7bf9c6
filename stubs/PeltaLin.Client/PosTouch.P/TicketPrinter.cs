// Stand-in for the POS client (PosTouch): the receipt printer's font switches (ESC/POS: ESC ! n).
using System;
using System.Collections.Generic;

namespace PosTouch.P
{
    /// <summary>The printer's font switches (ESC/POS: ESC ! n).</summary>
    public static class TicketPrinter
    {
        public static string bigFont = "\u001b!\u0030";
        public static string normalFont = "\u001b!\u0000";
        public static string blodFont = "\u001b!\u0008";
    }
}
