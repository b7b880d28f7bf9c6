/*
 * Shows a borderless, always-on-top window with a remote-assistance ID and passcode that the user
 * can copy. On load it creates one shared message manager: WoodPeckerAdapter when startModel is 0,
 * otherwise WoodPeckerMsgManage. While that manager is still in INIT, it logs in on a background
 * thread. The manager reports progress through Client_StatusUpdateHandlerInvoke, which marshals
 * onto the UI thread; the handler stores the state in m_state and switches pbtnCopy between copy
 * and retry. The manager, state and timers are static, so they outlive a single form instance.
 */
using System;
using System.Windows.Forms;
using Woodpecker.Adapter;
using PeltaLin;
using PeltaLin.PluginManage.Plugins;
using System.Threading;


namespace Woodpecker
{
    public partial class frmWoodpecker : Form
    {

        /// <summary>
        /// Set in frmWoodpecker_Load and cleared on close or dispose, so GetInstance returns null
        /// before the first load and after the window is gone.
        /// </summary>
        private static frmWoodpecker Instance = null;
        public static frmWoodpecker GetInstance()
        {
            return frmWoodpecker.Instance;
        }

        /// <summary>
        /// Once created, it is reused by later loads until OnFormClosed clears it, so Init runs
        /// once per manager.
        /// </summary>
        private static WoodPeckerMsgManage m_woodPeckerMsgManage = null;
        /// <summary>
        /// Holds the last reported state, except EXECUTE_ERROR, which is never stored; bClose_Click
        /// and ReConTimeUp branch on it.
        /// </summary>
        private static WoodPeckerMsgManage.MsgManageState m_state = WoodPeckerMsgManage.MsgManageState.INIT;


        /// <summary>
        /// 0 is the manual-start mode; any other value takes the self-start branches in
        /// bClose_Click, CloseTimeUp and ReConTimeUp.
        /// </summary>
        public static int startModel = 0;

        /// <summary>
        /// 600000 ms is 10 minutes.
        /// </summary>
        private const int DELAY_OFF_TIME = 600000;//if close event is invork ,wait for 10mins to send state close
        /// <summary>
        /// Also 10 minutes, although ReConTimeUp only logs in again when startModel is 0.
        /// </summary>
        private const int DELAY_RECONNECT_WHEN_SELF_START = 600000; //vpn断了之后准备再10分钟再自动连接
        public static string selfStart_peltalinInstallPath = null;

        /// <summary>
        /// Set when a connected self-start window is hidden; CloseTimeUp disposes the form only
        /// while it is still true.
        /// </summary>
        public static bool closeFlag = false;




        /// <summary>
        /// Both timers are static, so they keep ticking across form instances; handlers are removed
        /// before being added so each tick runs its handler once.
        /// </summary>
        private static System.Windows.Forms.Timer offTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer reConnectTimer = new System.Windows.Forms.Timer();
        private const int WM_NCHITTEST = 0x84;
        private const int HTCLIENT = 1;
        private const int HTCAPTION = 2;

        private const int WM_NCPAINT = 0x85;
        private const int WM_NCACTIVATE = 0x86;

        private event UpdateWindowsShowState updateStatusEnvent;

        /// <summary>
        /// Makes the frameless window draggable and keeps Windows from drawing a non-client frame.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    // The default hit test runs first so only a client-area result becomes a
                    // caption, which lets a drag anywhere in the client area move the window;
                    // edges keep their own result.
                    base.DefWndProc(ref m);
                    if (m.Result.ToInt32() == HTCLIENT)
                    {
                        m.Result = new IntPtr(HTCAPTION);
                    }
                    return;

                case WM_NCACTIVATE:
                    // On deactivation (wParam 0) the message returns 1 without default processing,
                    // so no inactive frame is painted.
                    if (m.WParam == (IntPtr)0)
                    {
                        m.Result = (IntPtr)1;
                    }
                    return;
                case WM_NCPAINT:
                    return;

