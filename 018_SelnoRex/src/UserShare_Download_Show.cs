using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ValriLin;
using CysabexStudioClass;
using BririTo;
using BririTo.CysabexForm;

namespace SelnoRex
{
    public class UserShare_Download_Show : Form
    {
        public string _CommandId;
        public string _ServerIP;
        public string _UserNo;
        public string _SharePath;

        public MainHome MT;

        public bool _Finish = false;

        private SelnoRex_NetRelay_TcpClient_Class TcpClient;
        private string[] _FolderList;
        private static string _RootPath;
        private FileStream _tempFileStream;
        private Thread ShowSendPross_Thread;

        private IContainer components = null;
        private Panel panel1;
        private Label label3;
        private Label btn_Cancel;
        private CysabexColorProgressBar cysabexColorProgressBar1;
        private System.Windows.Forms.Timer timer1;
        private Label lab_UserNo;

        #region 用于移动窗体
        [DllImport("user32", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        [DllImportAttribute("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage
           (
            IntPtr hWnd,    // handle to destination window 
            int Msg,        // message 
            int wParam,     // first message parameter 
            int lParam      // second message parameter 
           );

        [DllImportAttribute("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        private const Int32 WM_NCLBUTTONDOWN = 0xA1;
        private const Int32 HTCAPTION = 0x2;
        #endregion

        private Queue<string> _FileList = new Queue<string>();

        public UserShare_Download_Show()
        {
            InitializeComponent();
            FormClosing += UserShare_Download_Show_FormClosing;
        }

        private void UserShare_DownloadAndUpload_Show_Load(object sender, EventArgs e)
        {
        }

        private void UserShare_Download_Show_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                IsSending = false;
                ShowSendPross_Thread?.Abort();
            }
            catch { }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            try
            {
                var username = _UserNo;
                var usernode = MT.FindTreeNode(_UserNo, 1);
                if (usernode != null)
                    username = ((CysabexUserTreeNode)usernode).Text;

                var str1 = "用户:";
                var str2 = "正在下载您的共享...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    str1 = CysabexSetLanguage.GetShowString(150);
                    str2 = CysabexSetLanguage.GetShowString(190);
                }

                lab_UserNo.Text = str1 + username + "  " + str2;

                Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - Width - 2, Screen.PrimaryScreen.WorkingArea.Height - Height - 1);

                if (!ConnectToServer(_ServerIP, _CommandId))
                {
                    Close();
                    return;
                }

                timer1.Enabled = true;
                Thread.Sleep(1000);
                SendData(new object[] { "0" });

                CysabexWindows.ShowWindow(Handle, 8);
            }
            catch
            {
            }

            if (CysabexSetLanguage._SelectDefaultLanguage == CysabexLanguage.Chinese_CHS)
                return;
            SetLanguage();
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;

            var _autoshow_TH = new Thread(autoshow_fun) { IsBackground = true };
            _autoshow_TH.Start();
        }

        private void autoshow_fun()
        {
            try
            {
                while (this.Opacity < 0.65)
                {
                    this.Opacity += 0.01;
                    Thread.Sleep(10);
                }
                this.Opacity = 0.65;
            }
            catch
            {
            }
        }
        //连接服务器
        public bool ConnectToServer(string serverip, string cmdid)
        {
            TcpClient = new SelnoRex_NetRelay_TcpClient_Class();
            var status = TcpClient.ConnectToServer(serverip, 9670, cmdid);
            if (!status)
                return false;
            TcpClient.OnConnectClose += TcpClient_OnConnectClose;
            TcpClient.OnReceive += TcpClient_OnReceive;
            return status;
        }

        private void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                _Finish = cysabexColorProgressBar1.Value == cysabexColorProgressBar1.Maximum;
                Close();
            }
            catch { }
        }

        //接收到服务器数据
        private void TcpClient_OnReceive(object sender, byte[] recvByte)
        {
            try
            {
                //将 byte 转成 Object数组
                object[] obj = ObjectConvert.BytesToObject(recvByte) as object[];
                if (obj == null)
                    return;
                switch (obj[0].ToString())
                {
                    case "1": //获取到文件或文件夹
                        GetFileOrFolderData(obj);
                        break;
                    case "98": //发送文件
                        sendfile_fun();

                        break;
                    case "99": //退出
                        MyClose();

                        break;
                }
            }
            catch
            {

            }
        }

