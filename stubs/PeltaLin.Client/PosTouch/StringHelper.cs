// Stand-in for the POS client (PosTouch): text helpers for receipts (widths count a CJK character as two columns
// when asked to) and input checks.
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PosTouch
{
    public static class StringHelper
    {
        /// <summary>A mobile number (11 digits starting with 1) or a landline (digits with an optional area code).</summary>
        public static bool IsTel(string value)
        {
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"^(1\d{10}|(\d{3,4}-?)?\d{7,8})$");
        }

        /// <summary>The first characters of the text that fit `width` columns, with `suffix` when cut.</summary>
        public static string SubStr(string text, int width, string suffix, bool wide)
        {
            if (string.IsNullOrEmpty(text) || Width(text, wide) <= width)
            {
                return text;
            }
            var builder = new StringBuilder();
            var used = 0;
            foreach (var c in text)
            {
                var w = Width(c, wide);
                if (used + w > width)
                {
                    break;
                }
                builder.Append(c);
                used += w;
            }
            return builder.Append(suffix).ToString();
        }

        /// <summary>The text centred in `width` columns (CJK characters count two).</summary>
        public static string PushCenter(string text, int width)
        {
            var left = (width - Width(text ?? "", true)) / 2;
            return left > 0 ? new string(' ', left) + text : text;
        }

        /// <summary>The text padded with `pad` on the right to `width` columns.</summary>
        public static string PadRight(string text, int width, string pad, bool wide)
        {
            var builder = new StringBuilder(text ?? "");
            var used = Width(text ?? "", wide);
            while (used < width)
            {
                builder.Append(pad);
                used += Width(pad, wide);
            }
            return builder.ToString();
        }

        /// <summary>The text with `separator` inserted every `width` columns (at most `times` per line break, all
        /// breaks being made).</summary>
        public static string Insert(string text, int width, string separator, bool wide, int times)
        {
            if (string.IsNullOrEmpty(text) || width <= 0)
            {
                return text;
            }
            var builder = new StringBuilder();
            var used = 0;
            foreach (var c in text)
            {
                var w = Width(c, wide);
                if (used + w > width)
                {
                    builder.Append(separator);
                    used = 0;
                }
                builder.Append(c);
                used += w;
            }
            return builder.ToString();
        }

        private static int Width(string text, bool wide)
        {
            return text.Sum(c => Width(c, wide));
        }

        private static int Width(char c, bool wide)
        {
            return wide && c > 0xFF ? 2 : 1;
        }
    }
}
