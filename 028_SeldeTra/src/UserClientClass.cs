/*
 * Holds one user's connection state: the TCP client item, the UDP address text, the time of last
 * contact, and status flags. TestConnect starts a background thread that waits 30 seconds and then
 * raises OnClose with this user as a connection timeout. Calling Initialize or TestConnect again
 * aborts any wait still running. An empty handler attached in the constructor keeps OnClose
 * non-null.
 */
using System;
using CysabexStudioClass.Net.Tcp.Server;
using System.Threading;
using CysabexStudioClass;

namespace SeldeTra
{
    public class UserClientClass
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserNo;


        /// <summary>
        /// 对应连接端实例化对象
        /// </summary>
        public CysabexStudioTcpServerClientItemClass SClient;

        /// <summary>
        /// 用户是否退出
        /// </summary>
        public bool IsQuit=false;

        /// <summary>
        /// 用户上线 0 未知  1上线 2离线
        /// </summary>
        public int UserOnline=0;

        /// <summary>
        /// 在线状态
        /// </summary>
        public bool IsConnected;


        /// <summary>
        /// This tracks at most one timeout thread. Initialize aborts it and clears the reference.
        /// </summary>
        private Thread TestConnectThread = null;
        /// <summary>
        /// The UDP service updates this on every packet from the user. Its broadcast drops the user
        /// once more than three minutes have passed.
        /// </summary>
        public DateTime LastLinkTime;

        /// <summary>
        /// 创建UDP MAC编码
        /// </summary>
        public string UserMac;

        /// <summary>
        /// 用户UDP地址
        /// </summary>
        public string UserUDPAddress;

        /// <summary>
        /// 用户状态刷新间隔
        /// </summary>
        public int UserOnlineStateRefrashNum;

        public UserClientClass()
        {
             OnClose += new OnCloseEventArgsHandler(UserClientClass_OnClose);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            try
            {
                if (TestConnectThread != null)
                {
                    // Aborting the old wait stops it from raising OnClose later for a timer that
                    // has been replaced.
                    TestConnectThread.Abort();
                }
                TestConnectThread = null;
            }
            catch { }
        }

        /// <summary>
        /// 连接关闭事件
        /// </summary>
        public event OnCloseEventArgsHandler OnClose;

        public delegate void OnCloseEventArgsHandler(UserClientClass sender);

        private void UserClientClass_OnClose(UserClientClass sender)
        {
        }

        public void TestConnect()
        {
            Initialize();
            TestConnectThread = new Thread(WaitUserConnect);
            // Because it is a background thread, a pending wait does not keep the process alive.
            TestConnectThread.IsBackground = true;
             TestConnectThread.Start();
        }


        private void WaitUserConnect()
        {
            try
            {
                // Thirty one-second sleeps give roughly a 30-second window before OnClose fires,
                // unless Initialize aborts the thread first.
                for (int i = 0; i < 30; i++)
                {
                    Thread.Sleep(1000);
                }
                //连接超时
                OnClose(this);
            }
            catch { }
        }

    

        /// <summary>
        /// 向用户发送消息
        /// </summary>
        /// <param name="sendbyte"></param>
        public  bool SendData(byte[] sendbyte)
        {
            if (!IsConnected)
            {
                return false;
            }
            // The send goes to SClient only when IsConnected is true, so SClient must be assigned
            // before that flag is set.
            return SClient.SendData(sendbyte);
        }
    }
}
