namespace Woodpecker.Auth
{
    /// <summary>
    /// 登录证书协议: the login request sent to the diagnosis service and the certificate it answers with.
    /// </summary>
    public class AuthProtoc
    {
        /// <summary>
        /// 登录请求
        /// </summary>
        public class LoginRequest
        {
            /// <summary>
            /// 设备guid
            /// </summary>
            public string guid { get; set; }
            /// <summary>
            /// 区域
            /// </summary>
            public int area { get; set; }
            /// <summary>
            /// 商户用户ID
            /// </summary>
            public int userId { get; set; }
            /// <summary>
            /// 登录用户(商户账号)
            /// </summary>
            public string loginUser { get; set; }
            /// <summary>
            /// 时间戳(毫秒)
            /// </summary>
            public long timestamp { get; set; }
        }

        /// <summary>
        /// 登录证书: the session ID and code shown to the user, the key of the session and the
        /// address of the message service to connect to.
        /// </summary>
        public class LoginResponse
        {
            public string uid { get; set; }
            public string passcode { get; set; }
            public string encryptKey { get; set; }
            /// <summary>
            /// 消息队列服务地址
            /// </summary>
            public string url { get; set; }
            /// <summary>
            /// 消息队列服务端口
            /// </summary>
            public int port { get; set; }
        }
    }
}
