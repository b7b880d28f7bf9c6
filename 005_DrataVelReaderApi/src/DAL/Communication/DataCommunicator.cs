/*
 * Declares the callback signatures the communication layer uses for received data, sent data,
 * disconnection, HID removal and parsed Gx messages.
 */
namespace DrataVel.Reader.Api.DAL.Communication
{
    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);
    public delegate void DataSendEventHandler(object sender, System.EventArgs args);
    public delegate void delegateDisconnected();
    public delegate void delegateHidRemoved();
    public delegate void delegateMessageReceived(Protocol.Gx.Message msg);
}
