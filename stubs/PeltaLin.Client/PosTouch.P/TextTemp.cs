// Stand-in for the POS client (PosTouch): a text receipt for the printer queue.
using System;
using System.Collections.Generic;

namespace PosTouch.P
{
    /// <summary>A text receipt.</summary>
    public class TextTemp
    {
        public TextTemp(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
