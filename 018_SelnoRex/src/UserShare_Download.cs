using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValriLin;
using CysabexStudioClass;
using BririTo;

namespace SelnoRex
{
    public class UserShare_Download : UserControl
    {
        public bool _IsFileOrFolder = true;
        public SelnoRex_NetRelay_TcpClient_Class TcpClient;

        public string[] _DownloadFiles;
        public string _DownloadFolder;
        public string _CommandId;
        public string _ServerIP;
        public string _DownloadSavePath;
        public string _ShareId;
        public bool _IsFinish = false;

        private FileStream _tempFileStream;
        private Thread ShowSendPross_Thread;

        private IContainer components = null;
        private Label label1;
        private CysabexColorProgressBar cysabexColorProgressBar1;
        private Label btn_Cancel;
        private Label label3;
        private Panel panel1;

        public UserShare_Download()
        {
            InitializeComponent();

            Disposed += UserShare_Download_Disposed;
        }

        private void UserShare_DownloadAndUpload_Load(object sender, EventArgs e)
        {
            if (CysabexSetLanguage._SelectDefaultLanguage == CysabexLanguage.Chinese_CHS)
                return;
            SetLanguage();
        }

        private void UserShare_Download_Disposed(object sender, EventArgs e)
        {
            try
            {
                IsSending = false;
                ShowSendPross_Thread?.Abort();
                ToClose();
            }
            catch { }
        }
        //关闭事件
        private void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                if (cysabexColorProgressBar1.Value == cysabexColorProgressBar1.Maximum)
                    _IsFinish = true;
                Dispose();
            }
            catch { }
        }

        public bool ConnectToServer()
        {
            TcpClient = new SelnoRex_NetRelay_TcpClient_Class();
            var status = TcpClient.ConnectToServer(_ServerIP, 9670, _CommandId);
            if (!status)
                return false;
            TcpClient.OnConnectClose += TcpClient_OnConnectClose;
            TcpClient.OnReceive += TcpClient_OnReceive;
            return status;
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
                    case "0": //程序启动时 发送文件或文件夹
                        SendIsFileOrFolder();
                        break;
                    case "2": //创建文件夹，创建文件长度
                        CreateFolderAndFileLength(obj);
                        break;
                    case "3": //创建文件
                        CreateFileInfo(obj);
                        break;
                    case "4": //写文件
                        WriteFile(obj);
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
        //创建文件夹，创建文件长度
        private void CreateFolderAndFileLength(object[] obj)
        {
            try
            {
                string[] _FolderList = obj[1] as string[];
                ulong Maximum = ulong.Parse(obj[2].ToString());

                cysabexColorProgressBar1.Maximum = Maximum;
                cysabexColorProgressBar1.Value = 0;

                if (_FolderList != null)
                {
                    foreach (var folder in _FolderList)
                    {
                        if (!IsUnderFolder(_DownloadSavePath, _DownloadSavePath + folder))
                        {
                            ToClose();
                            return;
                        }
                    }
                    Directory.CreateDirectory(_DownloadSavePath);
                    foreach (var folder in _FolderList)
                    {
                        Directory.CreateDirectory(_DownloadSavePath + folder);
                    }
                }

                ShowSendPross_Thread = new Thread(ShowSendPross);
                ShowSendPross_Thread.IsBackground = true;
                ShowSendPross_Thread.Start();

                var objs = new object[1];
                objs[0] = "98";
                SendData(objs);
            }
            catch
            {
                ToClose();
            }
        }
        //创建文件
        private void CreateFileInfo(object[] obj)
        {
            try
            {
                _tempFileStream?.Close();
                var fileName = _DownloadSavePath + obj[1];
                if (_IsFileOrFolder && _DownloadFiles.Length == 1)
                    fileName = _DownloadSavePath;
                else if (!IsUnderFolder(_DownloadSavePath, fileName))
                {
                    _tempFileStream = null;
                    ToClose();
                    return;
                }
                _tempFileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                var objs = new object[1];
                objs[0] = "98";
                SendData(objs);
            }
            catch
            {
                ToClose();
            }
        }
        //写文件
        private void WriteFile(object[] obj)
        {
            try
            {
                byte[] fileBuffer = obj[1] as byte[];
                _tempFileStream.Write(fileBuffer, 0, fileBuffer.Length);
                _tempFileStream.Flush();

                cysabexColorProgressBar1.Value += (ulong)fileBuffer.Length;

                var objs = new object[1];
                objs[0] = "98";
                SendData(objs);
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
        //取消按钮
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
        //程序启动时发送 文件或文件夹
        private void SendIsFileOrFolder()
        {
            try
            {
                var objs = new object[3];
                objs[0] = "1";
                objs[1] = _IsFileOrFolder.ToString();
                if (_IsFileOrFolder)
                    objs[2] = _DownloadFiles;
                else
                    objs[2] = _DownloadFolder;
                SendData(objs);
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

        private bool IsSending = true;
        private double saac = 0;

        //显示百分比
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
        public void SetLanguage()
        {
            try
            {

                CysabexSetLanguage.SetControlText(label1, 190);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserShare_Download));
            label3 = new Label();
            btn_Cancel = new Label();
            cysabexColorProgressBar1 = new CysabexColorProgressBar();
            label1 = new Label();
            panel1 = new Panel();
            SuspendLayout();
            // label3
            label3.AutoSize = true;
            label3.Font = new Font("Tahoma", 8.25f);
            label3.Location = new Point(7, 36);
            label3.Name = "label3";
            label3.Size = new Size(71, 13);
            label3.TabIndex = 21;
            label3.Text = "0.00M/0.00M";
            // btn_Cancel
            btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Cancel.AutoSize = true;
            btn_Cancel.Cursor = Cursors.Hand;
            btn_Cancel.Font = new Font("Tahoma", 8.25f);
            btn_Cancel.ForeColor = Color.Blue;
            btn_Cancel.Location = new Point(191, 36);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(31, 13);
            btn_Cancel.TabIndex = 20;
            btn_Cancel.Text = "取消";
            btn_Cancel.MouseClick += btn_Cancel_MouseClick;
            // cysabexColorProgressBar1
            cysabexColorProgressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cysabexColorProgressBar1.BackColor = Color.White;
            cysabexColorProgressBar1.BorderColor = Color.LightSkyBlue;
            cysabexColorProgressBar1.Location = new Point(10, 23);
            cysabexColorProgressBar1.Maximum = 100;
            cysabexColorProgressBar1.Minimum = 0;
            cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            cysabexColorProgressBar1.Padding = new Padding(1);
            cysabexColorProgressBar1.CysabexProgressColor = Color.White;
            cysabexColorProgressBar1.CysabexProgressImgae = (Image)resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae");
            cysabexColorProgressBar1.Size = new Size(212, 10);
            cysabexColorProgressBar1.Step = 1;
            cysabexColorProgressBar1.TabIndex = 19;
            cysabexColorProgressBar1.Value = 0;
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(7, 6);
            label1.Name = "label1";
            label1.Size = new Size(91, 13);
            label1.TabIndex = 0;
            label1.Text = "正在下载文件...";
            // panel1
            panel1.BackColor = Color.LightSkyBlue;
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(232, 1);
            panel1.TabIndex = 22;
            // UserShare_Download
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panel1);
            Controls.Add(label3);
            Controls.Add(btn_Cancel);
            Controls.Add(label1);
            Controls.Add(cysabexColorProgressBar1);
            Font = new Font("Tahoma", 8.25f);
            Name = "UserShare_Download";
            Size = new Size(232, 54);
            Load += UserShare_DownloadAndUpload_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
