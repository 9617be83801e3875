using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using BelreRio;
namespace SelnoRex
{
    public partial class CysabexVedioControls : UserControl
    {
        public bool _IsSelected = false;
        public MainHome MT;
        public CysabexUserTreeNode Stn;
        private ValriLin.SelnoRex_NetRelay_TcpClient_Class TcpClient;
        private CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass _Tcp_Server = null;
        private CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass _Tcp_Client = null;

        public string _TempServerIP = null;
        public string _TempCommandID = null;
        public string _LocalIpPort = null;
        private object send_data_lock_obj = new object();
        CysabexStudioClass.Sound.CysabexSoundInput sound_input;
        CysabexStudioClass.Sound.CysabexSoundOutput sound_output;
        private bool _NoSound = false;
        private bool _IsStop = false;
        public CysabexVedioControls()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
        }
        private bool IsPlaySound = true;
        private void CysabexVedioControls_Load(object sender, EventArgs e)
        {
            this.OnClose += new OnCloseEventArgsHandler(CysabexVedioControls_OnClose);
            this.Disposed += new EventHandler(CysabexVedioControls_Disposed);
        }
        private void CysabexVedioControls_Disposed(object sender, EventArgs e)
        {
            try
            {
                IsPlaySound = false;
                Camera_Window.Stop();
                if (!_IsSelected)
                {
                    return;
                }
                try
                {
                    if (TcpClient != null || _Tcp_Client != null || _Tcp_Server != null)
                    {
                        ToClose();
                    }
                    else
                    {
                        CancelRequest();
                    }
                }
                catch { }
            }
            catch { }
        }
        private void CysabexVedioControls_OnClose(object sender, EventArgs e)
        {
        }
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);
        public event OnCloseEventArgsHandler OnClose;
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (System.Windows.Forms.Control c in flowLayoutPanel1.Controls)
                {
                        c.Width = flowLayoutPanel1.Width;
                }
            }
            catch { }
        }
        private delegate void MySetStateVoid(int state);
        public void SetState(int state)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MySetStateVoid(SetState), state);
                return;
            }
            flowLayoutPanel1.AutoScroll = false;
            panel_Sender.Visible = false;
            pan_Recver.Visible = false;
            pan_Vedio.Visible = false;
            IsClose = false;

            lock (UserShowImage)
            {
                UserShowImage.Image = null;
            }
            lock (MyPhoto)
            {
                MyPhoto.Image = null;
            }
            switch (state)
            {
                case 0:
                    {
                        IsPlaySound = true;
                        panel_Sender.Visible = true;
                        PlaySound();
                    }
                    break;
                case 1:
                    {
                        IsPlaySound = true;
                        pan_Recver.Visible = true;
                        PlaySound();
                    }
                    break;
                case 2:
                    {
                        IsPlaySound = false;
                        pan_Vedio.Visible = true;
                        tkSoundOut.Value = 3;
                        tkSoundOut_Scroll(tkSoundOut, new EventArgs());
                    }
                    break;
                default:
                    break;
            }
        }
        public int SendVedioRequest()
        {
            try
            {
                try
                {
                    Camera_Window.Stop();
                }
                catch { }
                ICloseFun(null);
                SelectVedio(false);
                

                string ServerAddress = ClientServerDataClass.ClientGetMappinPortServerAddress();
                if (ServerAddress == null)
                {
                    return 0;
                }
                int TempPort= CysabexStudioClass.Net.CysabexStudioNetTools.GetNetNullPort();
                this._Tcp_Server = new CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass(TempPort);
                _Tcp_Server.OnConnectClose += new CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
                _Tcp_Server.OnReceive += new CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(TcpClient_OnReceive);
                _Tcp_Server.StartService();

                string CommandId= Guid.NewGuid().ToString("N");

                IsClose = false;
                SelnoRex_Msg_Sturct stu = new SelnoRex_Msg_Sturct();
                stu.Id = CommandId;
                stu.DataHead = "UVDI";
                stu.Detail = System.Text.Encoding.UTF8.GetBytes("0\t" + ServerAddress);
                stu.UserNo = ClientStaticDataClass.UserNo;
                stu.ToUserNo = Stn._UserNo;
                stu.OtherData = SelnoRex.ClientStaticDataClass.LocalIpAddress + ":" + TempPort.ToString();
                MT.SendDataToUser(stu, Stn);
                _TempServerIP = ServerAddress;
                this._TempCommandID = CommandId;
                return 1;
            }
            catch { }
            return 0;
        }
        public bool ConnectToServer()
        {
            this.TcpClient = new ValriLin.SelnoRex_NetRelay_TcpClient_Class();
            bool IsOk = TcpClient.ConnectToServer(_TempServerIP, 9670, _TempCommandID);
            if (!IsOk)
            {
                return false;
            }
            TcpClient.OnConnectClose += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
            TcpClient.OnReceive += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(TcpClient_OnReceive);
            sound_input = new CysabexStudioClass.Sound.CysabexSoundInput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
            sound_output = new CysabexStudioClass.Sound.CysabexSoundOutput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
            sound_output.OnSoundRecord += new CysabexStudioClass.Sound.CysabexSoundOutput.OnSoundRecordEventArgsHandler(sound_output_OnSoundRecord);
            return IsOk;
        }
        public void AcceptVideo(string other)
        {
            try
            {
                IsPlaySound = false;
                if (other == null)
                {
                    _Tcp_Server.CloseService();
                    _Tcp_Server = null;
                    if (!ConnectToServer())
                    {
                        DoCloseFun();
                        return;
                    }
                }
                else
                {
                    this.sound_input = new CysabexStudioClass.Sound.CysabexSoundInput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
                    this.sound_output = new CysabexStudioClass.Sound.CysabexSoundOutput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
                    sound_output.OnSoundRecord += new CysabexStudioClass.Sound.CysabexSoundOutput.OnSoundRecordEventArgsHandler(sound_output_OnSoundRecord);
                }
                SetState(2);
                object[] obj = new object[1];
                obj[0] = 0;
                SendData(obj);
                sound_output.Start();
                StartVideo();
            }
            catch { }
        }
        private void btn_Accept_Click(object sender, EventArgs e)
        {
            try
            {
                IsPlaySound = false;
                SelectVedio(false);
                int OnLineConnect = 1;//是否是直连网
                bool isOk = false;
                if (_LocalIpPort != null)
                {
                    string[] temp = _LocalIpPort.Split(new char[] { ':' });
                    this._Tcp_Client = new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass();
                    _Tcp_Client.OnConnectClose += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
                    _Tcp_Client.OnReceive += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(TcpClient_OnReceive);
                    isOk = _Tcp_Client.ConnectToServer(temp[0],int.Parse(temp[1]));
                    if (isOk)
                    {
                        this.sound_input = new CysabexStudioClass.Sound.CysabexSoundInput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
                        this.sound_output = new CysabexStudioClass.Sound.CysabexSoundOutput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
                        sound_output.OnSoundRecord += new CysabexStudioClass.Sound.CysabexSoundOutput.OnSoundRecordEventArgsHandler(sound_output_OnSoundRecord);

                    }
                    else
                    {
                        _Tcp_Client.Close();
                        _Tcp_Client = null;
                    }


                }
                if (!isOk)
                {
                    OnLineConnect = 0;
                    isOk = ConnectToServer();
                }
                if (!isOk)
                {
                    DoCloseFun();
                    return;
                }
                SelnoRex_Msg_Sturct stu = new SelnoRex_Msg_Sturct();
                stu.Id = _TempCommandID;
                stu.DataHead = "UVDI";
                stu.Detail = System.Text.Encoding.UTF8.GetBytes("1");
                stu.UserNo = ClientStaticDataClass.UserNo;
                stu.ToUserNo = Stn._UserNo;
                if (OnLineConnect == 1)
                {
                    stu.OtherData = OnLineConnect;
                }
                MT.SendDataToUser(stu, Stn);
                SetState(2);
            }
            catch { }
        }
        #region 拍摄自己和监视对方
        private void StartVideo()
        {
            try
            {
                _IsStop = false;
                if (File.Exists(ClientStaticDataClass.GetUserFolder + "\\VideoConfig.ini"))
                {
                   string vedio= File.ReadAllText(ClientStaticDataClass.GetUserFolder + "\\VideoConfig.ini", Encoding.UTF8);
                   Camera_Window.Start(vedio);
                }
                else
                {
                    Camera_Window.Start();
                }
            }
            catch { }
        }
        private void Camera_Window_ImageCaptured(object source, Image e)
        {
            try
            {
                if (this._IsStop)
                {
                    return;
                }
                lock (MyPhoto)
                {
                    MyPhoto.Image = e.GetThumbnailImage(UserShowImage.Width, UserShowImage.Height, null, IntPtr.Zero);
                    Bitmap bitmap = (Bitmap)e.GetThumbnailImage(UserShowImage.Width, UserShowImage.Height, null, IntPtr.Zero);
                    e.Dispose();
                    byte[] imgby = CysabexStudioClass.Drawing.ImageConvert.GetImageCompressByte(bitmap, 60);
                    object[] obj = new object[3];
                    obj[0] = 1;
                    obj[1] = imgby;
                    SendData(obj);
                }
            }
            catch
            {
            }
        }
        private void ShowUserImageFun(byte[] imgby)
        {
            try
            {
                lock (UserShowImage )
                {
                    Image bitmap = CysabexStudioClass.Drawing.ImageConvert.GetImageDeCompress(imgby);
                    UserShowImage.Image = bitmap;
                }
            }
            catch
            {
            }
        }
        private void TcpClient_OnReceive(object sender, byte[] recvByte)
        {
            try
            {
                object[] obj = CysabexStudioClass.ObjectConvert.BytesToObject(recvByte) as object[];
                if (obj == null)
                {
                    return;
                }
                switch (obj[0].ToString())
                {
                    case "0":
                        sound_output.Start();
                        StartVideo();
                        break;
                    case "1":
                        ShowUserImageFun(obj[1] as byte[]);
                        break;
                    case "3":
                        MyClose();
                        break;
                    case "4":
                        sound_input.Play(obj[1] as byte[]);
                        break;
                }
            }
            catch { }
        }
        public void SendData(object[] obj)
        {
            try
            {
                byte[] temp = CysabexStudioClass.ObjectConvert.ObjectToBytes(obj);
                lock ((send_data_lock_obj))
                {
                    if (TcpClient != null)
                    {
                        TcpClient.SendData(temp);
                    }
                    if (_Tcp_Server != null)
                    {
                        _Tcp_Server.SendDataToAll(temp);
                    }
                    if (_Tcp_Client != null)
                    {
                        _Tcp_Client.SendData(temp);
                    }
                }
            }
            catch { }
        }
        #endregion
        private void btn_SelectVedio_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            SelectVedio(true);
        }
        /// <summary>
        /// 选择视频设备，如果不存在则返回False,存在则弹出视频选择界面
        /// </summary>
        /// <returns></returns>
        private bool SelectVedio(bool show)
        {
            System.Data.DataTable dt = new System.Data.DataTable("");
            dt.Columns.Add("VedioName");
            dt.Columns.Add("VedioValue");
            try
            {
                string[] VedioName = Camera_Window.GetCameraNameList();
                string[] VedioValue = Camera_Window.GetCameraList();
                if (!show && VedioName.Length <= 1)
                {
                    return true;
                }
                for (int i = 0; i < VedioName.Length; i++)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    dr["VedioName"] = VedioName[i];
                    dr["VedioValue"] = VedioValue[i];
                    dt.Rows.Add(dr);
                }
            }
            catch { }
            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return false;
            }
            SelnoRex.CysabexVedioConfig s = new SelnoRex.CysabexVedioConfig();
            s.VedioTable = dt;
            if (s.ShowDialog(this) != DialogResult.OK)
            {
                s.Dispose();
                dt.Dispose();
                return false;
            }
            dt.Dispose();
            s.Dispose();
            return true;
        }
        public void IClose()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(ICloseFun);
        }
        private void ICloseFun(object obj)
        {
            try
            {
                if (this._Tcp_Server != null)
                {
                    _Tcp_Server.CloseService();
                    _Tcp_Server = null;
                }
                if (_Tcp_Client != null)
                {
                    _Tcp_Client.Close();
                    _Tcp_Client = null;
                }
                if (TcpClient != null)
                {
                    TcpClient.Close();
                    TcpClient = null;
                }
            }
            catch { }
        }
        public void ToClose()
        {
            try
            {
                IsPlaySound = false;
                object[] obj = new object[1];
                obj[0] = 3;
                SendData(obj);
                MyClose();
            }
            catch { }
        }
        public void MyClose()
        {
            try
            {
                _IsStop = true;
                IsPlaySound = false;
                OnClose(this, new EventArgs());
                System.Threading.ThreadPool.QueueUserWorkItem(MyCloseFun);
            }
            catch { }
        }
        private void MyCloseFun(object obj)
        {
            try
            {
                System.Threading.Thread.Sleep(1000);
                Camera_Window.Stop();
                try
                {
                    sound_output.Stop();
                    sound_input.Stop();
                }
                catch { }
                System.Threading.Thread.Sleep(4000);
                IClose();
                DoCloseFun();
            }
            catch { }
        }
        private bool IsClose = false;
        private void DoCloseFun()
        {
            try
            {
                IsPlaySound = false;
                if (IsClose)
                {
                    return;
                }
                Camera_Window.Stop();
                try
                {
                    sound_output.Stop();
                    sound_input.Stop();
                }
                catch { }
                IsClose = true;
            }
            catch { }
        }
        private void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
            DoCloseFun();
        }
        private void _VoiceClass_OnClose(object sender, EventArgs e)
        {
            DoCloseFun();
        }

        private void CancelRequest()
        {
            try
            {
                SelnoRex_Msg_Sturct stu = new SelnoRex_Msg_Sturct();
                stu.Id = _TempCommandID;
                stu.DataHead = "UVDI";
                stu.Detail = System.Text.Encoding.UTF8.GetBytes("3");
                stu.UserNo = ClientStaticDataClass.UserNo;
                stu.ToUserNo = Stn._UserNo;
                MT.SendDataToUser(stu, Stn);
            }
            catch { }
            DoCloseFun();
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            OnClose(this, new EventArgs());
            CancelRequest();
        }
        private void btn_Refuse_Click(object sender, EventArgs e)
        {
            try
            {
                SelnoRex_Msg_Sturct stu = new SelnoRex_Msg_Sturct();
                stu.Id = _TempCommandID;
                stu.DataHead = "UVDI";
                stu.Detail = System.Text.Encoding.UTF8.GetBytes("2");
                stu.UserNo = ClientStaticDataClass.UserNo;
                stu.ToUserNo = Stn._UserNo;
                MT.SendDataToUser(stu, Stn);
            }
            catch { }
            OnClose(this, new EventArgs());
            DoCloseFun();

        }
        private void btn_Close_Click(object sender, EventArgs e)
        {
            ToClose();
            DoCloseFun();
        }

        private void sound_output_OnSoundRecord(object sender, byte[] outbytes)
        {
            try
            {
                if (this._NoSound || this._IsStop)
                {
                    return;
                }
                
                object[] obj = new object[2];
                obj[0] = (int)4;
                obj[1] = outbytes;
                SendData(obj);
            }
            catch { }
        }

        private void tkSoundOut_Scroll(object sender, EventArgs e)
        {
            try
            {
                CysabexStudioClass.Sound.CysabexSoundClass.SetVolume((uint)tkSoundOut.Value);
                CysabexStudioClass.Sound.CysabexSoundClass.SetWaveVolume(2);
            }
            catch { }
        }

        private void tkSoundInPause_CheckedChanged(object sender, EventArgs e)
        {
            this._NoSound = tkSoundInPause.Checked;
        }
        private void btnSaveImage_MouseClick(object sender, MouseEventArgs e)
        {

            try
            {
                Image bitmap = null;
                lock (UserShowImage)
                {
                    if (UserShowImage.Image == null)
                    {
                        return;
                    }
                    bitmap = (Image)UserShowImage.Image.GetThumbnailImage(UserShowImage.Image.Width, UserShowImage.Image.Height, null, IntPtr.Zero);
                }
                SaveFileDialog sf = new SaveFileDialog();
                sf.Filter = "*.bmp|*.bmp";
                if (sf.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                bitmap.Save(sf.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                bitmap.Dispose();
            }
            catch { }
        }

        private void cysabexImageFlatPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                Image bitmap = null;
                lock (MyPhoto)
                {
                    if (MyPhoto.Image == null)
                    {
                        return;
                    }
                    bitmap = (Image)MyPhoto.Image.GetThumbnailImage(MyPhoto.Image.Width, MyPhoto.Image.Height, null, IntPtr.Zero);
                }
                SaveFileDialog sf = new SaveFileDialog();
                sf.Filter = "*.bmp|*.bmp";
                if (sf.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                bitmap.Save(sf.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                bitmap.Dispose();
            }
            catch { }
        }
        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(label2, 691);
            CysabexSetLanguage.SetControlText(btn_Cancel, 272);
            CysabexSetLanguage.SetControlText(label3, 391);
            CysabexSetLanguage.SetControlText(btn_Accept, 414);
            CysabexSetLanguage.SetControlText(btn_Refuse, 415);
            CysabexSetLanguage.SetControlText(btn_SelectVedio, 784);
            CysabexSetLanguage.SetControlText(label1, 335);
            CysabexSetLanguage.SetControlText(tkSoundInPause, 337);
            CysabexSetLanguage.SetControlText(btn_Close, 395);
        }

        public void StopSound()
        {
            this.IsPlaySound = false;
        }
        private void PlaySound()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(PlaySound_fun);
        }
        private void PlaySound_fun(object obj)
        {
            try
            {
                for (int z = 0; z < 5; z++)
                {
                    if (!this.IsPlaySound)
                    {
                        return;
                    }
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.Voice);
                    System.Threading.Thread.Sleep(4000);
                }
            }
            catch { }
        }
    }
}
