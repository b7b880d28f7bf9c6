/*
 * Drives a remote-assistance session: it obtains login credentials, connects a PeckerSender client
 * to the returned server, and routes commands and status changes. The constructor points
 * DatabaseContext at local database files and builds the data source container. Init must run
 * before Login, because it fills the device and user identity, creates the command handler, and
 * attaches LoginSuccessCallBack and the client handlers. Login's reply and any pushed login
 * notification both reach LoginSuccessCallBack, which initialises and connects the client. Client
 * status codes are mapped onto MsgManageState and forwarded to the frmWoodpecker window.
 */
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using System;
using System.Text;
using System.Threading;
using Woodpecker.Auth;
using Woodpecker.Command;
using Woodpecker.Sender;
using Woodpecker.Upload;

namespace Woodpecker
{
    /// <summary>
    /// 消息管理模块
    /// </summary>
    public class WoodPeckerMsgManage : IDisposable
    {
        public enum Start_Model
        {
            SELF_START,
            SYSTEM_START,
        }
        /// <summary>
        /// Holds a static copy of the start model set by the most recent Init, readable without an
        /// instance.
        /// </summary>
        public static Start_Model currentStartModel;
        /// <summary>
        /// 消息管理模块状态
        /// </summary>
        public enum MsgManageState
        {
            /// <summary>
            /// 执行内部命令时出错
            /// </summary>
            EXECUTE_ERROR = -3,
            /// <summary>
            /// 登录通知超时
            /// </summary>
            LOGIN_NOTIY_LOST = -2,
            /// <summary>
            /// 初始化失败
            /// </summary>
            FAIL = -1,
            /// <summary>
            /// 初始化
            /// </summary>
            INIT = 0,
            /// <summary>
            /// 已经请求登录证书
            /// </summary>
            LOGINING = 1,
            /// <summary>
            /// 已经连接到TCP消息队列服务
            /// </summary>
            CONNECTED = 2,
        }
        public DataSourceContainer dataSourceContainer;
        protected CommandProtoc m_CommandManage;
        /// <summary>
        /// 当前消息管理对象状态
        /// </summary>
        public MsgManageState State { get; set; }

        /// <summary>
        /// 发送消息抽象接口
        /// </summary>
        protected PeckerSender m_sender = new PeckerSender();

        private int LOGIN_NOTIFY_TIMEUP = 3000;

        // 【app构造】
        public WoodPeckerMsgManage()
        {
            string appPath = "";
            string path = "";

            // Reflection with the static and non-public flags reaches the DBFilePath and
            // AppDBFilePath properties of DatabaseContext.
            System.Reflection.BindingFlags flag =
                System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.SetProperty;
            var pro = typeof(DatabaseContext).GetProperty("DBFilePath", flag);
            // appPath is empty, so both paths are relative and resolve against the process's
            // current directory.
            path = appPath + "PosDB\\posDB.db";
            pro.SetValue(null, path, null);
            var pro2 = typeof(DatabaseContext).GetProperty("AppDBFilePath", flag);
            path = appPath + "PosDB\\applog.db";
            pro2.SetValue(null, path, null);

            // At this point path holds the applog.db path, so the container receives that file
            // together with the device id.
            dataSourceContainer = new DataSourceContainerAdapter(path, PosClientContext.DeviceId);

        }

        public Start_Model StartModel { get; set; }
        public string m_guid { get; set; }  //用作设备guid
        public int m_area { get; set; }     //为登录证书用的

        /// <summary>
        /// 别的系统设置的 user信息  PosClientContext  EmpNum  EmpName  JobNum
        /// </summary>
        public int m_userId { get; set; }
        public string m_userName { get; set; }

        /// <summary>
        /// 登录成功后返回的uid与passCode
        /// </summary>
        public string m_uid { get; set; }
        public string m_passcode { get; set; }
        /// <summary>
        /// 当前会话的密钥
        /// </summary>
        private string m_sessionKey { get; set; }

        /// <summary>
        /// 登录通知超时计时器
        /// </summary>
        private System.Timers.Timer loginNotifyTimer;

