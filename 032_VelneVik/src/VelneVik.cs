/*
 * Connects this server plug-in to a remote meeting information server over .NET remoting on port
 * 10999, and tells that server to log users out of their rooms when they go offline. StartService
 * runs the connect loop on a background thread. It reads the host from the first line of
 * MiviLixConfig.ini if present and retries every five seconds until a test call succeeds.
 * _UserOutLine starts another background thread per user. That thread acts only once the shared
 * proxy and connected flag have been set by the connect loop.
 */
using System;
using System.Text;
using PriteTix;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using MiviLix_Info_Interface;

namespace VelneVik
{
    public class VelneVik : SelnoRex_Server_Inteface  //继承服务器插件接口
    {

        #region OnSendEventHandler事件和函数
        //定义事件Routing Information
        public event OnSendEventArgsHandler OnSend;
        #endregion

        #region SendDataEventHandler事件和函数
        //定义事件数据
        public event OnSendDataEventArgsHandler OnSendData;
        #endregion

        //客户端插件引用接口
        MiviLix_Info_Interface.MiviLix_Info_Interface SNetClass;
        bool IsConnect = false;   //用户标记是否已和服务器连接

        //会议信息服务器地址
        string serverpath = "127.0.0.1";

        //启动服务插件
        public void StartService()
        {
            // Background thread so the retry loop neither blocks the host nor keeps the process
            // alive.
            Thread th = new Thread(new ThreadStart(ConnMiviLixServer));
            th.IsBackground = true;
            th.Start();    
        }


        public void StopService()
        {
        }


        //路由插件开发者，开发时一定要用自已的Company和Product
        //这里是让系统知道，调用哪一个插件
        //所以这两个属性用于区分插件的真正作者，插件名称
        public string _Company
        {
            get { return "CysabexStudio"; }
        }


        public string _ID
        {
            get { return "18b3eb4e-051b-4040-9030-a0faf4380659"; }
        }


        public string _ManageApplicationName 
        {
            get { return ""; }  
        }


        public string _Product
        {
            get { return "森森网络会议系统插件"; }
        }


        public void _ReceiveData(object oj)  //处理客户端 请求
        {
        }


        public void _UserOnline(string userid, string user_online_type, string userip)  //用户上线操作
        {
        }


        public void _UserOutLine(string userid)      //用户下线操作
        {
           Thread th = new Thread(new ThreadStart(UserOutLine_Fun));
            th.IsBackground = true;
           // ThreadStart passes no argument, so the user id travels in the thread's Name and is
           // read back in UserOutLine_Fun.
           th.Name = userid;
            th.Start();    
        }

        //连接会议信息服务器
        void ConnMiviLixServer()
        {
            try
            {
                string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server_Plug_in", "Abet_File", "MiviLixConfig.ini");

                if (File.Exists(filepath))
                {
                    StreamReader sr = new StreamReader(filepath, Encoding.UTF8);
                    // Only the first line is read, and it becomes the host part of the remoting
                    // URL.
                    serverpath = sr.ReadLine();
                    sr.Dispose();
                }

                while (!IsConnect)
                {
                    try
                    {
                        //连接会议信息服务器对象
                        SNetClass = (MiviLix_Info_Interface.MiviLix_Info_Interface)Activator.GetObject(typeof(MiviLix_Info_Interface.
                           MiviLix_Info_Interface),
                           "tcp://" + serverpath + ":10999/MiviLixClass");

                        // GetObject only builds a proxy, so this call is what actually reaches the
                        // server; a failure throws and leaves IsConnect false for another attempt.
                        SNetClass.TestConn();
                        IsConnect = true;
                    }
                    catch { }


                    // Also runs once after a successful attempt, before the loop ends.
                    Thread.Sleep(5000);
                }
            }
            catch { }
        }
        //用户下线时操作
        void UserOutLine_Fun()
        {
            try
            {
                // A logout arriving before the connection succeeds is dropped, not queued.
                if (SNetClass == null || !IsConnect)     //判断服务器是否正确连接
                    return;

                string userid = Thread.CurrentThread.Name;
                SNetClass.LogoutRoom(userid);      //用户下线时处理操作
            }
            catch { }
        }
    }
}
