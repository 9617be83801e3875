using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using SelnoRex;
using System.Runtime.InteropServices;
using CysabexStudioClass.Drawing;
using ValriLin;
using CysabexStudioClass.Net.Tcp.Client;
using CysabexStudioClass.Net.Tcp.Server;

namespace SelnoRex
{
    public partial class RemoteDesktopControl : UserControl
    {

        public SelnoRex_NetRelay_TcpClient_Class TcpClient;
        public CysabexStudioTcpClientClass _TcpP2pClient; 
        private Queue<byte[]> _SendDataQList = new Queue<byte[]>();
        private bool _IsControlRemote = false;
     
        private decimal _Scale = 1;
        private Bitmap bmpScreen;

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        private bool IsClosed = false;


        public RemoteDesktopControl()
        {
            InitializeComponent();

        }

        private void RemoteDesktopControl_Load(object sender, EventArgs e)
        {
            this.picMScreen.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picMScreen.Width = 800;
            this.picMScreen.Height = 600;
            this.OnClose += new OnCloseEventArgsHandler(RemoteDesktopControl_OnClose);
        }

        private void panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                this.panel1.AutoScroll = false;
                if (panel1.Width > picMScreen.Width)
                {
                    picMScreen.Left = (this.panel1.Width - picMScreen.Width) / 2;
                    picMScreen.Top = (this.panel1.Height - picMScreen.Height) / 2;

                }
                else
                {
                    picMScreen.Left = 0;
                }

                if (panel1.Height > picMScreen.Height)
                {
                    picMScreen.Top = (this.panel1.Height - picMScreen.Height) / 2;
                }
                else
                {
                    picMScreen.Top = 0;
                }


                this.txtKeyInput.Left = this.picMScreen.Left + 10;
                this.txtKeyInput.Top = this.picMScreen.Top + 10;