        //获取到文件或文件夹
        private void GetFileOrFolderData(object[] obj)
        {
            try
            {
                ulong Maximum = 0;

                if (Boolean.Parse(obj[1].ToString())) //文件
                {
                    string[] _FileList = obj[2] as string[];
                    for (var i = 0; i < _FileList.Length; i++)
                    {
                        var fileName = _SharePath + _FileList[i].Replace('\\', Path.DirectorySeparatorChar);
                        if (!IsUnderFolder(_SharePath, fileName) || !File.Exists(fileName))
                        {
                            ToClose();
                            return;
                        }
                        FileInfo info = new FileInfo(fileName);
                        Maximum += (ulong)info.Length;
                        this._FileList.Enqueue(fileName);
                    }
                    _RootPath = Path.GetDirectoryName(_SharePath + _FileList[0].Replace('\\', Path.DirectorySeparatorChar));
                }
                else //文件夹
                {
                    string folder = obj[2].ToString().Replace('\\', Path.DirectorySeparatorChar);
                    if (!IsUnderFolder(_SharePath, _SharePath + folder) || !Directory.Exists(_SharePath + folder))
                    {
                        ToClose();
                        return;
                    }
                    _RootPath = _SharePath + folder;
                    string[] fileName = Directory.GetFiles(_SharePath + folder, "*.*", SearchOption.AllDirectories);
                    _FolderList = Directory.GetDirectories(_SharePath + folder, "*.*", SearchOption.AllDirectories);
                    for (var i = 0; i < _FolderList.Length; i++)
                    {
                        _FolderList[i] = _FolderList[i].Substring((_SharePath + folder).Length);
                    }
                    foreach (var n in fileName)
                    {
                        FileInfo info = new FileInfo(n);
                        Maximum += (ulong)info.Length;
                        _FileList.Enqueue(n);
                    }
                }

                cysabexColorProgressBar1.Maximum = Maximum;

                ShowSendPross_Thread = new Thread(ShowSendPross);
                ShowSendPross_Thread.IsBackground = true;
                ShowSendPross_Thread.Start();

                var objs = new object[3];
                objs[0] = "2";
                objs[1] = _FolderList;
                objs[2] = Maximum;
                SendData(objs); //创建文件夹
            }
            catch
            {
                ToClose();
            }
        }

        private static bool IsUnderFolder(string basePath, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return full.Equals(root, StringComparison.OrdinalIgnoreCase) ||
                   full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        //发送文件
        private void sendfile_fun()
        {
            try
            {
                if (_tempFileStream == null)
                {
                    if (_FileList.Count == 0)//结束
                    {
                        ToClose();
                        return;
                    }
                    var fileN = _FileList.Dequeue(); //得到路径名

                    //发送文件
                    _tempFileStream = new FileStream(fileN, FileMode.Open, FileAccess.Read);

                    var objs = new object[2];
                    objs[0] = "3"; //发送文件
                    objs[1] = fileN.Substring(_RootPath.Length);
                    SendData(objs);
                }
                else if (_tempFileStream.Position == _tempFileStream.Length)
                {
                    _tempFileStream.Close();
                    _tempFileStream = null;
                    sendfile_fun();
                }
                else
                {
                    var cache = new byte[3 * 1024];
                    var readLength = _tempFileStream.Read(cache, 0, cache.Length);
                    if (readLength != cache.Length) //去掉空字符
                    {
                        byte[] xxx = new byte[readLength];
                        Array.Copy(cache, 0, xxx, 0, xxx.Length);
                        cache = xxx;
                    }

                    cysabexColorProgressBar1.Value += (ulong)readLength;

                    var objs = new object[2];
                    objs[0] = "4"; //写文件
                    objs[1] = cache;
                    SendData(objs);
                }
            }
            catch
            {
                ToClose();
            }
        }

        private bool IsSending = true;
        private double saac = 0;

        private void ShowSendPross()
        {
            try
            {
                int second = 0;
                int millisecond = 0;
                while (IsSending)
                {
                    millisecond += 200;
                    Thread.Sleep(200);

                    double MaximumD = cysabexColorProgressBar1.Maximum / 1024d / 1024d;
                    double ValueD = cysabexColorProgressBar1.Value / 1024d / 1024d;

                    if (saac == 0)
                        saac = ValueD;

                    if (millisecond == 1000)
                    {
                        second++;
                        millisecond = 0;
                        saac = ValueD / second;
                    }

                    string text;
                    if (saac > 0.1)
                        text = ValueD.ToString("0.00") + "M/" + MaximumD.ToString("0.00") + "M" + "  (" +
                                      saac.ToString("0.00") + "M/s)";
                    else
                        text = ValueD.ToString("0.00") + "M/" + MaximumD.ToString("0.00") + "M" + "  (" +
                                      (saac * 1024).ToString("0.00") + "K/s)";
                    label3.BeginInvoke((MethodInvoker)(() => label3.Text = text));
                }
            }
            catch
            {
            }
        }

        private void btn_Cancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ToClose();
        }

