using System.IO;
using System.Net;
using System.Text;

namespace PosUpdate.HttpModel
{
    /// <summary>
    /// Sends the JSON requests of the upgrade to the upgrade and store APIs and reads their replies.
    /// </summary>
    public static class HttpUtils
    {
        /// <summary>
        /// Sends json as the body of a request with the given method and timeout (ms). A reply with an
        /// error status is returned like any other, so its body can be read; without a reply the WebException is thrown.
        /// </summary>
        public static HttpWebResponse HttpRequest(string url, string json, string method, int timeout)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method.ToUpperInvariant();
            request.ContentType = "application/json;charset=UTF-8";
            request.Accept = "application/json";
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            try
            {
                if (json != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(json);
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (HttpWebResponse)ex.Response;
            }
        }

        /// <summary>
        /// Reads the reply's body in its charset (UTF-8 when it names none); closes the reply when asked.
        /// </summary>
        public static string GetResponseContent(HttpWebResponse response, bool close)
        {
            try
            {
                Encoding encoding = Encoding.UTF8;
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        encoding = Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch (System.ArgumentException)
                    {
                    }
                }
                using (var reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
            finally
            {
                if (close)
                {
                    response.Close();
                }
            }
        }
    }
}
