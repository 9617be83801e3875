using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelreRio;

namespace SelnoRex
{
    /// <summary>
    /// 客户端全局数据：当前用户、服务器、本地目录、选项、日志与提示音
    /// </summary>
    public static class ClientStaticDataClass
    {
        public enum TreeTypes
        {
            UserNode = 1
        }

        public enum SoundType
        {
            MsgNormal,
            Notify,
            RecvFile,
            SystemMsg,
            Voice
        }

        public enum MsgShowWindowTypes
        {
            NormalMsg,
            FileMsg
        }

        #region 当前用户与服务器

        public static string UserNo;
        public static string UserPass;
        public static UserOnlineState UserOnline;
        public static string UserMac;
        public static string ComputerName;
        public static string UserRole = "Users";
        public static string[] UserWorkGroupId = new string[0];
        public static List<string> UserRestrictList = new List<string>();
        public static CysabexUserTreeNode UserNode;
        public static CysabexUserTreeNode UserMobileNode;

        public static string ServerIp;
        public static bool ServerOnline;
        public static int UpdatePort;
        public static bool IsHideTopUser;
        public static bool IsAccessVersion;

        #endregion

        #region 选项（LoadSystemConfig 读入）

        public static bool AutoRecvFiles;
        public static string AutoRecvFiles_Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static bool AutoCreateFolderRecvFiles;
        public static string LastSaveFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static bool IsShowWorkGroupUserNum = true;
        public static bool IsBlackUserGroup;
        public static bool IsPlaySound = true;

        #endregion

        #region 目录

        private static string Folder(params string[] parts)
        {
            string dir = Path.Combine(parts);
            try
            {
                Directory.CreateDirectory(dir);
            }
            catch
            {
            }
            return dir;
        }

