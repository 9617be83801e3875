/*
 * Shows one incoming file or folder in a list and lets the user receive it to an automatic path,
 * save it elsewhere, postpone it or refuse it. Load wires the download client's events and builds
 * the label and icon. AutoRecvFile or the save-as handler then picks a directory and calls Recv,
 * which downloads on a pool thread and starts a background loop that prints size and speed. The
 * download client's finish callback, or the close and refuse buttons, hide the control and report
 * one result code through OnFileRecved. IsSending and IsPlayFinishEventArgsed make sure this
 * result is handled only once.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using CysabexStudioClass.Drawing;
using System.Drawing.Text;

namespace SelnoRex
{
    public partial class UserRecvFileItemControl : UserControl
    {
        public MainHome MT = null;

        public string ShowText = null;
        /// <summary>
        /// True takes the file branch: the label shows a file count and a shell icon, and save-as
        /// can target a single file. False is treated as a folder: AutoRecvFile renames an existing
        /// folder of the same name first.
        /// </summary>
        public bool _IsSendFile = true;

        /// <summary>
        /// Keeps the raw name from ShowText, copied in GetShowIcon before ShowText is overwritten
        /// with the display text.
        /// </summary>
        public string _TempFileName = null;
        /// <summary>
        /// 客户点接收之后的文件保存路径,通常左键方式前台无效.
        /// </summary>
        public string _TempFileSavePathName = null;
        public string ShowTempText = null;

        /// <summary>
        /// Download key. In AutoRecvFile, a backslash in it selects the directory layout and its
        /// last segment names the subfolder. With type 0 it is also the server folder that is
        /// deleted after receiving.
        /// </summary>
        public string _SendId = null;
        public string _TempId = null;
        public int _FileCount = 0;
        /// <summary>
        /// Text and Name build the per-sender folder name. _UserNo is passed to DownloadFile and
        /// used in the server-side delete path.
        /// </summary>
        public CysabexUserTreeNode Stn = null;
        public string _SavePath = null;
        /// <summary>
        /// Set only by AutoRecvFile, so the save-as path never opens the folder when it finishes.
        /// </summary>
        bool IsAutoOpenFolder = false;
        LordaRa.CysabexStudioTcpFileClientClass TcpFileClass = null;
        /// <summary>
        /// Selects the download call and the completion report. Type 3 also hides the postpone
        /// button, type 0 deletes the server folder, and type 4 reports _TempId.
        /// </summary>
        public int _DocumentType = 0;
        public string _DocumentServerAddress = null;
        public string _CancelButtonText = null;

        /// <summary>
        /// Latches after the first PlayFinishEventArgs call, so a finish followed by a close raises
        /// OnFileRecved only once.
        /// </summary>
        bool IsPlayFinishEventArgsed = false;

        /// <summary>
        /// Cleared by the first finish callback. This blocks repeat callbacks and ends the
        /// ShowSendPross loop.
        /// </summary>
        bool IsSending = true;

        public delegate void OnFileRecvedEventArgsHandler(object sender, int sendflag);
        public event OnFileRecvedEventArgsHandler OnFileRecved = null;

        /// <summary>
        /// Turns on double buffering to cut flicker. The Disposed hook makes sure the download
        /// client and speed thread are released when the list drops the item.
        /// </summary>
        public UserRecvFileItemControl()
        {
            try
            {


                InitializeComponent();
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, false);
                this.Disposed += new EventHandler(UserRecvFileItemControl_Disposed);
            }
            catch (Exception) { }
        }

        #region 载入文件接收控件.

        private void UserRecvFileItemControl_Load(object sender, EventArgs e)
        {

            try
            {
                // A caller may replace the text of the refuse button before the control loads.
                if (this._CancelButtonText != null)
                {
                    btn_Cancel.Text = this._CancelButtonText;
                }
                if (this._DocumentType == 3) btn_Close.Visible = false;

                cysabexColorProgressBar1.Value = 0;

                TcpFileClass = new LordaRa.CysabexStudioTcpFileClientClass();

                TcpFileClass.OnGetDownFileCountLength += new LordaRa.CysabexStudioTcpFileClientClass.OnGetDownFileCountLengthEventArgsHandler(TcpFileClass_OnGetDownFileCountLength);
                TcpFileClass.OnFileSending += new LordaRa.CysabexStudioTcpFileClientClass.OnFileSendingEventArgsHandler(TcpFileClass_OnFileSending);
                TcpFileClass.OnFileSended += new LordaRa.CysabexStudioTcpFileClientClass.OnFileSendedEventArgsHandler(TcpFileClass_OnFileSended);
                // Subscribing an empty handler here means the event has at least one subscriber
                // once Load has run, so PlayFinishEventArgs can invoke it directly.
                OnFileRecved += new OnFileRecvedEventArgsHandler(UserRecvFileItemControl_OnFileRecved);

                GetShowIcon();
                // The designer text is already Simplified Chinese, so translated strings are
                // loaded only for other languages.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    SetLanguage();
                }
            }
            catch (Exception e2)
            {
                ClientStaticDataClass.LogWrite("初始化文件接收对象异常:" + e2.ToString());
            }

        }


        #endregion

        #region 当控件释放时.


        void UserRecvFileItemControl_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Runs the cleanup on a pool thread so that closing the TCP client does not hold
                // up the UI thread during disposal.
                ThreadPool.QueueUserWorkItem(new WaitCallback(close_fun));
            }
            catch (Exception) { }
        }

        void close_fun(object obj)
        {
            try { if (ShowSendPross_Thread != null) ShowSendPross_Thread.Abort(); }
            catch (Exception) { }
            try { TcpFileClass.Close(); }
            catch (Exception) { }
        }
        #endregion

        #region 取得文件图标.
        void GetShowIcon()
        {
            try
            {
                _TempFileName = ShowText; //假如是单个文件,未更改文件名的话则使用原来的文件名.

                if (_IsSendFile)
                {
                    string _shuline1 = "共"; string _shuline2 = "个文件";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        _shuline1 = CysabexSetLanguage.GetShowString(359);
                        _shuline2 = CysabexSetLanguage.GetShowString(360);
                    }

                    // Example: ShowText "report.doc" with _FileCount 3 gives "report.doc[共3个文件]".
                    // ShowText is then replaced by this display text.
                    label2.Text = ShowText + "[" + _shuline1 + _FileCount.ToString() + _shuline2 + "]";
                    panl_ShowImage.BackgroundImage = CysabexFileIcon.GetFileIcon(ShowText, CysabexFileIcon.IconSize.Large, false).
                        ToBitmap();
                }
                else
                {
                    // Folders show only the name and keep the designer's default image.
                    label2.Text = ShowText;
                }
                ShowText = label2.Text;
            }
            catch (Exception) { }
        }
        #endregion

        #region 完成文件接收之后所带的参数.
        /// <summary>
        /// Receives 0 when the download finished, 1 when the server address is missing or the
        /// connection fails, 2 when the download was interrupted, 3 when the user refused and 4
        /// when the postpone button is clicked.
        /// </summary>
        public void PlayFinishEventArgs(int log)
        {
            try
            {
                if (IsPlayFinishEventArgsed == true) return;
                IsPlayFinishEventArgsed = true;

                OnFileRecved(this, log);
            }
            catch (Exception) { }
        }
        #endregion

        #region 当文件接收有事件发送时,在这里处理.
        void UserRecvFileItemControl_OnFileRecved(object sender, int sendflag)
        {

        }
        #endregion


        #region 获取下载文件的数量、长度.
        /// <summary>
        /// 获取下载文件的数量、长度.
        /// </summary>
        /// <param name="sender">侦听方法传递的对像.</param>
        /// <param name="count">获取文件长度.</param>
        void TcpFileClass_OnGetDownFileCountLength(object sender, ulong count)
        {
            try
            {
                // The total sets the bar's range. The speed loop divides the bar's values by 1024
                // twice to show M.
                cysabexColorProgressBar1.Maximum = count;
            }
            catch (Exception) { }
        }
        #endregion

        #region 实行文件下载监听函数.
        /// <summary>
        /// 实行文件下载监听函数.
        /// </summary>
        /// <param name="sender">侦听方法传递的对像.</param>
        /// <param name="_sendlength">返回进度条长度.</param>
        void TcpFileClass_OnFileSending(object sender, int _sendlength)
        {
            try
            {
                // Each chunk the client reports moves the bar forward by its length, so Value adds
                // up to the amount received.
                cysabexColorProgressBar1.Increment((ulong)_sendlength);
            }
            catch (Exception) { }
        }
        #endregion

        #region 实行文件下载完成时监听函数.
        /// <summary>
        /// 文件下载完成时监听函数.
        /// </summary>
        /// <param name="sender">侦听方法传递的对像.</param>
        /// <param name="IsFinish">判断是否下载全部成功.</param>
        void TcpFileClass_OnFileSended(object sender, bool IsFinish)
        {
            try
            {
                // Only the first callback gets through. Later ones return here, so the command is
                // sent once and the result is reported once.
                if (IsSending == false) return; //当文件取消接收时禁止此处.
                this.Visible = false;
                IsSending = false;

                // Closes the download connection and tells the server the transfer is done before
                // the result is raised.
                SetUserOutFileCommand();

                if (IsFinish == true)
                {
                    if (IsAutoOpenFolder == true)
                        ThreadPool.QueueUserWorkItem(new WaitCallback(AutoOpenDir), _SavePath);
                    PlayFinishEventArgs(0);
                }
                else
                {
                    PlayFinishEventArgs(2); //表示中断.
                }
                ShowSendPross_Thread.Abort();
            }
            catch (Exception) { }
        }
        #endregion

        #region 异步打开保存目录.
        void AutoOpenDir(object obj)
        {
            try
            {
                // The directory path is handed to this routine before Explorer opens it.
                ClientStaticDataClass.AntiVirusRun(obj.ToString());
                Process.Start(obj.ToString());
            }
            catch (Exception) { }
        }
        #endregion

        #region 自动接收文件存放路径.
        /// <summary>
        /// 自动接收文件存放路径.
        /// </summary>
        public void AutoRecvFile()
        {
            try
            {
                // Marshals onto the UI thread, because this method changes button visibility
                // through Recv.
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(AutoRecvFile));
                    return;
                }

                IsAutoOpenFolder = true;
                string _SaveFilePath = ClientStaticDataClass.AutoRecvFiles_Path;
                if (ClientStaticDataClass.AutoRecvFiles == true)
                {
                    _SaveFilePath = ClientStaticDataClass.AutoRecvFiles_Path;
                }

                // Example: Stn.Text "Tom/A" and Stn.Name "42" give "TomA(42)", which becomes one
                // directory level.
                string _UserName = GetPathSegment(Stn.Text.Replace("/", "").Replace("?", "") + "(" + Stn.Name + ")");
                //用户指定固定目录.
                if (_SendId.IndexOf("\\") != -1)
                {
                    if (ClientStaticDataClass.AutoCreateFolderRecvFiles == true)
                    {
                        // Gives root\sender\server date\last segment of _SendId, so each sent path
                        // gets its own folder under the day.
                        _SaveFilePath = Path.Combine(_SaveFilePath, _UserName, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd"), GetPathSegment(_SendId.Substring(_SendId.LastIndexOf("\\") + 1)));
                    }
                    else
                    {
                        _SaveFilePath = Path.Combine(_SaveFilePath, _UserName);
                    }
                }
                else
                {
                    if (ClientStaticDataClass.AutoCreateFolderRecvFiles == true)
                    {
                        // Without a backslash in _SendId, the server time of day makes the folder
                        // unique, e.g. root\TomA(42)\2000-01-01\13.05.09.
                        _SaveFilePath = Path.Combine(_SaveFilePath, _UserName, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd"), ClientServerDataClass.GetServerDateTime.ToString("HH.mm.ss"));
                    }
                    else
                    {
                        _SaveFilePath = Path.Combine(_SaveFilePath, _UserName);
                    }
                }

                try
                {
                    string _FolderName = GetPathSegment(_TempFileName);
                    // An existing folder with the same name is moved aside with a time suffix, so
                    // the new download does not merge into it. A failed move is ignored and the
                    // download goes on.
                    if (_IsSendFile == false && Directory.Exists(Path.Combine(_SaveFilePath, _FolderName)) == true) //如果文件已经存在,则先修改旧文件.
                    {
                        Directory.Move(Path.Combine(_SaveFilePath, _FolderName),
                            Path.Combine(_SaveFilePath, _FolderName) + DateTime.Now.ToString("hhMMssffff"));
                    }
                }
                catch (Exception) { };

                Recv(_SaveFilePath);
            }
            catch (Exception) { };
        }

        /// <summary>
        /// Removes every character that is not allowed in a file name and trims trailing dots and
        /// spaces, e.g. "a:b. " becomes "ab". Null gives an empty string.
        /// </summary>
        private static string GetPathSegment(string name)
        {
            if (name == null) return string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), "");
            return name.TrimEnd('.', ' ');
        }
        #endregion

        #region 开始执行文件接收.
        /// <summary>
        /// 开始执行文件接收.
        /// </summary>
        /// <param name="savepath">文件存放目录.</param>
        public void Recv(string savepath)
        {
            try
            {
                // The action buttons are hidden at once, so a second click cannot start another
                // download while the pool thread works.
                btn_Recv.Visible = false;
                btn_SaveAs.Visible = false;
                btn_Close.Visible = false;

                label3.Visible = true;
                label4.Visible = true;

                ThreadPool.QueueUserWorkItem(new WaitCallback(Recv_Fun), savepath);
            }
            catch (Exception) { };
        }

        /// <summary>
        /// 开始执行文件接收方法.
        /// </summary>
        /// <param name="obj">传递的路径参数.</param>
        void Recv_Fun(object obj)
        {
            try
            {
                // An address already set by the caller is used as is. Otherwise it is requested
                // from the server for the current user.
                if (_DocumentServerAddress == null) _DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);

                if (_DocumentServerAddress == null)
                {
                    // A missing address, a blank address and a failed connect all end with result
                    // 1, and the control stays visible.
                    PlayFinishEventArgs(1);
                    return;
                }

                if (_DocumentServerAddress.Trim() == "")
                {
                    PlayFinishEventArgs(1);
                    return;
                }

                if (TcpFileClass.ConnectToServer(_DocumentServerAddress, 9665) == false)
                {
                    PlayFinishEventArgs(1);
                    return;
                }

                _SavePath = obj.ToString();
                // Creates the whole path, including the sender and date levels built by
                // AutoRecvFile. Existing directories are kept.
                Directory.CreateDirectory(_SavePath);

                Thread.Sleep(1000);
                // Null unless save-as chose a single-file name, which then passes the chosen file
                // name to the client.
                TcpFileClass._DownLoadFileSaveFileName = _TempFileSavePathName;
                // Type 3 sends _SendId in the fourth argument and leaves the sender id empty.
                // Other types send it first, together with the current user and, if known, the
                // sender's number.
                if (_DocumentType == 3)
                    TcpFileClass.DownloadFile(null, "", _SavePath, _SendId, "", _DocumentType);
                else if (Stn != null)
                    TcpFileClass.DownloadFile(null, _SendId, _SavePath, ClientStaticDataClass.UserNo, Stn._UserNo, _DocumentType);
                else
                    TcpFileClass.DownloadFile(null, _SendId, _SavePath, ClientStaticDataClass.UserNo, "", _DocumentType);

                // The progress display starts only after DownloadFile returns. It runs as a
                // background thread so it cannot keep the process alive.
                ShowSendPross_Thread = new Thread(new ThreadStart(ShowSendPross));
                ShowSendPross_Thread.IsBackground = true;
                ShowSendPross_Thread.Start();
            }
            catch (Exception e1)
            {
                ClientStaticDataClass.LogWrite("进行文件接收异常:" + e1.ToString());
            }

        }


        /// <summary>
        /// 在成功下载文档之后,会调用此方法,当接受完所有文件之后,将发送文件包已成功下戳此命令.
        /// <para>发起新的线程,在线程内执行.</para>
        /// </summary>
        void SetUserOutFileCommand()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(SetUserOutFileCommand_Fun));
            }
            catch (Exception) { }
        }

        void SetUserOutFileCommand_Fun(object obj)
        {
            // Closes the download connection first, so the done-report and the delete are not sent
            // while it is still open.
            try
            { TcpFileClass.Close(); }
            catch (Exception) { }

            try
            {
                ClientDocumentServiceClass cdsc = new ClientDocumentServiceClass();
                cdsc.ConnectToServcer(_DocumentServerAddress);

                switch (_DocumentType)
                {
                    case 0:
                        // Reports the transfer as received for this user, then removes the
                        // sender's copy at Stn._UserNo\_SendId on the document server.
                        ClientServerDataClass.ClientUserSendFileRecv(_SendId, ClientStaticDataClass.UserNo);

                        //接收完成将文件删除.
                        cdsc.DeleteFolders(Stn._UserNo + "\\" + _SendId, ClientStaticDataClass.UserNo, _DocumentType,"");
                        break;
                    case 4:

                        //发送接收完成保存文件代码。
                        ClientServerDataClass.ClientUserSendFileRecv(_TempId, ClientStaticDataClass.UserNo);
                        break;
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region 实现两种方式文件传送时速度显示.


        /// <summary>
        /// Average speed in M per second, shown by the loop.
        /// </summary>
        double saac = 0;

        Thread ShowSendPross_Thread = null;
        /// <summary>
        /// Every 200 ms it prints received/total in M. At each full second, _ii reaches 1000 and
        /// saac is recomputed as the total received divided by the elapsed seconds. Example: 6 M
        /// after 3 s shows 2.00M/s. The first pass seeds saac with the amount already received.
        /// Values of 0.1 or below are shown in K, so 0.05 shows as 51.20K/s.
        /// </summary>
        void ShowSendPross()
        {
            try
            {
                string _line1 = "速度";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    _line1 = CysabexSetLanguage.GetShowString(763);
                }

                int _i = 0;
                int _ii = 0; //计算器.
                while (this.IsSending == true)
                {
                    _ii = _ii + 200;
                    Thread.Sleep(200);

                    double _MaxLength = cysabexColorProgressBar1.Maximum / 1024d / 1024d;
                    double _ValueLength = cysabexColorProgressBar1.Value / 1024d / 1024d;

                    if (saac == 0) saac = _ValueLength;

                    if (_ii == 1000)
                    {
                        _i++;
                        _ii = 0;
                        saac = _ValueLength / _i;
                    }

                    this.Invoke(new MethodInvoker(delegate
                    {
                        label3.Text = _ValueLength.ToString("0.00") + "M/" + _MaxLength.ToString("0.00") + "M";

                        if (saac > 0.1)
                        {
                            label4.Text = _line1 + ":" + saac.ToString("0.00") + "M/s";
                        }
                        else
                        {
                            label4.Text = _line1 + ":" + (saac * 1024).ToString("0.00") + "K/s";
                        }
                    }));
                }
            }
            catch (Exception) { }

        }
        #endregion


        #region 实行接收文件夹.
        private void btn_Recv_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click starts receiving. Other buttons are ignored.
            if (e.Button != MouseButtons.Left) return;

            this.AutoRecvFile();
        }

        #endregion

        #region 实行另存为文件夹.

        private void btn_SaveAs_MouseClick(object sender, MouseEventArgs e)
        {

            try
            {
                if (e.Button != MouseButtons.Left) return;
                SaveFileDialog sfdlg = new SaveFileDialog();
                sfdlg.InitialDirectory = ClientStaticDataClass.LastSaveFilePath;
                sfdlg.RestoreDirectory = true;
                sfdlg.Filter = "*.*|*.*";
                // A single file uses its raw name as the default. Anything else uses the display
                // text.
                if (_IsSendFile == true && _FileCount == 1)
                {
                    sfdlg.FileName = _TempFileName;
                }
                else
                {
                    sfdlg.FileName = ShowText;
                }
                if (sfdlg.ShowDialog() != DialogResult.OK) return;
                string SaveFilePath = Path.GetDirectoryName(sfdlg.FileName);

                #region 对单文件的保存时进行另存为.
                if (_IsSendFile == true && _FileCount == 1) //文件单文件发送.
                {
                    string savefileext = null;
                    // If the user typed no extension, the original one is appended, so "report"
                    // becomes "report.doc".
                    if (Path.GetExtension(sfdlg.FileName) == "")
                    {
                        savefileext = Path.GetExtension(_TempFileName);
                    }
                    _TempFileSavePathName = sfdlg.FileName + savefileext;

                    // Deletes a file already at the exact name chosen in the dialog before the
                    // download writes there.
                    if (File.Exists(sfdlg.FileName) == true)
                    {
                        File.Delete(sfdlg.FileName);
                    }
                }
                #endregion

                sfdlg.Dispose();

                #region 保存用户默认下载文件夹.
                try
                {
                    // Remembers the chosen directory, saved to the config, as the next dialog's
                    // starting directory.
                    if (Directory.Exists(SaveFilePath) == true)
                    {
                        ClientStaticDataClass.LastSaveFilePath = SaveFilePath;
                    }
                    else
                    {
                        ClientStaticDataClass.LastSaveFilePath = Path.GetDirectoryName(SaveFilePath);
                    }

                    SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
                }
                catch (Exception) { }
                #endregion

                // The download always goes into the chosen directory. For a single file,
                // _TempFileSavePathName then sets the file name.
                this.Recv(SaveFilePath);

            }
            catch (Exception) { }

        }
        #endregion

        #region 关闭文件接收显示.
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Postponing only reports result 4 and removes the item. Nothing is sent to the
                // server, so the files stay available there.
                this.Visible = false;
                PlayFinishEventArgs(4);
                this.Dispose();
            }
            catch (Exception) { }
        }
        #endregion

        #region 拒绝接收文件,并删除服务器上的文件夹.
        private void btn_Cancel_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.Visible = false;
                // Refusing still sends the completion command, which for type 0 deletes the server
                // folder, then reports result 3.
                SetUserOutFileCommand();
                PlayFinishEventArgs(3); //表示拒绝.
                this.Dispose();
            }
            catch (Exception) { }

        }
        #endregion

        #region 实行界面语言划分.
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(btn_Close, 764); //关闭
                CysabexSetLanguage.SetControlText(btn_Recv, 765); //接收
                CysabexSetLanguage.SetControlText(btn_SaveAs, 561); //另存为
                if (this._CancelButtonText == null) CysabexSetLanguage.SetControlText(btn_Cancel, 415); //拒绝
            }
            catch { }
        }
        #endregion

        private void UserRecvFileItemControl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The tooltip repeats the full name and count line.
                toolTip1.SetToolTip(this, label2.Text);
            }
            catch { }
        }

    }
}