                this.panel1.AutoScroll = true;
            }
            catch
            {
            }
        }


        public bool ConnectToServerP2p(string serviceip)
        {
            try
            {
                if (serviceip ==null || serviceip == "")
                {
                    return false;
                }

                string[] sip = serviceip.Split(':');

                this.IsClosed = false;
                _TcpP2pClient = new CysabexStudioTcpClientClass();
                bool res = _TcpP2pClient.ConnectToServer(sip[0], int.Parse(sip[1]));
                if (res)
                {
                    _TcpP2pClient.OnConnectClose += new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
                    _TcpP2pClient.OnReceive += new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(TcpClient_OnReceive);
                }

                return res;

            }
            catch
            {
            }
            return false;
        }


        public bool ConnectToServer(string serverip,string cmdId)
        {
            this.IsClosed = false;
            TcpClient = new SelnoRex_NetRelay_TcpClient_Class();
            bool res = TcpClient.ConnectToServer(serverip, 9670, cmdId);
            if (!res)
            {
                return false;
            }

            TcpClient.OnConnectClose += new SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
            TcpClient.OnReceive += new SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(TcpClient_OnReceive);
            _IsControlRemote = false;

            this.picMScreen.Cursor = Cursors.No;

            return res;

        }

        private void DoShowScreen(CysabexRemoteDeskData SDc)
        {

            try
            {
                if (this.bmpScreen == null)
                {
                    this.bmpScreen = new Bitmap(SDc.ScreenWidth, SDc.ScreenHeigth);
                }

                lock (this.bmpScreen)
                {
                    if (SDc.ScreenWidth != this.bmpScreen.Width || SDc.ScreenHeigth != bmpScreen.Height)
                    {
                        bmpScreen = new Bitmap(SDc.ScreenWidth, SDc.ScreenHeigth);
                    }

                    Image imge = CysabexStudioClass.Drawing.ImageConvert.GetImageDeCompress(SDc.ImageByte);
                    Graphics g = Graphics.FromImage(bmpScreen);
                    g.DrawImage(imge, SDc.Left, SDc.Top);
                    g.Dispose();

                    picMScreen.Image = bmpScreen.GetThumbnailImage(bmpScreen.Width, bmpScreen.Height, null, IntPtr.Zero);

                    if (bmpScreen.Width < this.panel1.Width && bmpScreen.Height < this.panel1.Height)
                    {
                        _Scale = 1;
                        picMScreen.Size = new Size(bmpScreen.Width, bmpScreen.Height);
                    }
                    else
                    {
                        _Scale = GetAutoSizeImageSclae(this.bmpScreen, this.panel1.Width, this.panel1.Height);
                        Size sc = new Size((int)(bmpScreen.Width * _Scale), (int)(bmpScreen.Height * _Scale));
                        if (picMScreen.Size.Width != sc.Width || picMScreen.Size.Height != sc.Height)
                        {
                            picMScreen.Size = sc;
                        }
                    }

                    

                }


            }
            catch
            {
            }
        }
        public decimal GetAutoSizeImageSclae(Image _SealImage, int width, int height)
        {
            try
            {
                decimal picScale;
                decimal scale1;
                decimal scale2;
                scale1 = (decimal)width / (decimal)_SealImage.Width;
                scale2 = (decimal)height / (decimal)_SealImage.Height;
                if (scale1 < scale2)
                {
                    picScale = scale2;
                }
                else
                {
                    picScale = scale1;
                }
                return picScale;

            }
            catch
            {
            }
            return 1;
        }

        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);

        /// <summary>
        /// 当前控件关闭事件
        /// </summary>
        public event OnCloseEventArgsHandler OnClose;
        private void RemoteDesktopControl_OnClose(object sender, EventArgs e)
        {

        }
        private void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
            this.DoCloseFun();
        }
        private void TcpClient_OnReceive(object sender, byte[] recvByte)
        {

            try
            {
                object[] objs = CysabexStudioClass.ObjectConvert.BytesToObject(recvByte) as object[];
                if (objs == null)
                {
                    return;
                }

                switch (objs[0].ToString())
                {
                    case "0": //共享窗口数据
                        {

                            CysabexRemoteDeskData SDc = objs[1] as CysabexRemoteDeskData;
                            DoShowScreen(SDc);
                            objs[0] = 6;
                            objs[1] = "";
                            recvByte = CysabexStudioClass.ObjectConvert.ObjectToBytes(objs);
                            if (this.TcpClient != null)
                            {
                                this.TcpClient.SendData(recvByte);
                            }
                            else
                            {
                                this._TcpP2pClient.SendData(recvByte);
                            }
                        }
                        break;
                    case "1"://允许受控
                        {
                            _IsControlRemote = true;
                            this.picMScreen.Cursor = Cursors.Default;

                            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SendControlTo));

                        }
                        break;
                    case "2"://拒绝受控
                        {
                            _IsControlRemote = false;
                            this.picMScreen.Cursor = Cursors.No;
                        }
                        break;
                    case "5"://关闭连接
                        {
                            CloseConnect_Fun();
                        }
                        break;
                }

            }
            catch
            {
            }

        }

        public void IClose()
        {

            try
            {
                this.DoCloseFun();
                ThreadPool.QueueUserWorkItem(new WaitCallback(IClose_Fun));

            }
            catch
            {
            }
        }
        private void IClose_Fun(object obj)
        {
            try
            {
                Thread.Sleep(5000);

                if (this._TcpP2pClient != null)
                {
                    this._TcpP2pClient.PSocket.Shutdown(SocketShutdown.Both);
                    this._TcpP2pClient.Close();
                    this._TcpP2pClient = null;
                }

                if (this.TcpClient != null)
                {
                    this.TcpClient.Close();
                    this.TcpClient = null;
                }

             
            }
            catch
            {

            }
        }

        public void Close()
        {

            try
            {
                this._IsControlRemote = false;
                byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 5, "" });
                if (this.TcpClient != null)
                {
                    this.TcpClient.SendData(sendbyte);
                }
                else
                {
                    this._TcpP2pClient.SendData(sendbyte);
                }
                Thread.Sleep(500);
                this.IClose();
            }
            catch
            {
            }

        }
        private void CloseConnect_Fun()
        {
            this._IsControlRemote = false;
            IClose();
        }

        /// <summary>
        /// 激发关闭
        /// </summary>
        private void DoCloseFun()
        {
            try
            {
                if (this.IsClosed)
                {
                    return;
                }

                this.IsClosed = true;
                this.OnClose(this, new EventArgs());
                this.bmpScreen = null;
                this.picMScreen.Image = null;
            }
            catch
            {
            }

        }


        #region 还原受控消息
        private void SendControlTo(object obj)
        {
            try
            {
                while (this._IsControlRemote)
                {

                    byte[] bytes = null;
                    lock (this._SendDataQList)
                    {

                        if (this._SendDataQList.Count == 0)
                        {
                            Thread.Sleep(200);
                            continue;
                        }
                        bytes = _SendDataQList.Dequeue();

                    }

                    if (bytes != null)
                    {
                        if (this.TcpClient != null)
                        {
                            this.TcpClient.SendData(bytes);
                        }
                        else
                        {
                            this._TcpP2pClient.SendData(bytes);
                        }
                    }



                }

            }
            catch
            {
            }
        }

        private void picMScreen_MouseClick(object sender, MouseEventArgs e)
        {
            this.txtKeyInput.Focus();
        }

        private void picMScreen_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!_IsControlRemote)
            {
                return;
            }

            CysabexRemoteMouseClass tempMouseClass = new CysabexRemoteMouseClass();
            tempMouseClass._MouseLocation = new Point((int)(e.Location.X/_Scale), (int)(e.Location.Y / _Scale));
            tempMouseClass._MouseType = MouseEventType.MouseDoubleClick;

            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 3, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }

        }

        private void picMScreen_MouseDown(object sender, MouseEventArgs e)
        {
            if (!_IsControlRemote)
            {
                return; ;
            }

            CysabexRemoteMouseClass tempMouseClass = new CysabexRemoteMouseClass();
            tempMouseClass._MouseLocation = new Point((int)(e.Location.X / _Scale), (int)(e.Location.Y / _Scale));
            switch (e.Button)
            {
                case MouseButtons.Left:
                    tempMouseClass._MouseType = MouseEventType.MouseLeftDown;
                    break;
                case MouseButtons.Right:
                    tempMouseClass._MouseType = MouseEventType.MouseRightDown;
                    break;
                default:
                    return;


            }
            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 3, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }
        }

        private void picMScreen_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_IsControlRemote)
            {
                return; ;
            }
            CysabexRemoteMouseClass tempMouseClass = new CysabexRemoteMouseClass();
            tempMouseClass._MouseLocation = new Point((int)(e.Location.X / _Scale), (int)(e.Location.Y / _Scale));
            switch (e.Button)
            {
                case MouseButtons.Left:
                    tempMouseClass._MouseType = MouseEventType.MouseLeftUp;
                    break;
                case MouseButtons.Right:
                    tempMouseClass._MouseType = MouseEventType.MouseRightUp;
                    break;
                default:
                    return;
            }
            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 3, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }
        }

        private void picMScreen_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_IsControlRemote)
            {
                return;
            }

            if (this.ParentForm.Handle != GetActiveWindow())
            {
                return;
            }

            CysabexRemoteMouseClass tempMouseClass = new CysabexRemoteMouseClass();
            tempMouseClass._MouseLocation = new Point((int)(e.Location.X / _Scale), (int)(e.Location.Y / _Scale));
            tempMouseClass._MouseType = MouseEventType.MouseMove;


            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 3, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }
        }

        private void txtKeyInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (!_IsControlRemote)
            {
                return;
            }

            CysabexRemoteKeysClass tempMouseClass = new CysabexRemoteKeysClass();
            tempMouseClass._KeyCode = e.KeyCode;
            tempMouseClass._KeyType = KeyBoardType.Key_Down;

            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 4, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }

        }

        private void txtKeyInput_KeyUp(object sender, KeyEventArgs e)
        {

            if (!_IsControlRemote)
            {
                return;
            }

            CysabexRemoteKeysClass tempMouseClass = new CysabexRemoteKeysClass();
            tempMouseClass._KeyCode = e.KeyCode;
            tempMouseClass._KeyType = KeyBoardType.Key_Up;

            byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 4, tempMouseClass });
            lock (this._SendDataQList)
            {
                this._SendDataQList.Enqueue(sendbyte);
            }

        }
        #endregion

        public void SetQuality(int qq)
        {

            try
            {
                this.txtKeyInput.Focus();

                byte[] sendbyte = CysabexStudioClass.ObjectConvert.ObjectToBytes(new object[] { 7, qq });
                lock (this._SendDataQList)
                {
                    this._SendDataQList.Enqueue(sendbyte);
                }
 
            }
            catch
            {
            }

        }

    }
}
