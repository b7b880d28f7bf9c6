// Stand-in for the POS client (PosTouch): the fluent calls that build and send a PeltaLin API request (JSON over HTTP).
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PeltaLin.Infrastructure.Net.Http.Platform;

namespace PeltaLin.Infrastructure.Net.Http.Linq
{
    public static class PeltaLinHttpExtensions
    {
        public static PeltaLinHttpRequest SetApiPath(this PeltaLinHttpRequest request, string apiPath)
        {
            request.ApiPath = apiPath;
            return request;
        }

        public static PeltaLinHttpRequest HttpPost(this PeltaLinHttpRequest request)
        {
            request.Method = "POST";
            return request;
        }

        public static PeltaLinHttpRequest SetTimeout(this PeltaLinHttpRequest request, int timeout)
        {
            request.Timeout = timeout;
            return request;
        }

        public static PeltaLinHttpRequest SetJsonContent(this PeltaLinHttpRequest request, object content)
        {
            request.Content = content;
            return request;
        }

        /// <summary>Sends the request and reads a {"status","message","data"} answer; transport failures come
        /// back as Status Error with their message.</summary>
        public static T GetHttpPeltaLinApiResult<T>(this PeltaLinHttpRequest request) where T : PeltaLinApiResult, new()
        {
            try
            {
                var body = JObject.Parse(Send(request));
                var result = body.ToObject<T>(JsonSerializer.CreateDefault());
                var status = (string)body["status"];
                result.Status = string.Equals(status, "success", StringComparison.OrdinalIgnoreCase) ? PeltaLinApiResponseStatus.Success : PeltaLinApiResponseStatus.Fail;
                result.Message = (string)body["message"] ?? (string)body["msg"];
                return result;
            }
            catch (Exception ex)
            {
                return new T { Status = PeltaLinApiResponseStatus.Error, Message = ex.Message };
            }
        }

        public static HttpJsonResult<T> GetHttpJsonResult<T>(this PeltaLinHttpRequest request)
        {
            try
            {
                return new HttpJsonResult<T> { IsSuccess = true, Data = JsonConvert.DeserializeObject<T>(Send(request)) };
            }
            catch (Exception ex)
            {
                return new HttpJsonResult<T> { IsSuccess = false, Message = ex.Message };
            }
        }

        private static string Send(PeltaLinHttpRequest request)
        {
            if (string.IsNullOrEmpty(request.BaseAddress))
            {
                throw new InvalidOperationException("No address is set for the PeltaLin API.");
            }
            var web = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(request.BaseAddress), request.ApiPath));
            web.Method = request.Method;
            web.Timeout = request.Timeout;
            web.Proxy = null;
            if (request.Content != null)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request.Content));
                web.ContentType = "application/json; charset=utf-8";
                using (var stream = web.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            using (var response = (HttpWebResponse)web.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
