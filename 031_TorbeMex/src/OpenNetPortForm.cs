/*
 * The form does a hidden, one-shot setup on Load and then closes itself. It hides itself and
 * registers a firewall exception through CysabexTools.FireWallSetException. It gets a free port
 * number from the OS, then briefly binds and listens on a TCP socket at that number. It creates an
 * applications folder under a path read from the registry, then closes. Each step swallows all
 * exceptions, so the form closes even when something fails. InstallDllToService copies plugin
 * files into a registry-named directory and, if a DLL was new, offers to run stop and start batch
 * files.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace TorbeMex
{
    /// <summary>
    /// 开放网络端口的窗口
    /// </summary>
    public partial class OpenNetPortForm : Form
    {
        #region 构建函数 +OpenNetPortForm()
        public OpenNetPortForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 现实加载事件，处理关于窗口 void OpenNetPortForm_Load(object sender, EventArgs e)
        private void OpenNetPortForm_Load(object sender, EventArgs e)
        {
            // Hiding first means the window, already placed off-screen at -100,-100 by the
            // designer, never shows during the load work.
            this.Visible = false;

            try
            {
                CysabexStudioClass.CysabexTools.FireWallSetException(Application.StartupPath + @"\MiviLix-Service.exe", "示例网络会议服务端");

                System.Net.Sockets.UdpClient us = new System.Net.Sockets.UdpClient(0);
                string adr = us.Client.LocalEndPoint.ToString();
                int port = int.Parse(adr.Split(':')[1]);
                us.Close();

                //检测端口是否监听
                System.Net.Sockets.Socket sck = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

                // The socket binds to that port on every IPv4 interface with a backlog of 10. The
                // finally closes it whether Bind or Listen succeeds or throws, so no socket stays
                // open.
                try
                {
                    sck.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, port));
                    sck.Listen(10);
                }
                finally
                {
                    sck.Close();
                }
            }
            catch
            {
            }

            // This sits outside the try above, so it runs even when the firewall or socket step
            // fails.
            CreateAppFolder();//创建管理页面目录，防止管理插件莫名消失

            Close();
        }
        #endregion

        #region 创建应用文件夹 void CreateAppFolder()
        private void CreateAppFolder()
        {
            try
            {
                Microsoft.Win32.RegistryKey reKey = Microsoft.Win32.Registry.LocalMachine;
                // CreateSubKey creates the key if it is absent, so a missing key yields a null
                // Conf value and an early return rather than an exception. A failure to open HKLM
                // for writing lands in the empty catch.
                Microsoft.Win32.RegistryKey chkKey = reKey.CreateSubKey(@"SOFTWARE\Adobe\Flash Media Server\1\FMS");
                object objServices = chkKey.GetValue("Conf", null);
                chkKey.Close();
                reKey.Close();

                if (objServices == null)
                {
                    return;
                }

                string st = objServices.ToString();

                // The whole path is lowercased before "conf\server.xml" is stripped, so any casing
                // matches. For example, "C:\X\Conf\Server.xml" becomes "c:\x\", and
                // applications\CysabexMeeting is then appended to it.
                st = st.ToLower().Replace(@"conf\server.xml", "");

                System.IO.Directory.CreateDirectory(st + @"applications\CysabexMeeting");
            }
            catch
            {
            }
        }
        #endregion

        #region 本想安装插件的，后来改变思路，这程序暂时无用处，以后可以做记录用 void InstallDllToService()
        private void InstallDllToService()
        {
            try
            {
                Microsoft.Win32.RegistryKey re = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\CysabexStudio");

                string st = re.GetValue("SelnoRex_Service").ToString();

                re.Close();

                if (st == null)
                {
                    return;
                }
                if (st == "")
                {
                    return;
                }
                if (System.IO.Directory.Exists(st + "\\Server_Plug_in") == false)
                {
                    return;
                }

                // isNo becomes true only when one of the two DLLs is copied. The ini copy never
                // sets it, so a missing ini alone triggers no restart prompt.
                bool isNo = false;

                if (System.IO.File.Exists(st + "\\Server_Plug_in\\MiviLix-Service-Plugin.dll") == false)
                {
                    System.IO.File.Copy(Application.StartupPath + @"\MiviLix-Service-Plugin.dll", st + "\\Server_Plug_in\\MiviLix-Service-Plugin.dll");

                    isNo = true;
                }

                if (System.IO.File.Exists(st + "\\Server_Plug_in\\Abet_File\\MiviLix-Info-Interface.dll") == false)
                {
                    System.IO.File.Copy(Application.StartupPath + @"\MiviLix-Info-Interface.dll", st + "\\Server_Plug_in\\Abet_File\\MiviLix-Info-Interface.dll");
                    isNo = true;
                }
                if (System.IO.File.Exists(st + "\\Server_Plug_in\\Abet_File\\MiviLixConfig.ini") == false)
                {
                    System.IO.File.Copy(Application.StartupPath + @"\MiviLixConfig.ini", st + "\\Server_Plug_in\\Abet_File\\MiviLixConfig.ini");
                }

                if (isNo == true)
                {
                    //提示要重启服务
                    if (MessageBox.Show("需要重启布谷鸟服务器，以加载服务器端插件。", "示例工作室", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    // Process.Start returns without waiting for the batch file to finish, so the
                    // 5-second sleeps are the only spacing between stop, start and returning.
                    System.Diagnostics.Process.Start(st + "\\CysabexStop.bat");
                    System.Threading.Thread.Sleep(5000);

                    System.Diagnostics.Process.Start(st + "\\CysabexStart.bat");
                    System.Threading.Thread.Sleep(5000);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
