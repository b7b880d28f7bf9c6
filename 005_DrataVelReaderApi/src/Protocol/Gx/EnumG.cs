/*
 * Defines protocol constants: message-type codes written as four-character binary strings, and one
 * single-bit uint mask for each antenna port from 1 to 32. Because every port mask is a distinct
 * bit, several ports can be combined with bitwise OR into one 32-bit value.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Message-type codes are strings of binary digits, not numbers, and each one spells a 4-bit
    /// value; for example, "0011" is 3.
    /// </summary>
    public class EnumG
    {
        /// <summary>
        /// The codes run from "0000" to "0101", which is values 0 through 5.
        /// </summary>
        public const string MSG_TYPE_BIT_ERROR = "0000";
        public const string MSG_TYPE_BIT_APP = "0001";
        public const string MSG_TYPE_BIT_BASE = "0010";
        public const string MSG_TYPE_BIT_LOG = "0011";
        public const string MSG_TYPE_BIT_UPDATA = "0100";
        public const string MSG_TYPE_BIT_TEST = "0101";
    }

    /// <summary>
    /// 天线编号
    /// </summary>
    public class eAntennaNo
    {
        #region 属性
        ///<summary>
        ///天线端口一
        ///</summary>
        public const uint _1 = 0x00000001;
        ///天线端口二
        public const uint _2 = 0x00000002;
        ///天线端口三
        public const uint _3 = 0x00000004;
        ///天线端口四
        public const uint _4 = 0x00000008;
        ///天线端口五
        public const uint _5 = 0x00000010;
        ///天线端口六
        public const uint _6 = 0x00000020;
        ///天线端口七
        public const uint _7 = 0x00000040;
        ///天线端口八
        public const uint _8 = 0x00000080;
        ///天线端口九
        public const uint _9 = 0x00000100;
        ///天线端口十
        public const uint _10 = 0x00000200;
        /// <summary>
        /// Ports from 11 upward carry no description but follow the same pattern: port n uses bit
        /// n-1, so port 11 is 1 shifted left by 10, which is 0x400.
        /// </summary>
        public const uint _11 = 0x00000400;
        public const uint _12 = 0x00000800;
        public const uint _13 = 0x00001000;
        public const uint _14 = 0x00002000;
        public const uint _15 = 0x00004000;
        public const uint _16 = 0x00008000;
        public const uint _17 = 0x00010000;
        public const uint _18 = 0x00020000;
        public const uint _19 = 0x00040000;
        public const uint _20 = 0x00080000;
        public const uint _21 = 0x00100000;
        public const uint _22 = 0x00200000;
        public const uint _23 = 0x00400000;
        public const uint _24 = 0x00800000;
        /// <summary>
        /// For example, combining ports 1 and 25 gives 0x00000001 | 0x01000000 = 0x01000001.
        /// </summary>
        public const uint _25 = 0x01000000;
        public const uint _26 = 0x02000000;
        public const uint _27 = 0x04000000;
        public const uint _28 = 0x08000000;
        public const uint _29 = 0x10000000;
        public const uint _30 = 0x20000000;
        public const uint _31 = 0x40000000;
        /// <summary>
        /// Port 32 uses the top bit, 0x80000000, which needs uint because a signed int would read
        /// it as negative.
        /// </summary>
        public const uint _32 = 0x80000000;
        #endregion
    }
}
