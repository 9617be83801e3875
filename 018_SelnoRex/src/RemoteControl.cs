using System;
using System.Text;
using System.Windows.Forms;

namespace SelnoRex
{
    public partial class RemoteControl : UserControl
    {

        public bool _IsSelected = false;
        public MainHome MT;
        public CysabexUserTreeNode Stn;
        public RemoteDesktopSenderClass _RemoteSender;
        public string _TempServerIP;
        public string _TempCommandID;
        private bool IsClose = false;


        public RemoteControl()
        {
            InitializeComponent();

        }

        private void RemoteControl_Load(object sender, EventArgs e)
        {
            this.OnClose += new OnCloseEventArgsHandler(RemoteControl_OnClose);
            this.Disposed += new EventHandler(RemoteControl_Disposed);
        }

        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);

        /// <summary>
        /// 当前控件关闭事件
        /// </summary>
        public event OnCloseEventArgsHandler OnClose;
        private void RemoteControl_OnClose(object sender, EventArgs e)
        {

        }

        private void RemoteControl_Disposed(object sender, EventArgs e)
        {
            if (_IsSelected)
            {
                try
                {

                    if (_RemoteSender != null)
                    {
                        _RemoteSender.Close();
                    }
                    else
                    {
                        CancelRequest();
                    }

                }
                catch
                {
                }
            }

        }

        public void SetType(int types)
        {
            lnkRemoteControl.Visible = false;
            linkStopControl.Visible = false;
            label1.Visible = false;
            lnkRemoteCloseConnect.Visible = false;
            btnCancel.Visible = false;

            switch (types)
            {
                case 0:
                    label1.Visible = true;
                    btnCancel.Visible = true;
                    break;
                case 2:
                    lnkRemoteControl.Visible = true;
                    linkStopControl.Visible = true;
                    lnkRemoteCloseConnect.Visible = true;
                    break;
            }

        }

        public int SendRemoteRequest()
        {
            if (_RemoteSender != null)
            {
                _RemoteSender.IClose();
            }

            _RemoteSender = new RemoteDesktopSenderClass();
            _RemoteSender.OnClose += new RemoteDesktopSenderClass.OnCloseEventArgsHandler(_RemoteSender_OnClose);
            lnkRemoteControl.Enabled = true;
            linkStopControl.Enabled = false;
            RemoteScanScreen.Clear();

            IsClose = false;

            string ServerIp = ClientServerDataClass.ClientGetMappinPortServerAddress();
            if (ServerIp == null)
            {
                return 0;
            }

            string id = Guid.NewGuid().ToString("N");
            BelreRio.SelnoRex_Msg_Sturct MSs = new BelreRio.SelnoRex_Msg_Sturct();
            MSs.Id = id;
            MSs.DataHead = "URRT";
            MSs.Detail = System.Text.Encoding.UTF8.GetBytes("0" + "\t"+ ServerIp);
            MSs.UserNo = ClientStaticDataClass.UserNo;
            MSs.ToUserNo = this.Stn._UserNo;
            MSs.OtherData = ClientStaticDataClass.LocalIpAddress+":"+_RemoteSender._LocalPort.ToString();
            this.MT.SendDataToUser(MSs, Stn);

            _TempServerIP = ServerIp;
            _TempCommandID = id;

            return 1;
        }

        private void btnCancel_MouseClick(object sender, MouseEventArgs e)
        {

            CancelRequest();

        }
        private void CancelRequest()
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct MSs = new BelreRio.SelnoRex_Msg_Sturct();
                MSs.Id = this._TempCommandID;
                MSs.DataHead = "URRT";
                MSs.Detail = System.Text.Encoding.UTF8.GetBytes("3");
                MSs.UserNo = ClientStaticDataClass.UserNo;
                MSs.ToUserNo = this.Stn._UserNo;
                this.MT.SendDataToUser(MSs, Stn);

            }
            catch
            {
            }

            this.DoCloseFun();
        }
        /// <summary>
        /// 激发关闭
        /// </summary>
        private void DoCloseFun()
        {
            try
            {
                if (IsClose)
                {
                    return;
                }

                IsClose = true;
                this.OnClose(this, new EventArgs());
            }
            catch
            {
            }

        }

        private void lnkRemoteCloseConnect_MouseClick(object sender, MouseEventArgs e)
        {

            try
            {
                if (_RemoteSender != null)
                {
                    _RemoteSender.Close();
                }

            }
            catch
            {
            }

        }


        public void StartRemote_P2p()
        {
            this._RemoteSender.StartScanScreen();
        }

        public void StartRemote(string other)
        {
            if (other == null)
            {
                if (!_RemoteSender.ConnectToServer(_TempServerIP, this._TempCommandID))
                {
                    _RemoteSender = null;
                    DoCloseFun();
                    return;
                }
            }

            _RemoteSender.StartScanScreen();
        }

        void _RemoteSender_OnClose(object sender, EventArgs e)
        {
            try
            {
                _RemoteSender = null;
            }
            catch
            {
            }

            DoCloseFun();
        }

        private void lnkRemoteControl_MouseClick(object sender, MouseEventArgs e)
        {
            this._RemoteSender.AcceptRemoteControl();
            lnkRemoteControl.Enabled = false;
            linkStopControl.Enabled = true;
        }

        private void linkStopControl_MouseClick(object sender, MouseEventArgs e)
        {
            this._RemoteSender.NotRemoteControl();
            lnkRemoteControl.Enabled = true;
            linkStopControl.Enabled = false;
        }
        public void SetLanguage()
        {

            CysabexSetLanguage.SetControlText(this.lnkRemoteControl, 338);
            CysabexSetLanguage.SetControlText(this.linkStopControl, 750);
            CysabexSetLanguage.SetControlText(this.lnkRemoteCloseConnect, 340);
            CysabexSetLanguage.SetControlText(this.btnCancel, 272);
            CysabexSetLanguage.SetControlText(this.label1, 751);

        }
    }
}
