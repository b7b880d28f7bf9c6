// Stand-in for the POS client (PosTouch): a PeltaLin API request being built.
namespace PeltaLin.Infrastructure.Net.Http
{
    /// <summary>One request being built: address, method, timeout and JSON body.</summary>
    public class PeltaLinHttpRequest
    {
        public string BaseAddress { get; set; }
        public string ApiPath { get; set; }
        public string Method { get; set; } = "GET";
        public int Timeout { get; set; } = 30000;
        public object Content { get; set; }
    }
}
