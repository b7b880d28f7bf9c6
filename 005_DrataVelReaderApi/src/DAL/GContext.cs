using DrataVel.Reader.Api.Entity;
using DrataVel.Reader.Api.TcpReader;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;
#if ANDROID
using Java.Lang;
using Java.Net;
using Java.Text;
#else
#endif




namespace DrataVel.Reader.Api.DAL
{
    public class GContext
    {


    }
}
