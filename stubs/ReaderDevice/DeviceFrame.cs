// Stands in for the RFID reader device: one frame as the reader sends it, built by the API's own Message
// (head, 4 type bytes, optional RS-485 address, length, body, CRC-16).
using DrataVel.Reader.Api.Protocol.Gx;

namespace ReaderDevice
{
    public class DeviceFrame : Message
    {
        public DeviceFrame(MsgType type, byte rs485Address, byte[] body)
        {
            msgType = type;
            Rs485Address = rs485Address;
            cData = body ?? new byte[0];
            m = cData.Length;
        }

        /// <summary>
        /// An upload: mt_12 = 1, the given category (EnumG bits) and message id.
        /// </summary>
        public static DeviceFrame Upload(string category, byte msgId, byte[] body)
        {
            MsgType t = new MsgType();
            t.mt_8_11 = category;
            t.mt_12 = "1";
            t.msgId = msgId;
            return new DeviceFrame(t, 0, body);
        }

        public byte[] Bytes()
        {
            return toBytes(msgType.mt_13 == "1");
        }
    }
}
