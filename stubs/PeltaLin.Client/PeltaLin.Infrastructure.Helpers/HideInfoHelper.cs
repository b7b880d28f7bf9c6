// Stand-in for the POS client (PosTouch): masks private data (phone numbers, names) for display.
namespace PeltaLin.Infrastructure.Helpers
{
    public static class HideInfoHelper
    {
        /// <summary>Keeps `left` characters at the start and `right` at the end and masks the rest with '*';
        /// when basedOnLeft, a text too short keeps only its first `left` characters.</summary>
        public static string HideSensitiveInfo(string info, int left, int right, bool basedOnLeft)
        {
            if (string.IsNullOrEmpty(info))
            {
                return info;
            }
            if (left + right >= info.Length)
            {
                if (basedOnLeft)
                {
                    var keep = System.Math.Min(left, info.Length - 1);
                    return info.Substring(0, keep) + new string('*', info.Length - keep);
                }
                return info;
            }
            return info.Substring(0, left) + new string('*', info.Length - left - right) + info.Substring(info.Length - right);
        }
    }
}
