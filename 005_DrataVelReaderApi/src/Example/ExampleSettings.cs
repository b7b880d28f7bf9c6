using System.Configuration;
using System.Net;

namespace DrataVel.Reader.Api.Example
{
    /// <summary>
    /// An address the code names: the reader or serial port an example opens, or a UDP discovery
    /// group, port or broadcast address. The value written in the code is the key and the default: an
    /// appSettings entry of that key (in the starting program's config) points it elsewhere, e.g.
    /// "COM18:115200" at "/tmp/dvreader/COM:115200" or "230.1.1.168:8161" at "127.0.0.1:19151".
    /// </summary>
    public static class ExampleSettings
    {
        public static string Address(string codeValue)
        {
            string v = ConfigurationManager.AppSettings[codeValue];
            return string.IsNullOrEmpty(v) ? codeValue : v;
        }

        /// <summary>Address(codeValue) for an IPv4 "ip:port".</summary>
        public static IPEndPoint EndPoint(string codeValue)
        {
            string[] v = Address(codeValue).Split(':');
            return new IPEndPoint(IPAddress.Parse(v[0]), int.Parse(v[1]));
        }
    }
}