        /// <summary>
        /// 本机数据目录（我的文档\SelnoRex）
        /// </summary>
        public static string GetSelnoRexDataFolder
        {
            get { return Folder(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelnoRex"); }
        }

        public static string GetUserFolder
        {
            get { return Folder(GetSelnoRexDataFolder, UserNo ?? "_"); }
        }

        public static string GetUserInfoFolder
        {
            get { return Folder(GetUserFolder, "UserInfo"); }
        }

        public static string GetUserIconFolder
        {
            get { return Folder(GetUserFolder, "UserIcon"); }
        }

        public static string GetUserCustomFaceFolder
        {
            get { return Folder(GetUserFolder, "CustomFace"); }
        }

        public static string GetUserRecvFileTempFolder
        {
            get { return Folder(GetUserFolder, "RecvFileTemp"); }
        }

        public static string GetUserTempFileFolder
        {
            get { return Folder(GetUserFolder, "Temp"); }
        }

        public static string GetUserRecordSoundFolder
        {
            get { return Folder(GetUserFolder, "RecordSound"); }
        }

        /// <summary>
        /// 程序自带的默认表情目录
        /// </summary>
        public static string GetSelnoRexDefaltFaceFolder
        {
            get { return Path.Combine(Application.StartupPath, "DefaltFace"); }
        }

        #endregion

        /// <summary>
        /// 本机与服务器通讯所用的 IP 地址
        /// </summary>
        public static string LocalIpAddress
        {
            get
            {
                try
                {
                    using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                    {
                        s.Connect(Array.Find(Dns.GetHostAddresses(ServerIp), a => a.AddressFamily == AddressFamily.InterNetwork), 9660);
                        return ((IPEndPoint)s.LocalEndPoint).Address.ToString();
                    }
                }
                catch
                {
                }
                return "127.0.0.1";
            }
        }

        private static readonly object _LogLock = new object();

        /// <summary>
        /// 写入本机日志（数据目录\Log\yyyy-MM-dd.log）
        /// </summary>
        public static void LogWrite(string text)
        {
            try
            {
                lock (_LogLock)
                {
                    File.AppendAllText(Path.Combine(Folder(GetSelnoRexDataFolder, "Log"), DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("HH:mm:ss") + " " + text + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 当前用户能否与该联系人通讯：无部门限制，或对方编号、对方所在部门在限制列表中
        /// </summary>
        public static bool IsWorkGroupRestrict(CysabexUserTreeNode stn)
        {
            if (stn == null)
            {
                return false;
            }
            if (UserRestrictList.Count == 0 || UserRestrictList.Contains(stn._UserNo))
            {
                return true;
            }
            if (stn._WorkGroupId != null)
            {
                foreach (string wid in stn._WorkGroupId)
                {
                    if (UserRestrictList.Contains(wid))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsWorkGroupRestrict(string userNo)
        {
            if (UserRestrictList.Count == 0 || UserRestrictList.Contains(userNo))
            {
                return true;
            }
            try
            {
                string[] wids = ClientServerDataClass.ClientGetUserWorkGroupId(userNo);
                if (wids != null)
                {
                    foreach (string wid in wids)
                    {
                        if (UserRestrictList.Contains(wid))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 收到的消息入库、显示前的检查：补齐空内容与时间，去掉脚本
        /// </summary>
        public static SelnoRex_UserMsg_Sturct CheckUserMsg(SelnoRex_UserMsg_Sturct smss)
        {
            smss.Detail = RemoveCommandStr(smss.Detail ?? "");
            // 消息里的图片存到本机临时目录，消息中发送方的图片路径换成本机文件
            for (int i = 0; smss.ImageList != null && smss.ImagePathList != null && i < smss.ImageList.Count && i < smss.ImagePathList.Count; i++)
            {
                string file = Path.Combine(GetUserTempFileFolder, Guid.NewGuid().ToString("N") + Path.GetExtension(smss.ImagePathList[i]));
                File.WriteAllBytes(file, smss.ImageList[i]);
                smss.Detail = smss.Detail.Replace(smss.ImagePathList[i], "file:///" + file);
            }
            if (string.IsNullOrEmpty(smss.MsgDateTime))
            {
                smss.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (smss.ID == null)
            {
                smss.ID = "";
            }
            return smss;
        }

        /// <summary>
        /// 去掉 html 中可执行的内容（script 块、on... 事件属性、javascript: 链接）
        /// </summary>
        public static string RemoveCommandStr(string html)
        {
            if (html == null)
            {
                return "";
            }
            html = Regex.Replace(html, @"<script[^>]*>.*?</script\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, @"\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", "", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"javascript\s*:", "", RegexOptions.IgnoreCase);
            return html;
        }

        /// <summary>
        /// html 转纯文本
        /// </summary>
        public static string ClearHTML(string html)
        {
            if (html == null)
            {
                return "";
            }
            string s = Regex.Replace(html, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            return System.Web.HttpUtility.HtmlDecode(s);
        }

        private static readonly Random _Random = new Random();

        /// <summary>
        /// 数字编号（时间加随机数）
        /// </summary>
        public static string GetNumId()
        {
            lock (_Random)
            {
                return DateTime.Now.ToString("yyyyMMddHHmmssfff") + _Random.Next(1000, 10000).ToString();
            }
        }

        /// <summary>
        /// 重连、轮询前的随机等待毫秒数（长：1-10 秒，短：0.1-1 秒），错开各客户端
        /// </summary>
        public static int GetRandomNum(bool isLong)
        {
            lock (_Random)
            {
                return isLong ? _Random.Next(1000, 10000) : _Random.Next(100, 1000);
            }
        }

        /// <summary>
        /// 联系人名称：本地用户信息缓存（UserInfo\编号.xml）中的姓名，没有时为编号
        /// </summary>
        public static string GetUserName(string userNo)
        {
            try
            {
                string path = Path.Combine(GetUserInfoFolder, userNo + ".xml");
                if (File.Exists(path))
                {
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.ReadXml(path);
                    if (dt.Rows.Count > 0 && dt.Columns.Contains("UserTName") && dt.Rows[0]["UserTName"].ToString() != "")
                    {
                        return dt.Rows[0]["UserTName"].ToString();
                    }
                }
            }
            catch
            {
            }
            return userNo;
        }

        /// <summary>
        /// 默认浏览器（Process.Start 以网址为参数）
        /// </summary>
        public static string DefaultWebBrowserFilePath()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return "xdg-open";
            }
            return "explorer.exe";
        }

        /// <summary>
        /// 用系统设置中的杀毒软件（KillSoftWare）检查收到的文件
        /// </summary>
        public static void AntiVirusRun(string filePath)
        {
            try
            {
                string kill = SystemConfig.GetConfig("KillSoftWare");
                if (kill == "" || !File.Exists(kill))
                {
                    return;
                }
                Process.Start(kill, "\"" + filePath + "\"");
            }
            catch (Exception ex)
            {
                LogWrite("杀毒软件运行异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 文本框获得焦点时打开输入法
        /// </summary>
        public static void SetIMEInput(object sender)
        {
            try
            {
                Control c = sender as Control;
                if (c != null)
                {
                    c.ImeMode = ImeMode.On;
                }
            }
            catch
            {
            }
        }

        [DllImport("user32.dll", EntryPoint = "FlashWindow")]
        private static extern bool FlashWindowNative(IntPtr hWnd, bool bInvert);

        /// <summary>
        /// 任务栏闪烁窗口（没有 user32 的系统上不做任何事）
        /// </summary>
        public static bool FlashWindow(IntPtr handle, bool invert)
        {
            try
            {
                return FlashWindowNative(handle, invert);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 播放提示音（程序目录 Sound\类型.wav）
        /// </summary>
        public static void PlaySound(SoundType type)
        {
            if (!IsPlaySound)
            {
                return;
            }
            try
            {
                string wav = Path.Combine(Path.Combine(Application.StartupPath, "Sound"), type.ToString() + ".wav");
                if (File.Exists(wav))
                {
                    new SoundPlayer(wav).Play();
                }
            }
            catch
            {
            }
        }
    }
}
