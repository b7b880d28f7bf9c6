// Stand-in for the POS client (PosTouch): the PeltaLin API's answer ({"status":..., "message":..., "data":...}).
using Newtonsoft.Json;

namespace PeltaLin.Infrastructure.Net.Http.Platform
{
    public enum PeltaLinApiResponseStatus
    {
        Success,
        Fail,
        Error
    }

    public class PeltaLinApiResult
    {
        [JsonIgnore]
        public PeltaLinApiResponseStatus Status { get; set; }

        [JsonIgnore]
        public string Message { get; set; }

        public string GetMessage()
        {
            return Message;
        }
    }

    public class PeltaLinApiResult<T> : PeltaLinApiResult
    {
        public T Data { get; set; }
    }
}
