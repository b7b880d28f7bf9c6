using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using PeltaLin.Core;
using PeltaLin.Domain.Services;

namespace Woodpecker.Sender
{
    /// <summary>
    /// 信使: asks the diagnosis service for the login certificate over HTTP, and holds the client
    /// of the message service that the certificate names.
    /// </summary>
    public class PeckerSender : ISender
    {
        /// <summary>
        /// The client's area-domain path whose address serves the login.
        /// </summary>
        public const string LOGIN_DOMAIN_PATH = "/woodpecker/";
        /// <summary>
        /// Used when the client knows no address for LOGIN_DOMAIN_PATH.
        /// </summary>
        public const string DEFAULT_LOGIN_DOMAIN = "https://woodpecker.example/";
        private const string LOGIN_API = "woodpecker/login";
        private const int REQUEST_TIMEOUT = 10000;

        /// <summary>
        /// 消息队列服务客户端
        /// </summary>
        public WoodPeckerClient Client { get; } = new WoodPeckerClient();

        /// <summary>
        /// LOGIN posts the message as JSON to {domain}woodpecker/login?startModel=N and returns the
        /// body of the answer. Any failure (no answer, an error status) gives null.
        /// </summary>
        public string SendMessage(ISender.QueryType type, object message, int startModel)
        {
            switch (type)
            {
                case ISender.QueryType.LOGIN:
                    return Post(GetLoginDomain() + LOGIN_API + "?startModel=" + startModel,
                        Newtonsoft.Json.JsonConvert.SerializeObject(message));
                default:
                    return null;
            }
        }

        /// <summary>
        /// The login address from the client's area domains, ending in '/'.
        /// </summary>
        private static string GetLoginDomain()
        {
            string domain = null;
            try
            {
                List<string> domains = InstanceFactory.Current.GetInstance<IAreaDomainServices>()?.DispatchAreaDomains(LOGIN_DOMAIN_PATH);
                if (domains != null && domains.Count > 0)
                {
                    domain = domains[0];
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError("## 获取登录地址失败", e);
            }
            if (string.IsNullOrEmpty(domain))
            {
                domain = DEFAULT_LOGIN_DOMAIN;
            }
            return domain.EndsWith("/") ? domain : domain + "/";
        }

        private static string Post(string url, string json)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json; charset=utf-8";
                request.Timeout = REQUEST_TIMEOUT;
                request.ReadWriteTimeout = REQUEST_TIMEOUT;
                byte[] body = Encoding.UTF8.GetBytes(json);
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                LogHelper.LogInfo("## 请求登录证书出错: " + e.Message);
                return null;
            }
        }
    }
}