        public virtual void Init()
        {
            LogHelper.LogInfo("## 实例化数据管理器");
            // SYSTEM_START has the value 1, which Login passes to SendMessage as the start model.
            StartModel = Start_Model.SYSTEM_START;
            currentStartModel = this.StartModel;
            State = MsgManageState.INIT;
            m_guid = PosClientContext.DeviceId;//用作设备guid 用作登录
            m_area = 0;
            // UserId must parse as an integer; otherwise Int32.Parse throws and Init stops before
            // any handler is attached.
            m_userId = Int32.Parse(ObjectsContainer.GetObject<IOwnerRepository>().Get().UserId);
            m_userName = ObjectsContainer.GetObject<IOwnerRepository>().Get().Account;
            m_CommandManage = new CommandProtoc(this);  //既可以处理请求也可以处理回应

            //注册登录通知回调
            LoginNotifySubscriber.GetInstance().LoginReceiveDelegate += new LoginNotifySubscriber.LoginReceiver(LoginSuccessCallBack);
            // The += above adds to the singleton's delegate, so calling Init twice makes each
            // login response run LoginSuccessCallBack twice. Failures while attaching the client
            // handlers are ignored, which leaves the client without status or command callbacks.
            try
            {
                m_sender.Client.StatusUpdateHandler += UpdateMsgManageHandler;
                m_sender.Client.ReceiverHandler += CommandReceiver;
            }
            catch { }
        }

        /// <summary>
        /// 请求登录证书，成功后交给登录回调连接服务
        /// </summary>
        public void Login()
        {
            try
            {
                LogHelper.LogInfo("##请求登录证书");
                AuthProtoc.LoginRequest request = new AuthProtoc.LoginRequest();

                // 构造登录请求消息
                request.guid = this.m_guid;
                request.area = this.m_area;
                request.userId = this.m_userId;
                request.loginUser = this.m_userName;//指定登录用户
                request.timestamp = AuthManageUtils.GetNowTimeStamp();
                request.timestamp.ToString();

                //向信使发送登录请求取得UID与PassCode
                string response = this.m_sender.SendMessage(ISender.QueryType.LOGIN, request, (int)StartModel);
                // A null reply from SendMessage reports FAIL to the window and ends the login
                // attempt.
                if (response == null)
                {
                    UpdateWindowsState(MsgManageState.FAIL, "请求登录证书失败.");
                    return;
                }
                AuthProtoc.LoginResponse response_o;
                // The reply goes to the same delegate that pushed notifications use, so
                // LoginSuccessCallBack processes it; if Init has not attached a receiver, the
                // invocation throws and the catch reports FAIL.
                response_o = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthProtoc.LoginResponse>(response);

                if (LoginNotifySubscriber.GetInstance() == null)
                {
                    UpdateWindowsState(MsgManageState.FAIL, "请求登录证书失败.");
                }
                else
                {
                    //通知回调函数接收部分
                    LoginNotifySubscriber.GetInstance().LoginReceiveDelegate(response_o);
                }

            }
            catch (Exception e)
            {
                UpdateWindowsState(MsgManageState.FAIL, "请求登录证书失败.");
            }
        }

        //登录通知超时，设置消息管理对象状态为失败并发出事件通知
        private void LoginNotifyTimeUp(object sender, EventArgs e)
        {
            // Disposing stops the timer so it cannot fire again before FAIL is reported.
            loginNotifyTimer?.Dispose();
            UpdateWindowsState(MsgManageState.FAIL, "SYNC通知服务出错");
        }


        /// <summary>
        /// 收到登录通知后初始化客户端，连接服务并开启心跳
        /// </summary>
        /// <param name="response"></param>
        protected void LoginSuccessCallBack(AuthProtoc.LoginResponse response)  //登录成功回调  设置了通道