                default:
                    base.WndProc(ref m);                 
                    break;
            }
        }

        private string uid
        {
            set
            {
                pwdTextBox.Text = value;
            }
        }

        /// <summary>
        /// Appends a space and the value to the text that uid wrote, so uid must be set first; uid
        /// "123" and passcode "abc" give "123 abc".
        /// </summary>
        private string passcode
        {
            set
            {                
                pwdTextBox.Text += " " + value;
            }
        }

        public frmWoodpecker()
        {
            InitializeComponent();
        }
        
        private void frmWoodpecker_Load(object sender, EventArgs e)
        {
            
            // A blank label clears any error text from an earlier session.
            this.labelX2.Text = " ";
            closeFlag = false;
            // Stopping offTimer and clearing closeFlag cancels a delayed disposal left pending by
            // an earlier hide.
            offTimer.Stop();
            Instance = this;
            updateStatusEnvent += Client_StatusUpdateHandler;

            // The UI is reset to the initializing state before any manager exists.
            Client_StatusUpdateHandler(WoodPeckerMsgManage.MsgManageState.INIT, "初始化".Localize());

            if (m_woodPeckerMsgManage == null)
            {
                //这里判断机e友的启动模型是手动启动还是自动启动
                if (startModel == 0) //手动启动
                {
                    m_woodPeckerMsgManage = new WoodPeckerAdapter();
                    (m_woodPeckerMsgManage as WoodPeckerAdapter).selfStart_PeltalinInstallPath = selfStart_peltalinInstallPath;
                }
                else
                {
                    m_woodPeckerMsgManage = new WoodPeckerMsgManage();
                }
                m_woodPeckerMsgManage.Init();
            }

            // Login runs on a new thread so Load returns and the window can paint; a reopened
            // window whose manager is already past INIT skips login.
            if (m_woodPeckerMsgManage.State == WoodPeckerMsgManage.MsgManageState.INIT)
            {
                new Thread(() => {
                    m_woodPeckerMsgManage.Login();
                }).Start();
            }      

        }

        /// <summary>
        /// Status updates may arrive from the login thread, so Invoke runs the handler on the UI
        /// thread and blocks until it finishes; updates are dropped when no instance exists or the
        /// handle is not yet created.
        /// </summary>
        public void Client_StatusUpdateHandlerInvoke(WoodPeckerMsgManage.MsgManageState status, string info)
        {
            if (GetInstance() == null)
            {
                return;
            }
            if (this.IsHandleCreated)
            {
                this.Invoke(updateStatusEnvent, status, info);
            }

        }

        private void bClose_Click(object sender, EventArgs e)
        {
            // In manual mode the window only hides, so the manager and connection stay alive.
            if (startModel == 0)//手动启动的模式
            {
                this.Hide();
                LogHelper.LogInfo("## 挂载到后台".Localize(), null);
            }
            else
            { 
                //自启动的情况下
                if (m_state == WoodPeckerMsgManage.MsgManageState.CONNECTED)
                {
                    // If the window is still connected, it stays hidden for 10 minutes before
                    // CloseTimeUp disposes it; otherwise it is disposed at once.
                    closeFlag = true;
                    offTimer.Interval = DELAY_OFF_TIME;
                    offTimer.Tick -= CloseTimeUp;
                    offTimer.Tick += CloseTimeUp;
                    offTimer.Start();
                    this.Hide();
                    LogHelper.LogInfo("## 挂载到后台".Localize(), null);
                }
                else
                {
                    LogHelper.LogInfo("## 关闭窗体实例".Localize(), null);
                    Instance = null;
                    this.Dispose();
                }
            }          
        }

        /// <summary>
        /// Runs once, when offTimer expires; if Load reopened the window meanwhile, closeFlag is
        /// false and the form stays.
        /// </summary>
        private void CloseTimeUp(Object sender, EventArgs arg)
        {
            if (startModel != 0)//不是手动启动的方案
            {
                offTimer.Enabled = false;
                offTimer.Dispose();
                if (closeFlag == true)
                {
                    LogHelper.LogInfo("## 后台超时 关闭窗体实例".Localize(), null);
                    Instance = null;
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// Acts as a one-shot timer: it disables itself after one tick. It logs in again only in
        /// manual mode and only when the last state is not CONNECTED.
        /// </summary>
        private void ReConTimeUp(Object sender, EventArgs arg)
        {
            if (startModel != 0)//不是手动启动的方案
            {
                LogHelper.LogInfo("## 意外逻辑情况".Localize(), null);
                reConnectTimer.Enabled = false;
                return;
            }

            if (m_state != WoodPeckerMsgManage.MsgManageState.CONNECTED)
            {
                LogHelper.LogInfo("## 重连".Localize(), null);
                Client_StatusUpdateHandler(WoodPeckerMsgManage.MsgManageState.INIT, "自动断线重连".Localize());
                m_woodPeckerMsgManage.Login();
            }
            reConnectTimer.Enabled = false;
        }

        private void pbtnSure_Click(object sender, EventArgs e)
        {
            // Copies the whole text box, which holds the uid and passcode.
            Clipboard.SetText(string.Format("{0}", pwdTextBox.Text));
            MessageBox.Show("复制成功!".Localize(), "提示".Localize(), MessageBoxButtons.OK);
        }

        //重试按钮
        private void pbtnSure_Retry_Click(object sender, EventArgs e)
        {
            Client_StatusUpdateHandler(WoodPeckerMsgManage.MsgManageState.INIT, "用户操作重新连接".Localize());
            m_woodPeckerMsgManage.Login();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Clearing the manager makes the next load create a new one and call Init again.
            m_woodPeckerMsgManage.Dispose();
            m_woodPeckerMsgManage = null;
            frmWoodpecker.Instance = null;
            WoodpeckerPlugin.ClearWindowHandle();
            base.OnFormClosed(e);
        }
        //排除掉Exexute error 不修改m_state的值
        private void Client_StatusUpdateHandler(WoodPeckerMsgManage.MsgManageState status,string info = "")
        {
            if (status != WoodPeckerMsgManage.MsgManageState.EXECUTE_ERROR)
            {
                m_state = status;
            }           
            // An info value of "SHOW" makes the hidden window reappear; it is still logged as
            // info.
            if(info == "SHOW")
            {
                this.Show();
            }
            LogHelper.LogInfo(string.Format("## 前端页面修改: {0} | Info: {1} ".Localize(), status, info), null);
            // CONNECTED fills the text box, hides the overlay and makes the button copy.
            if (status == WoodPeckerMsgManage.MsgManageState.CONNECTED)
            {
                // pwdTextBox shows the uid and then the passcode, and pbtnSure_Click copies that text.
                this.uid = m_woodPeckerMsgManage.m_uid;
                this.passcode = m_woodPeckerMsgManage.m_passcode;
                this.outDatePanel.Hide();
                this.outDatePanel.Refresh();
                this.pbtnCopy.Text = "复制ID及动态码".Localize();
                // Both handlers are removed before one is added, so exactly one handler remains
                // whatever the previous state was.
                this.pbtnCopy.Click -= this.pbtnSure_Retry_Click;
                this.pbtnCopy.Click -= this.pbtnSure_Click;
                this.pbtnCopy.Click += this.pbtnSure_Click;
                this.pbtnCopy.Enabled = true;
            }
            else if (status == WoodPeckerMsgManage.MsgManageState.INIT)
            {
                // INIT and LOGINING disable the button but keep the retry caption for when it
                // becomes enabled.
                outDatePanel.Text = "初始化中 ... \n".Localize();
                this.outDatePanel.Refresh();
                outDatePanel.Enabled = false;
                this.pbtnCopy.Text = "点我重试".Localize();
                this.pbtnCopy.Enabled = false;
            }
            else if (status == WoodPeckerMsgManage.MsgManageState.LOGINING)
            {
                outDatePanel.Text = "连接服务器中 ..\n".Localize() + info;
                this.outDatePanel.Refresh();
                outDatePanel.Enabled = false;
                this.pbtnCopy.Text = "点我重试".Localize();
                this.pbtnCopy.Enabled = false;
            }            
            else if (status == WoodPeckerMsgManage.MsgManageState.EXECUTE_ERROR)
            {
                // Execution errors go to the red label; the overlay keeps its current content.
                this.labelX2.Text = string.Format("远程协助时出错,请联系开发者:{0}".Localize(), info);
                this.labelX2.Refresh();                
                this.pbtnCopy.Text = "点我重试".Localize();
                // After an execution error the button becomes a manual retry, and the reconnect
                // timer is started as well.
                this.pbtnCopy.Click -= this.pbtnSure_Click;
                this.pbtnCopy.Click -= this.pbtnSure_Retry_Click;
                this.pbtnCopy.Click += this.pbtnSure_Retry_Click;
                this.pbtnCopy.Enabled = true;
                StartReConTimer();
            }
            else
            {
                // Any other state counts as failure: the reason is shown on the overlay, with an
                // empty string for null info.
                outDatePanel.Text = "动态码获取失败:".Localize() + (info == null ? "" : info);
                outDatePanel.Show();
                outDatePanel.Enabled = false;
                this.pbtnCopy.Click -= this.pbtnSure_Click;
                this.pbtnCopy.Click -= this.pbtnSure_Retry_Click;
                this.pbtnCopy.Click += this.pbtnSure_Retry_Click;
                this.pbtnCopy.Text = "点我重试".Localize();
                this.pbtnCopy.Enabled = true;
                this.pbtnCopy.Refresh();
                StartReConTimer();
            }


        }

        /// <summary>
        /// Called on each failure and on each execution error; it sets the 10-minute interval and
        /// makes sure ReConTimeUp is subscribed once.
        /// </summary>
        private void StartReConTimer()
        {
            reConnectTimer.Interval = DELAY_RECONNECT_WHEN_SELF_START;
            reConnectTimer.Tick -= ReConTimeUp;
            reConnectTimer.Tick += ReConTimeUp;
            reConnectTimer.Start();
            LogHelper.LogInfo("## 等待断线重连".Localize(), null);
        }
    }
}
