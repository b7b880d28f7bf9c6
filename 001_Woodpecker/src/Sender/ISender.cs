namespace Woodpecker.Sender
{
    /// <summary>
    /// 发送消息抽象接口: a request to the diagnosis service that is answered at once.
    /// </summary>
    public interface ISender
    {
        /// <summary>
        /// 请求类型
        /// </summary>
        public enum QueryType
        {
            /// <summary>
            /// 请求登录证书
            /// </summary>
            LOGIN,
        }

        /// <summary>
        /// Sends the message and returns the service's answer, or null when there is none.
        /// </summary>
        string SendMessage(QueryType type, object message, int startModel);
    }
}