        {
            // A login result cancels the timeout timer, if there is one, before it can report
            // FAIL.
            loginNotifyTimer?.Dispose();
            LogHelper.LogInfo("## 登录证书获取成功回调");
            if (response != null)
            {
                //存储登录成功后返回的UID、Passcode及当前会话的密钥
                m_uid = response.uid;
                m_passcode = response.passcode;
                m_sessionKey = response.encryptKey;

                // The client is initialised only from INIT or FAIL; in any other state the
                // credentials are stored, no new connection is made, and FAIL is reported.
                if (State == MsgManageState.INIT || State == MsgManageState.FAIL)
                {
                    // The response's encryptKey, as ASCII bytes, becomes the client's static key,
                    // and the returned url and port are registered as its server.
                    m_sender.Client.Init(this.m_userName,
                                        sessionKeepTime: 1000,
                                        clientType: 0,
                                        guid: this.m_guid,
                                        sessionKey: null,
                                        sender: null,
                                        staticKey: Encoding.ASCII.GetBytes(response.encryptKey));
                    m_sender.Client.AddServer(response.url, response.port);
                    // When BeginConnect returns false, nothing is reported and no heartbeat
                    // starts.
                    if (m_sender.Client.BeginConnect())
                    {
                        m_sender.Client.StartHeartBeat();
                        UpdateWindowsState(MsgManageState.LOGINING, "获得登录证书，正在连接到服务");
                    }
                }
                else
                {
                    UpdateWindowsState(MsgManageState.FAIL, "获得登录证书状态错误");
                }
            }
            else
            {
                UpdateWindowsState(MsgManageState.FAIL, "获得登录证书失败");
            }
        }

        //这不是工具类提供的handler，而是连接到TCP队列服务时注册给Client的额外操作
        protected void UpdateMsgManageHandler(int state, object data)
        {
            try
            {
                String info = " -c " + data?.ToString();
                // A client in the CONNECTED status is reported as LOGINING, LOGINED as CONNECTED,
                // IDLE as INIT, and every other status as FAIL. The data text is appended after "
                // -c ", which stays alone when data is null.
                if (state == (int)WoodPeckerClient.Status.CONNECTED)
                {
                    UpdateWindowsState(MsgManageState.LOGINING, info);
                }
                else if (state == (int)WoodPeckerClient.Status.LOGINED)
                {
                    UpdateWindowsState(MsgManageState.CONNECTED, info);
                }
                else if (state == (int)WoodPeckerClient.Status.IDLE)
                {
                    UpdateWindowsState(MsgManageState.INIT, info);
                }
                else
                {
                    UpdateWindowsState(MsgManageState.FAIL, info);
                }

            }
            catch
            {
                UpdateWindowsState(MsgManageState.FAIL, "本次无需更新");
            }

        }
        /// <summary>
        /// Only notifies the window; the State property is not changed here.
        /// </summary>
        private void UpdateWindowsState(MsgManageState state, String info)
        {
            frmWoodpecker.GetInstance().Client_StatusUpdateHandlerInvoke(state, info);
        }
        /// <summary>
        ///  接收队列数据
        /// </summary>
        /// <param name="responseStr"></param>
        protected void CommandReceiver(string responseStr)
        {
            try
            {
                CommandProtoc.ResponseCommandPackage response = Newtonsoft.Json.JsonConvert.DeserializeObject<CommandProtoc.ResponseCommandPackage>(responseStr);
                // The command handler receives AddRequsetPackage as its way to send requests back,
                // along with the data source container.
                m_CommandManage.handle(response, AddRequsetPackage, dataSourceContainer);
            }
            catch (Exception e)
            {
                // A malformed package or a handler failure is logged and shown in the window as
                // EXECUTE_ERROR with the exception message.
                LogHelper.LogError("Error when CommandReceiver ", e);
                UpdateWindowsState(MsgManageState.EXECUTE_ERROR, "处理协助命令时出错: " + e.Message);
            }
        }

        private int AddRequsetPackage(CommandProtoc.RequestCommandPackage request)
        {
            // Returns 0 when the client accepts the request under its sequence number, and -1
            // otherwise.
            if (m_sender.Client.SendRemoteData((int)request.seq, request, false))
            {
                return 0;
            }
            return -1;
        }


        public void Dispose()
        {
            // Setting the delegate to null removes every receiver, not only this object's
            // callback, before the client is disposed.
            LoginNotifySubscriber.GetInstance().LoginReceiveDelegate = null;
            m_sender.Client.Dispose();
        }
   

    }
}
