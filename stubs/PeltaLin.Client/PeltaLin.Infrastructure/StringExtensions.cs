// Stand-in for the POS client (PosTouch): its string helpers.
using System.Text;

namespace PeltaLin.Infrastructure
{
    public static class StringExtensions
    {
        /// <summary>Full-width characters to half-width (U+FF01..U+FF5E and the ideographic space).</summary>
        public static string ToDBC(this string input)
        {
            if (input == null)
            {
                return null;
            }
            var builder = new StringBuilder(input.Length);
            foreach (var c in input)
            {
                if (c == '\u3000')
                {
                    builder.Append(' ');
                }
                else if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    builder.Append((char)(c - 0xFEE0));
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}
