using System.Configuration;

namespace DrataVel.Reader.Api.Example
{
    /// <summary>
    /// The reader address or serial port an example opens. The value written in the example is the
    /// key and the default: an appSettings entry of that key (in the starting program's config)
    /// points it elsewhere, e.g. "COM18:115200" at "/tmp/dvreader/COM:115200".
    /// </summary>
    public static class ExampleSettings
    {
        public static string Address(string codeValue)
        {
            string v = ConfigurationManager.AppSettings[codeValue];
            return string.IsNullOrEmpty(v) ? codeValue : v;
        }
    }
}
