// Stands in for the RFID reader device's antenna hub: a hub reply built by the API's own HubMessage.
using DrataVel.Reader.Api.Protocol.GxHub;

namespace ReaderDevice
{
    public class DeviceHubFrame : HubMessage
    {
        public DeviceHubFrame(HubMsgType type, byte rs485Address, byte[] body)
        {
            msgType = type;
            Rs485Address = rs485Address;
            cData = body ?? new byte[0];
            dataLen = cData.Length;
        }

        public byte[] Bytes()
        {
            return toBytes(msgType.mt_13 == "1");
        }
    }
}
