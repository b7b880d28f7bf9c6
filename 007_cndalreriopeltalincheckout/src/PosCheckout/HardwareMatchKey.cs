/*
 * Declares ICheckoutKey, whose implementers render themselves as a match-data string, and an
 * internal helper that computes a 32-bit FNV-1a hash of a string.
 */
namespace PosCheckout
{
    /// =====================================================================
    /// Match Key Interface
    /// =====================================================================

    public interface ICheckoutKey
    {
        string ToMatchData();
    }

    /// <summary>
    /// 字符串哈希 (FNV-1a, 32 位)
    /// </summary>
    internal static class ServerMatchKeyChecksum
    {
        /// <summary>
        /// 计算字符串的确定性哈希值, null 返回 0
        /// </summary>
        internal static uint ComputeStringHash(string s)
        {
            if (s == null) return 0u;
            uint h = 2166136261u;
            for (int i = 0; i < s.Length; i++)
                h = (s[i] ^ h) * 16777619u;
            return h;
        }
    }
}
