using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CysabexStudioClass.Net;
using CysabexStudioClass.Net.Tcp.Server;
using ValriLin;

namespace SelnoRex
{
    /// <summary>
    /// 远程协助：共享本机屏幕，接收对方的鼠标键盘操作
    /// 协议: [0, CysabexRemoteDeskData] 屏幕数据，[6] 已收到，[1] 允许受控，[2] 拒绝受控，
    /// [3, 鼠标]，[4, 键盘]，[5] 关闭，[7, 质量]
    /// </summary>
    public class RemoteDesktopSenderClass
    {
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);

        /// <summary>
        /// 远程协助结束事件
        /// </summary>
        public event OnCloseEventArgsHandler OnClose;

        public int _LocalPort;

        private CysabexStudioTcpServerClass _TcpServer;
        private SelnoRex_NetRelay_TcpClient_Class _TcpClient;
        private bool _IsControl = false;
        private bool _IsClosed = false;
        private int _Quality = 50;
        private AutoResetEvent _DataBack = new AutoResetEvent(false);

        public RemoteDesktopSenderClass()
        {
            _LocalPort = CysabexStudioNetTools.GetNetNullPort();
            _TcpServer = new CysabexStudioTcpServerClass(_LocalPort);
            _TcpServer.OnReceive += new CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(OnReceive_Fun);
            _TcpServer.OnConnectClose += new CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(OnConnectClose_Fun);
            _TcpServer.StartService();
        }

        /// <summary>
        /// 通过中转服务器连接
        /// </summary>
        public bool ConnectToServer(string serverip, string cmdid)
        {
            _TcpClient = new SelnoRex_NetRelay_TcpClient_Class();
            if (!_TcpClient.ConnectToServer(serverip, 9670, cmdid))
            {
                _TcpClient = null;
                return false;
            }
            _TcpClient.OnReceive += new SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(OnReceive_Fun);
            _TcpClient.OnConnectClose += new SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(OnConnectClose_Fun);
            return true;
        }

        /// <summary>
        /// 开始发送屏幕
        /// </summary>
        public void StartScanScreen()
        {
            Thread t = new Thread(new ThreadStart(ScanScreen_Fun));
            t.IsBackground = true;
            t.Start();
        }

