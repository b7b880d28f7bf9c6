namespace DrataVel.Reader.Api.Utils
{
    /// <summary>
    /// CRC-16 with polynomial 0x1021 (CCITT), initial value 0x0000, no reflection; the result is
    /// returned high byte first, as the frame carries it.
    /// </summary>
    public static class CRC16Util
    {
        public static byte[] makeCrc16_1021(byte[] data)
        {
            ushort crc = 0x0000;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return new byte[] { (byte)(crc >> 8), (byte)crc };
        }
    }
}
