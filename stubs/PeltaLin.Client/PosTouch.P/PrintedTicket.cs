// Stand-in for the POS client (PosTouch): a receipt the stand-in's printer queue kept.
using System;
using System.Collections.Generic;

namespace PosTouch.P
{
    public class PrintedTicket
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public int Copies { get; set; }
    }
}