        private void ScanScreen_Fun()
        {
            while (!_IsClosed)
            {
                try
                {
                    CysabexRemoteDeskData sdc = RemoteScanScreen.GetChangeData(_Quality);
                    if (sdc == null)
                    {
                        Thread.Sleep(200);
                        continue;
                    }
                    SendData(new object[] { 0, sdc });
                    _DataBack.WaitOne(10000);
                }
                catch
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// 允许对方控制
        /// </summary>
        public void AcceptRemoteControl()
        {
            _IsControl = true;
            SendData(new object[] { 1, "" });
        }

        /// <summary>
        /// 取消对方控制
        /// </summary>
        public void NotRemoteControl()
        {
            _IsControl = false;
            SendData(new object[] { 2, "" });
        }

        private void SendData(object[] objs)
        {
            byte[] bytes = CysabexStudioClass.ObjectConvert.ObjectToBytes(objs);
            if (_TcpClient != null)
            {
                _TcpClient.SendData(bytes);
            }
            else
            {
                _TcpServer.SendDataToAll(bytes);
            }
        }

        private void OnReceive_Fun(object sender, byte[] recvbyte)
        {
            try
            {
                object[] objs = CysabexStudioClass.ObjectConvert.BytesToObject(recvbyte) as object[];
                if (objs == null)
                {
                    return;
                }
                switch (objs[0].ToString())
                {
                    case "6":
                        _DataBack.Set();
                        break;
                    case "3":
                        if (_IsControl)
                        {
                            CysabexRemoteMouseClass m = (CysabexRemoteMouseClass)objs[1];
                            Stubs.ScreenDevice.MouseEvent(m._MouseType, m._MouseLocation);
                        }
                        break;
                    case "4":
                        if (_IsControl)
                        {
                            CysabexRemoteKeysClass k = (CysabexRemoteKeysClass)objs[1];
                            Stubs.ScreenDevice.KeyEvent(k._KeyCode, k._KeyType == KeyBoardType.Key_Down);
                        }
                        break;
                    case "5":
                        IClose();
                        break;
                    case "7":
                        _Quality = Convert.ToInt32(objs[1]);
                        RemoteScanScreen.Clear();
                        break;
                }
            }
            catch
            {
            }
        }

        private void OnConnectClose_Fun(object sender, EventArgs e)
        {
            IClose();
        }

        /// <summary>
        /// 结束，不通知对方
        /// </summary>
        public void IClose()
        {
            if (_IsClosed)
            {
                return;
            }
            _IsClosed = true;
            _IsControl = false;
            _DataBack.Set();
            try
            {
                _TcpServer.CloseService();
                if (_TcpClient != null)
                {
                    _TcpClient.Close();
                }
            }
            catch
            {
            }
            if (OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }

        /// <summary>
        /// 通知对方后结束
        /// </summary>
        public void Close()
        {
            try
            {
                SendData(new object[] { 5, "" });
                Thread.Sleep(500);
            }
            catch
            {
            }
            IClose();
        }
    }

    /// <summary>
    /// 屏幕数据：整屏尺寸与变化区域的位置、图像
    /// </summary>
    [Serializable]
    public class CysabexRemoteDeskData
    {
        public int ScreenWidth;
        public int ScreenHeigth;
        public int Left;
        public int Top;
        public byte[] ImageByte;
    }

    [Serializable]
    public class CysabexRemoteMouseClass
    {
        public Point _MouseLocation;
        public MouseEventType _MouseType;
    }

    [Serializable]
    public class CysabexRemoteKeysClass
    {
        public Keys _KeyCode;
        public KeyBoardType _KeyType;
    }

    public enum MouseEventType
    {
        MouseDoubleClick,
        MouseLeftDown,
        MouseRightDown,
        MouseLeftUp,
        MouseRightUp,
        MouseMove
    }

    public enum KeyBoardType
    {
        Key_Down,
        Key_Up
    }

    /// <summary>
    /// 屏幕扫描：与上次发送的屏幕比较，取出变化的区域
    /// </summary>
    public static class RemoteScanScreen
    {
        private static Bitmap _LastScreen;

        /// <summary>
        /// 清除上次的屏幕，下次发送整屏
        /// </summary>
        public static void Clear()
        {
            lock (typeof(RemoteScanScreen))
            {
                _LastScreen = null;
            }
        }

        /// <summary>
        /// 变化区域的数据，没有变化时为 null
        /// </summary>
        public static CysabexRemoteDeskData GetChangeData(int quality)
        {
            lock (typeof(RemoteScanScreen))
            {
                Bitmap bmp = Stubs.ScreenDevice.Grab();
                Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                if (_LastScreen != null && _LastScreen.Size == bmp.Size)
                {
                    rc = GetChangeRect(_LastScreen, bmp);
                }
                if (_LastScreen != null)
                {
                    _LastScreen.Dispose();
                }
                _LastScreen = bmp;
                if (rc.IsEmpty)
                {
                    return null;
                }
                CysabexRemoteDeskData sdc = new CysabexRemoteDeskData();
                sdc.ScreenWidth = bmp.Width;
                sdc.ScreenHeigth = bmp.Height;
                sdc.Left = rc.Left;
                sdc.Top = rc.Top;
                using (Bitmap part = bmp.Clone(rc, bmp.PixelFormat))
                {
                    sdc.ImageByte = CysabexStudioClass.Drawing.ImageConvert.GetImageCompressByte(part, quality);
                }
                return sdc;
            }
        }

        private static Rectangle GetChangeRect(Bitmap a, Bitmap b)
        {
            int left = b.Width, top = b.Height, right = -1, bottom = -1;
            for (int y = 0; y < b.Height; y += 4)
            {
                for (int x = 0; x < b.Width; x += 4)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        left = Math.Min(left, x);
                        top = Math.Min(top, y);
                        right = Math.Max(right, x);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            if (right < 0)
            {
                return Rectangle.Empty;
            }
            return Rectangle.FromLTRB(left, top, Math.Min(b.Width, right + 4), Math.Min(b.Height, bottom + 4));
        }
    }
}
