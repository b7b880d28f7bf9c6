using System.Text;

namespace DrataVel.Reader.Api.Plus.Entity
{
    public enum TagEncodeMode
    {
        /// <summary>
        /// Null = 0 is the value an unset TagEncodeMode field holds.
        /// </summary>
        Null = 0,
        Ascii = 1,
        Gbk = 2,
        Utf8 = 3
    };
}
