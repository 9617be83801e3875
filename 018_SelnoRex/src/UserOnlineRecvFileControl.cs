/*
 * Shows an incoming file, file set or folder from a contact and receives it into a chosen or
 * automatic location. Accept or Save As builds a save path on the UI thread, then queues
 * StartRecvFile on the thread pool. StartRecvFile tries a direct connection to the sender's
 * address and, if that fails, queues ReTcpConnect, which asks for a relay server address and
 * connects through it. Both transfer clients report bytes to one progress handler and completion
 * to one finish handler. That handler raises OnFileSended at most once. A background thread
 * redraws size and average speed every 200 ms until the control is disposed.
 */
namespace SelnoRex
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using ObvoNo;
    using CysabexStudioClass.Drawing;
    using BririTo;

    public class UserOnlineRecvFileControl : UserControl
    {
        public MainHome MT;
        public CysabexUserTreeNode _Stn;
        /// <summary>
        /// Total bytes expected across all files; also used as the progress bar maximum.
        /// </summary>
        public long _SendFileLength;
        public string _ShowText;
        /// <summary>
        /// True when receiving one or more files, false when receiving a folder, which is saved by
        /// creating a directory.
        /// </summary>
        public bool _IsSendFile = true;
        public int _FileCount;
        /// <summary>
        /// Sender address as "host:port", split on ':' by StartRecvFile.
        /// </summary>
        public string _SendFileServerIP;
        public ClientTcpP2PSendFileClass _TcpP2pClient;
        public ClientTCPSendFileClass _TcpClient;
        public string _SavePath;
        /// <summary>
        /// Set by the first finish notification so OnFileSended is raised only once, even if both
        /// clients or repeated callbacks report.
        /// </summary>
        private bool IsEvents;
        private bool IsSending = true;
        private Thread ShowSendPross_Thread;
        /// <summary>
        /// Average receive speed in MB per second, kept between ShowSendPross iterations.
        /// </summary>
        private double saac;
        private IContainer components;
        private Label btn_SaveAs;
        private Label btn_Recv;
        private CysabexColorProgressBar cysabexColorProgressBar1;
        private Label label3;
        private Label btn_Cancel;
        public Label label2;
        private Panel panl_ShowImage;
        private Label label4;
        private ToolTip toolTip1;

        public event OnFileSendedEventArgsHandler OnFileSended;

        public event OnTransferConnectedEventArgsHandler OnTransferConnected;

        public UserOnlineRecvFileControl()
        {
            try
            {
                this.InitializeComponent();
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, false);
                this.Disposed += new EventHandler(this.UserOnlineRecvFileControl_Disposed);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Notifies the contact with flag 12, then raises OnFileSended with code 3, the only place
        /// that code is used.
        /// </summary>
        private void btn_Cancel_MouseClick(object sender, MouseEventArgs e)
        {
            this.RequestSendFile(12, null);
            this.OnFileSended(this, 3);
        }

        private void btn_Recv_MouseClick(object sender, MouseEventArgs e)
        {
            this.AutoRecvFile();
        }

        private void btn_SaveAs_MouseClick(object sender, MouseEventArgs e)
        {
            // Defaults the dialog to the offered name and to the last folder the user saved into.
            SaveFileDialog dialog = new SaveFileDialog {
                FileName = this._ShowText,
                Filter = "*.*|*.*",
                InitialDirectory = ClientStaticDataClass.LastSaveFilePath,
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string lastSaveFilePath = null;
            if (this._IsSendFile)
            {
                string extension;
                // For a single file the chosen name is the target file; if the user typed no
                // extension, the original one is added, so "report" for "a.pdf" becomes
                // "report.pdf".
                if (this._FileCount == 1)
                {
                    extension = null;
                    if (Path.GetExtension(dialog.FileName) == "")
                    {
                        extension = Path.GetExtension(this._ShowText);
                    }
                    lastSaveFilePath = dialog.FileName + extension;
                }
                else
                {
                    // For several files only the folder of the chosen name is used; the files keep
                    // their own names inside it.
                    lastSaveFilePath = Path.GetDirectoryName(dialog.FileName);
                }
            }
            else
            {
                // A received folder is saved as a new directory named by the dialog.
                lastSaveFilePath = dialog.FileName;
                Directory.CreateDirectory(lastSaveFilePath);
            }
            try
            {
                // Remembers a folder, never a file: a directory path is stored as is, otherwise
                // its parent. It is persisted so the next dialog opens there. Failures here do not
                // stop the receive.
                if (Directory.Exists(lastSaveFilePath))
                {
                    ClientStaticDataClass.LastSaveFilePath = lastSaveFilePath;
                }
                else
                {
                    ClientStaticDataClass.LastSaveFilePath = Path.GetDirectoryName(lastSaveFilePath);
                }
                SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
            }
            catch
            {
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.StartRecvFile), lastSaveFilePath);
        }

        /// <summary>
        /// Receives into the configured automatic folder without prompting. Any exception,
        /// including a rejected name from GetRecvName, is shown in a message box and nothing is
        /// queued.
        /// </summary>
        public void AutoRecvFile()
        {
            try
            {
                string hisPath = ClientStaticDataClass.AutoRecvFiles_Path;
                // Builds a per-contact folder name by stripping '/', '\\' and '?' from the contact
                // text and appending its Name, e.g. "Tom/Lee" with Name "1001" gives
                // "TomLee(1001)".
                string headText = this._Stn.Text.Replace("/", "").Replace("\\", "").Replace("?", "") + "(" + this._Stn.Name + ")";
                if (ClientStaticDataClass.AutoCreateFolderRecvFiles)
                {
                    // With date folders enabled, adds a yyyy-MM-dd subfolder from the server's
                    // clock.
                    hisPath = Path.Combine(hisPath, headText, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd"));
                }
                else
                {
                    hisPath = Path.Combine(hisPath, headText);
                }
                if (this._IsSendFile)
                {
                    Directory.CreateDirectory(hisPath);
                    if (this._FileCount == 1)
                    {
                        hisPath = Path.Combine(hisPath, GetRecvName(this._ShowText));
                        // An existing file with the same name is renamed with a time-based suffix
                        // so the new one does not collide with it.
                        if (File.Exists(hisPath))
                        {
                            File.Move(hisPath, Path.Combine(Path.GetDirectoryName(hisPath), Path.GetFileNameWithoutExtension(hisPath) + "(" + DateTime.Now.ToString("hhMMssffff") + ")" + Path.GetExtension(hisPath)));
                        }
                    }
                }
                else
                {
                    hisPath = Path.Combine(hisPath, GetRecvName(this._ShowText));
                    // An existing folder of the same name is renamed aside before a fresh one is
                    // created.
                    if (Directory.Exists(hisPath))
                    {
                        Directory.Move(hisPath, hisPath + DateTime.Now.ToString("hhMMssffff"));
                    }
                    Directory.CreateDirectory(hisPath);
                }
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.StartRecvFile), hisPath);
            }
            catch (Exception exception)
            {
                CysabexStudioClass.Dialog.ShowMsgBox(exception.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Keeps only the last path component of the offered name, so "..\\x.txt" becomes "x.txt".
        /// It throws ArgumentException for empty, "." or ".." names, so nothing can be written
        /// outside the receive folder.
        /// </summary>
        private static string GetRecvName(string name)
        {
            string fileName = Path.GetFileName(name);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            {
                throw new ArgumentException(name);
            }
            return fileName;
        }

        /// <summary>
        /// Fills the name label and size text and resets the progress bar to 0..total bytes. Only
        /// the file case shows an icon taken from the offered name's type.
        /// </summary>
        private void GetShowIcon()
        {
            try
            {
                if (this._IsSendFile)
                {
                    string str = "共";
                    string str2 = "个文件";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        str = CysabexSetLanguage.GetShowString(0x167);
                        str2 = CysabexSetLanguage.GetShowString(360);
                    }
                    // Shows the name with the file count between two localized words, using
                    // built-in text for Simplified Chinese and looked-up strings otherwise.
                    this.label2.Text = this._ShowText + "[" + str + this._FileCount.ToString() + str2 + "]";
                    this.panl_ShowImage.BackgroundImage = CysabexFileIcon.GetFileIcon(this._ShowText, CysabexFileIcon.IconSize.Large, false).ToBitmap();
                }
                else
                {
                    this.label2.Text = this._ShowText;
                }
                // Converts bytes to megabytes, so 5,242,880 bytes shows as "0.00M/5.00M".
                this.label3.Text = "0.00M/" + ((((double) this._SendFileLength) / 1024.0) / 1024.0).ToString("0.00") + "M";
                this.cysabexColorProgressBar1.Value = 0L;
                this.cysabexColorProgressBar1.Maximum = (ulong) this._SendFileLength;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Once a transfer starts, replaces the accept and save links with the speed label, which
        /// sits at the same position as the accept link.
        /// </summary>
        private void hidecontrol()
        {
            this.btn_Recv.Visible = false;
            this.btn_SaveAs.Visible = false;
            this.label4.Visible = true;
        }

        /// <summary>
        /// Builds the child controls, their positions and click handlers. The whole control's
        /// MouseMove drives the tooltip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(UserOnlineRecvFileControl));
            this.btn_SaveAs = new Label();
            this.btn_Recv = new Label();
            this.cysabexColorProgressBar1 = new CysabexColorProgressBar();
            this.label3 = new Label();
            this.btn_Cancel = new Label();
            this.label2 = new Label();
            this.panl_ShowImage = new Panel();
            this.label4 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            base.SuspendLayout();
            this.btn_SaveAs.AutoSize = true;
            this.btn_SaveAs.Cursor = Cursors.Hand;
            this.btn_SaveAs.ForeColor = Color.Blue;
            this.btn_SaveAs.Location = new Point(0x29, 0x35);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new Size(0x2b, 13);
            this.btn_SaveAs.TabIndex = 0x19;
            this.btn_SaveAs.Text = "另存为";
            this.btn_SaveAs.MouseClick += new MouseEventHandler(this.btn_SaveAs_MouseClick);
            this.btn_Recv.AutoSize = true;
            this.btn_Recv.Cursor = Cursors.Hand;
            this.btn_Recv.ForeColor = Color.Blue;
            this.btn_Recv.Location = new Point(0, 0x35);
            this.btn_Recv.Name = "btn_Recv";
            this.btn_Recv.Size = new Size(0x1f, 13);
            this.btn_Recv.TabIndex = 0x18;
            this.btn_Recv.Text = "接收";
            this.btn_Recv.MouseClick += new MouseEventHandler(this.btn_Recv_MouseClick);
            this.cysabexColorProgressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cysabexColorProgressBar1.BackColor = Color.Transparent;
            this.cysabexColorProgressBar1.BorderColor = Color.LightSkyBlue;
            this.cysabexColorProgressBar1.Location = new Point(3, 0x29);
            this.cysabexColorProgressBar1.Maximum = 100L;
            this.cysabexColorProgressBar1.Minimum = 0L;
            this.cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            this.cysabexColorProgressBar1.Padding = new Padding(1);
            this.cysabexColorProgressBar1.CysabexProgressColor = Color.White;
            this.cysabexColorProgressBar1.CysabexProgressImgae = (Image) manager.GetObject("cysabexColorProgressBar1.CysabexProgressImgae");
            this.cysabexColorProgressBar1.Size = new Size(0xae, 9);
            this.cysabexColorProgressBar1.Step = 1L;
            this.cysabexColorProgressBar1.TabIndex = 0x15;
            this.cysabexColorProgressBar1.Value = 0L;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x26, 0x19);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x47, 13);
            this.label3.TabIndex = 0x16;
            this.label3.Text = "0.00M/0.00M";
            this.btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Cancel.AutoSize = true;
            this.btn_Cancel.Cursor = Cursors.Hand;
            this.btn_Cancel.ForeColor = Color.Blue;
            this.btn_Cancel.Location = new Point(0x8e, 0x35);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(0x1f, 13);
            this.btn_Cancel.TabIndex = 0x14;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.MouseClick += new MouseEventHandler(this.btn_Cancel_MouseClick);
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Blue;
            this.label2.Location = new Point(0x26, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2b, 13);
            this.label2.TabIndex = 0x13;
            this.label2.Text = "文件名";
            this.panl_ShowImage.BackgroundImage = (Image) manager.GetObject("panl_ShowImage.BackgroundImage");
            this.panl_ShowImage.BackgroundImageLayout = ImageLayout.Center;
            this.panl_ShowImage.Location = new Point(3, 5);
            this.panl_ShowImage.Name = "panl_ShowImage";
            this.panl_ShowImage.Size = new Size(0x20, 0x20);
            this.panl_ShowImage.TabIndex = 0x12;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0, 0x35);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x49, 13);
            this.label4.TabIndex = 0x17;
            this.label4.Text = "速度:0.00/秒";
            this.label4.Visible = false;
            this.toolTip1.AutomaticDelay = 1;
            this.toolTip1.AutoPopDelay = 0xc350;
            this.toolTip1.InitialDelay = 1;
            this.toolTip1.ReshowDelay = 1;
            this.toolTip1.ShowAlways = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.btn_SaveAs);
            base.Controls.Add(this.btn_Recv);
            base.Controls.Add(this.cysabexColorProgressBar1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.btn_Cancel);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.panl_ShowImage);
            base.Controls.Add(this.label4);
            this.Font = new Font("Tahoma", 8.25f);
            base.Name = "UserOnlineRecvFileControl";
            base.Size = new Size(0xb5, 0x42);
            base.Load += new EventHandler(this.UserOnlineRecvFileControl_Load);
            this.MouseMove += new MouseEventHandler(this.panl_ShowImage_MouseMove);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void MT_OnSetLanguage(object sender, EventArgs e)
        {
            this.SetLanguage();
        }

        /// <summary>
        /// Shows the full name label as a tooltip, since the label may be wider than the control.
        /// </summary>
        private void panl_ShowImage_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this.toolTip1.SetToolTip(this, this.label2.Text);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Relay fallback, run on a pool thread after the direct connection fails. It sends flag 14
        /// if no relay address is available or the connection fails. On success it sends flag 0x11
        /// with the relay address, starts the progress thread and raises OnTransferConnected.
        /// </summary>
        private void ReTcpConnect(object obj)
        {
            try
            {
                string str = ClientServerDataClass.ClientGetMappinPortServerAddress();
                if (str == null)
                {
                    this.RequestSendFile(14, null);
                }
                else
                {
                    // The control's Name serves as the command id, the same id RequestSendFile
                    // puts on every message, so both ends refer to the same transfer.
                    this._TcpClient = new ClientTCPSendFileClass {
                        _IsSendOrRecv = false,
                        _CommandId = this.Name,
                        _ServerIP = str,
                        _FileCountLength = this._SendFileLength,
                        _RecvFileCount = this._FileCount,
                        _SavePath = this._SavePath,
                        _RecvIsFileOrFolder = this._IsSendFile
                    };
                    this._TcpClient.OnFileSending += new ClientTCPSendFileClass.OnFileSendingEventArgsHandler(this._UdpClient_OnFileSending);
                    this._TcpClient.OnFileSended += new ClientTCPSendFileClass.OnFileSendedEventArgsHandler(this._UdpClient_OnFileSended);
                    if (this._TcpClient.ConnectToServer())
                    {
                        this.RequestSendFile(0x11, str);
                        this.ShowSendPross_Thread = new Thread(new ThreadStart(this.ShowSendPross)) {
                            IsBackground = true
                        };
                        this.ShowSendPross_Thread.Start();
                        this.OnTransferConnected(this, new EventArgs());
                    }
                    else
                    {
                        this.RequestSendFile(14, null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a "UOSF" message to the contact through MT, carrying this control's Name as id,
        /// the flag, and the detail as UTF-8 bytes when given. Errors are swallowed, so callers
        /// continue whether or not the message was sent.
        /// </summary>
        private void RequestSendFile(int flag, string detail)
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct data = new BelreRio.SelnoRex_Msg_Sturct();
                data.Id = this.Name;
                data.DataHead = "UOSF";
                data.OtherData = flag;
                if (detail != null)
                {
                    data.Detail = Encoding.UTF8.GetBytes(detail);
                }
                data.UserNo = ClientStaticDataClass.UserNo;
                data.ToUserNo = this._Stn._UserNo;
                this.MT.SendDataToUser(data, this._Stn);
            }
            catch
            {
            }
        }

        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(this.btn_Recv, 0x2fd);
                CysabexSetLanguage.SetControlText(this.btn_SaveAs, 0x231);
                CysabexSetLanguage.SetControlText(this.btn_Cancel, 0x110);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a background thread. Every 200 ms it reads the progress bar, showing received
        /// and total megabytes and the average speed. Before the first full second the speed is the
        /// first nonzero amount received. Each full second it becomes megabytes received divided by
        /// seconds elapsed, e.g. 6 MB after 3 s gives "2.00M/s".
        /// </summary>
        private void ShowSendPross()
        {
            try
            {
                string str = "速度";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    str = CysabexSetLanguage.GetShowString(0x2fb);
                }
                int num = 0;
                int num2 = 0;
                while (this.IsSending)
                {
                    num2 += 200;
                    Thread.Sleep(200);
                    double num3 = (this.cysabexColorProgressBar1.Maximum / 1024.0) / 1024.0;
                    double num4 = (this.cysabexColorProgressBar1.Value / 1024.0) / 1024.0;
                    if (this.saac == 0.0)
                    {
                        this.saac = num4;
                    }
                    if (num2 == 0x3e8)
                    {
                        num++;
                        num2 = 0;
                        this.saac = ((double) num4) / ((double) num);
                    }
                    base.Invoke(new MethodInvoker(delegate
                    {
                        this.label3.Text = num4.ToString("0.00") + "M/" + num3.ToString("0.00") + "M";
                        // Below 0.1 MB/s the speed is shown in KB/s, so 0.05 MB/s reads "51.20K/s".
                        if (this.saac > 0.1)
                        {
                            this.label4.Text = str + ":" + this.saac.ToString("0.00") + "M/s";
                        }
                        else
                        {
                            this.label4.Text = str + ":" + (this.saac * 1024.0).ToString("0.00") + "K/s";
                        }
                    }));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a pool thread with the save path from AutoRecvFile or the Save As dialog. It
        /// hides the buttons through Invoke because they belong to the UI thread, then connects
        /// directly to the sender.
        /// </summary>
        public void StartRecvFile(object objsave)
        {
            try
            {
                string str = objsave.ToString();
                this._SavePath = str;
                base.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(this.hidecontrol));
                this._TcpP2pClient = new ClientTcpP2PSendFileClass {
                    _RecvIsFileOrFolder = this._IsSendFile,
                    _FileCountLength = (ulong) this._SendFileLength,
                    _RecvFileCount = this._FileCount,
                    _SavePath = this._SavePath
                };
                if (this._TcpP2pClient.ConnectServer(this._SendFileServerIP.Split(new char[] { ':' })[0], int.Parse(this._SendFileServerIP.Split(new char[] { ':' })[1])))
                {
                    // Handlers are attached only after a successful connection. On success flag 13
                    // is sent and the progress thread starts.
                    this._TcpP2pClient.OnFileSended += new ClientTcpP2PSendFileClass.OnFileSendedEventArgsHandler(this._UdpClient_OnFileSended);
                    this._TcpP2pClient.OnFileSending += new ClientTcpP2PSendFileClass.OnFileSendingEventArgsHandler(this._UdpClient_OnFileSending);
                    this.RequestSendFile(13, "");
                    this.ShowSendPross_Thread = new Thread(new ThreadStart(this.ShowSendPross)) {
                        IsBackground = true
                    };
                    this.ShowSendPross_Thread.Start();
                }
                else
                {
                    this._TcpP2pClient.OnFileSended -= new ClientTcpP2PSendFileClass.OnFileSendedEventArgsHandler(this._UdpClient_OnFileSended);
                    this._TcpP2pClient.OnFileSending -= new ClientTcpP2PSendFileClass.OnFileSendingEventArgsHandler(this._UdpClient_OnFileSending);
                    // Direct connection failed, so the relay path is tried instead.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReTcpConnect));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cleanup is queued on the thread pool, so stopping the progress thread and closing
        /// connections does not run on the thread that disposed the control.
        /// </summary>
        private void UserOnlineRecvFileControl_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (this.MT != null)
                {
                    this.MT.OnSetLanguage -= new MainHome.OnSetLanguageHandler(this.MT_OnSetLanguage);
                }
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.this_Dispose));
            }
            catch
            {
            }
        }

        private void UserOnlineRecvFileControl_Load(object sender, EventArgs e)
        {
            // Attaches empty handlers to the control's own events, so raising them never hits a
            // null delegate after Load.
            this.OnFileSended += new OnFileSendedEventArgsHandler(this.UserOnlineRecvFileControl_OnFileSended);
            this.OnTransferConnected += new OnTransferConnectedEventArgsHandler(this.UserOnlineRecvFileControl_OnTransferConnected);
            this.GetShowIcon();
            try
            {
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    this.SetLanguage();
                }
                // Reapplies translated text whenever the main window changes language.
                this.MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(this.MT_OnSetLanguage);
            }
            catch
            {
            }
        }

        private void UserOnlineRecvFileControl_OnFileSended(object sender, int sendflag)
        {
        }

        private void UserOnlineRecvFileControl_OnTransferConnected(object sender, EventArgs e)
        {
        }

        private void this_Dispose(object obj)
        {
            try
            {
                if (this.ShowSendPross_Thread != null)
                {
                    this.ShowSendPross_Thread.Abort();
                }
                if (this._TcpP2pClient != null)
                {
                    this._TcpP2pClient.Close();
                }
                if (this._TcpClient != null)
                {
                    this._TcpClient.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared finish handler for both transfer clients. Only the first call raises
        /// OnFileSended, with 0 when the transfer finished and 2 otherwise.
        /// </summary>
        private void _UdpClient_OnFileSended(object sender, bool IsFinish)
        {
            try
            {
                if (!this.IsEvents)
                {
                    this.IsEvents = true;
                    if (IsFinish)
                    {
                        this.OnFileSended(this, 0);
                    }
                    else
                    {
                        this.OnFileSended(this, 2);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared progress handler: advances the bar by the bytes just received, which
        /// ShowSendPross then reads for its totals and speed.
        /// </summary>
        private void _UdpClient_OnFileSending(object sender, int sendlength)
        {
            try
            {
                this.cysabexColorProgressBar1.Increment((ulong) sendlength);
            }
            catch
            {
            }
        }

        public delegate bool MyInvokeVoid();

        /// <summary>
        /// sendflag as raised here: 0 finished, 2 ended without finishing, 3 cancelled by the user.
        /// </summary>
        public delegate void OnFileSendedEventArgsHandler(object sender, int sendflag);

        public delegate void OnTransferConnectedEventArgsHandler(object sender, EventArgs e);
    }
}