        //关闭退出
        private void MyClose()
        {
            try
            {
                IsSending = false;
                _tempFileStream?.Close();

                TcpClient?.Close();

                //退出
                Close();
            }
            catch
            {
            }
        }

        //关闭退出
        private void ToClose()
        {
            try
            {
                var objs = new object[1];
                objs[0] = "99";
                SendData(objs);

                MyClose();
            }
            catch
            {
            }
        }

        //发送数据 Object数组
        public void SendData(object[] obj)
        {
            try
            {
                byte[] temp = ObjectConvert.ObjectToBytes(obj); //将Object数组 转成 byte
                TcpClient.SendData(temp);
            }
            catch
            {
            }
        }
        #region 用于移动窗体

        private bool IsMoveform = false;


        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            IsMoveform = true;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!IsMoveform || e.Button != MouseButtons.Left)
                    return;

                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
            catch
            {
            }
        }

        #endregion

        public void SetLanguage()
        {
            try
            {

                CysabexSetLanguage.SetControlText(btn_Cancel, 272);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserShare_Download_Show));
            panel1 = new Panel();
            lab_UserNo = new Label();
            label3 = new Label();
            btn_Cancel = new Label();
            cysabexColorProgressBar1 = new CysabexColorProgressBar();
            timer1 = new System.Windows.Forms.Timer(components);
            panel1.SuspendLayout();
            SuspendLayout();
            // panel1
            panel1.BackColor = Color.WhiteSmoke;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(lab_UserNo);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(btn_Cancel);
            panel1.Controls.Add(cysabexColorProgressBar1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(230, 56);
            panel1.TabIndex = 1;
            panel1.MouseMove += panel1_MouseMove;
            panel1.MouseDown += panel1_MouseDown;
            // lab_UserNo
            lab_UserNo.AutoSize = true;
            lab_UserNo.Location = new Point(4, 6);
            lab_UserNo.Name = "lab_UserNo";
            lab_UserNo.Size = new Size(0, 13);
            lab_UserNo.TabIndex = 22;
            lab_UserNo.MouseMove += panel1_MouseMove;
            lab_UserNo.MouseDown += panel1_MouseDown;
            // label3
            label3.AutoSize = true;
            label3.Font = new Font("Tahoma", 8.25f);
            label3.Location = new Point(4, 36);
            label3.Name = "label3";
            label3.Size = new Size(71, 13);
            label3.TabIndex = 21;
            label3.Text = "0.00M/0.00M";
            label3.MouseMove += panel1_MouseMove;
            label3.MouseDown += panel1_MouseDown;
            // btn_Cancel
            btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Cancel.AutoSize = true;
            btn_Cancel.Cursor = Cursors.Hand;
            btn_Cancel.Font = new Font("Tahoma", 8.25f);
            btn_Cancel.ForeColor = Color.Blue;
            btn_Cancel.Location = new Point(186, 36);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(31, 13);
            btn_Cancel.TabIndex = 20;
            btn_Cancel.Text = "取消";
            btn_Cancel.MouseClick += btn_Cancel_MouseClick;
            // cysabexColorProgressBar1
            cysabexColorProgressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cysabexColorProgressBar1.BackColor = Color.White;
            cysabexColorProgressBar1.BorderColor = Color.LightSkyBlue;
            cysabexColorProgressBar1.Location = new Point(7, 22);
            cysabexColorProgressBar1.Maximum = 100;
            cysabexColorProgressBar1.Minimum = 0;
            cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            cysabexColorProgressBar1.Padding = new Padding(1);
            cysabexColorProgressBar1.CysabexProgressColor = Color.White;
            cysabexColorProgressBar1.CysabexProgressImgae = (Image)resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae");
            cysabexColorProgressBar1.Size = new Size(210, 10);
            cysabexColorProgressBar1.Step = 1;
            cysabexColorProgressBar1.TabIndex = 19;
            cysabexColorProgressBar1.Value = 0;
            cysabexColorProgressBar1.MouseMove += panel1_MouseMove;
            cysabexColorProgressBar1.MouseDown += panel1_MouseDown;
            // timer1
            timer1.Tick += timer1_Tick;
            // UserShare_Download_Show
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(230, 56);
            Controls.Add(panel1);
            Font = new Font("Tahoma", 8.25f);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserShare_Download_Show";
            Opacity = 0d;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "UserShare_DownloadAndUpload_Show";
            TopMost = true;
            Load += UserShare_DownloadAndUpload_Show_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
