/*
 * Watches a folder under the application base directory for new *.sisenmsg files and turns each
 * one into a send request raised through OnSend. StartService starts a background thread that
 * creates the folder and the FileSystemWatcher. Each Created event starts its own thread, named
 * after the file path. That thread parses the file under a shared static lock and then deletes the
 * file. StopService aborts the worker thread and turns the watcher off, and every error along the
 * way is swallowed.
 */
using System;
using System.Text;
using PriteTix;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace 服务器端群发消息插件
{
    public class SisenServerSendMsg_Plugins:SelnoRex_Server_Inteface
    {
        /// <summary>
        /// Runs work_Fun, which only sets up the watcher and then ends; events arrive later on
        /// watcher threads.
        /// </summary>
        private Thread work_thread;
        /// <summary>
        /// Stays null until work_Fun has built it, which is why StopService checks before disabling
        /// it.
        /// </summary>
        private FileSystemWatcher Fsw = null;
        #region SelnoRex_Server_Inteface 成员
        public event OnSendDataEventArgsHandler OnSendData;
        public event OnSendEventArgsHandler OnSend;
        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService()
        {
            try
            {
                this.work_thread = new System.Threading.Thread(this.work_Fun);


                // A background thread does not keep the process alive on exit.
                this.work_thread.IsBackground = true;
                this.work_thread.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            try
            {
                this.work_thread.Abort();
                try
                {
                    // StopService may run before the worker thread has created the watcher.
                    if (this.Fsw != null)
                    {
                        this.Fsw.EnableRaisingEvents = false;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 接口ID号
        /// </summary>
        public string _ID{get{return "a2a4dee3-5ed1-4236-a653-2f8d3b4bcc31";}}

        /// <summary>
        /// 需要管理程序加载的应用程序名
        /// </summary>
        public string _ManageApplicationName { get { return "服务器端群发消息插件.exe"; } }

        /// <summary>
        /// 接口的产品名称
        /// </summary>
        public string _Product { get { return "服务器端群发消息插件"; } }

        /// <summary>
        /// 接口的公司名
        /// </summary>
        public string _Company { get { return "ZenroTor"; } }

        /// <summary>
        /// 接受服务器的 数据
        /// </summary>
        public void _ReceiveData(object data)
        {}

        /// <summary>
        /// 添加用户在线状态
        /// </summary>
        public void _UserOnline(string userid, string user_online_type, string userip)
        { }

        /// <summary>
        /// 从在线用户集合中移除用户
        /// </summary>
        public void _UserOutLine(string userid)
        { }
        #endregion

        /// <summary>
        /// 工作程序
        /// </summary>
        private void work_Fun()
        { 
            try
            {
                #region 创建文件夹
                try
                {
                    // CreateDirectory does nothing if the folder already exists. If it fails, the
                    // FileSystemWatcher constructor below throws on the missing path, the outer
                    // catch swallows it, and nothing is watched.
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server_Plug_in", "Abet_File", "ServerMsgList"));
                }
                catch
                {
                }
                #endregion

                #region 创建文件监控
                // Only Created events are handled, so a file renamed into the folder is not picked
                // up.
                this.Fsw = new FileSystemWatcher(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server_Plug_in", "Abet_File", "ServerMsgList"), "*.sisenmsg");
                this.Fsw.Created += new FileSystemEventHandler(Fsw_Created);
                this.Fsw.EnableRaisingEvents = true;
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Static, so every plugin instance shares it and all sends run one at a time.
        /// </summary>
        private static object lockobj = new object();
        private void Fsw_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                Thread sendThread = new Thread(new ThreadStart(this.sendmsg_temp));
                // ThreadStart takes no argument, so the file path travels to sendmsg_temp in the
                // thread name.
                sendThread.Name = e.FullPath;
                sendThread.IsBackground = true;
                sendThread.Start();
            }
            catch
            {
            }
        }

        private void sendmsg_temp()
        {
            try
            {
                this.sendmsg(Thread.CurrentThread.Name);
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// 发送消息
        /// </summary>
        private void sendmsg(string filepath)
        {
            try
            {
                lock (lockobj)
                {
                    // The wait sits inside the lock, so queued files are handled at most one per
                    // second.
                    Thread.Sleep(1000);
                    StreamReader read = null;
                    PriteTix.CysabexSendEventArgs se = null;
                    bool failed = false;
                    try
                    {
                        // Expected layout is IsMsg flag, sender, receiver, group flag, then the
                        // body. For example "True/u1/g7/True/hi" on separate lines becomes a group
                        // message with Detail "hi". A missing line makes ReadLine return null, and
                        // bool.Parse then throws.
                        read = new StreamReader(filepath, Encoding.UTF8);
                        se = new CysabexSendEventArgs();
                        se.IsMsg = bool.Parse(read.ReadLine());

                        se.SenderID = read.ReadLine();  //发送者
                        se.ToUserID = read.ReadLine();  //接受者
                        bool b = bool.Parse(read.ReadLine());   //接受对象
                        if (b)
                        {
                            se.SendToType = CysabexSendtoType.SendToMsgGroup;
                        }
                        else
                        {
                            se.SendToType = CysabexSendtoType.SendToUser;
                        }
                        string seBytesype = read.ReadToEnd();   //发送的内容
                        if (se.IsMsg)
                        {
                            // Only "\n" is replaced, so a body "a\r\nb" becomes "a\r<br>b".
                            seBytesype = seBytesype.Replace("\n", "<br>");
                            se.Detail = seBytesype;
                        }
                        else
                        {
                            se.SendBytes = Encoding.UTF8.GetBytes(seBytesype);
                        }
                    }

                    catch
                    {
                        // Any read or parse error skips the event, but the file is still deleted
                        // below.
                        failed = true;
                    }

                    if (read != null)
                    { read.Dispose(); }

                    if (!failed)
                    {
                        // With no subscriber, OnSend is null; the resulting exception is swallowed
                        // by the outer catch.
                        OnSend(this, se);
                    }
                }
            }
            catch
            {
            }

            #region 删除文件
            try
            {
                // Runs outside the lock and whether or not sending succeeded, so each file is
                // handled once.
                File.Delete(filepath);
            }
            catch
            {
            }
            #endregion
        }
    }
}
