// Stand-in for the POS client (PosTouch): a JSON answer with the transport's outcome.
namespace PeltaLin.Infrastructure.Net.Http.Platform
{
    public class HttpJsonResult<T>
    {
        /// <summary>True when the server answered with a 2xx status and a readable body.</summary>
        public bool IsSuccess { get; set; }

        public T Data { get; set; }

        public string Message { get; set; }

        public string GetMessage()
        {
            return Message;
        }
    }
}
