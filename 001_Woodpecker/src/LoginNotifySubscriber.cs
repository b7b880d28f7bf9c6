/*
 * Receives login notifications through a single subscriber. The one static instance adds itself to
 * NotifyConfiguration when it is constructed. Process turns each message's JSON body into a
 * LoginResponse and hands it to whatever receivers are attached to LoginReceiveDelegate.
 * WoodPeckerMsgManage attaches its login callback in Init and clears the delegate in Dispose.
 */
using PeltaLin.Domain.Objects;
using PeltaLinNetwork.Entity;
using System;
using System.Collections.Generic;
using Woodpecker.Auth;

namespace Woodpecker
{
    /// <summary>
    /// 登录通知
    /// </summary>
    public class LoginNotifySubscriber : INotifySubscriber
    {
        public delegate void LoginReceiver(AuthProtoc.LoginResponse response);

        private static LoginNotifySubscriber Instance = new LoginNotifySubscriber();
        public LoginReceiver LoginReceiveDelegate;
        private LoginNotifySubscriber()
        {
            NotifyConfiguration.AddSubscriber(this);
        }
        public static LoginNotifySubscriber GetInstance()
        {
            return Instance;
        }

        public int type
        {
            get { return (int)NotifyTypes.WOODPECKER_LOGINNOTIFY; }
        }
        /// <summary>
        /// Any exception from parsing the body or from a receiver is caught and dropped, so a bad
        /// notification produces no state change.
        /// </summary>
        public void Process(NotifyMessage message, IEnumerable<SyncContent> syncContents)
        {
            Console.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(message));

            var body = message.MessageContent;
            try
            {
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthProtoc.LoginResponse>(body);
                if (responseObj != null)
                {
                    LoginReceiveDelegate(responseObj);
                }
            }
            catch (Exception e)
            {
            }

        }
    }
}
