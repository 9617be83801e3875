using System;
using System.Drawing;
using System.Windows.Forms;
using BelreRio;

namespace SelnoRex
{
    /// <summary>
    /// 聊天窗口中的远程协助面板：对方请求协助时接受或拒绝，接受后显示对方屏幕并可控制
    /// </summary>
    public class RemoteDesktopPanel : UserControl
    {
        public delegate void OnAcceptEventArgsHandler(object sender, EventArgs e);
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);

        public event OnAcceptEventArgsHandler OnAccept;
        public event OnCloseEventArgsHandler OnClose;

        public MainHome MT;
        public CysabexUserTreeNode Stn;
        public bool _IsSelected;
        public string _P2pServerIpPort;
        public string _TempCommandID;
        public string _TempServerIP;

        private Label _State = new Label();
        private Panel _Buttons = new Panel();
        private LinkLabel _Accept = new LinkLabel();
        private LinkLabel _Refuse = new LinkLabel();
        private LinkLabel _Close = new LinkLabel();
        private RemoteDesktopControl _Desktop = new RemoteDesktopControl();

        public RemoteDesktopPanel()
        {
            _State.Dock = DockStyle.Top;
            _State.Height = 40;
            _Buttons.Dock = DockStyle.Top;
            _Buttons.Height = 24;
            _Accept.Text = "接受";
            _Accept.Location = new Point(4, 4);
            _Accept.AutoSize = true;
            _Accept.Click += new EventHandler(Accept_Click);
            _Refuse.Text = "拒绝";
            _Refuse.Location = new Point(50, 4);
            _Refuse.AutoSize = true;
            _Refuse.Click += new EventHandler(Refuse_Click);
            _Close.Text = "关闭";
            _Close.Location = new Point(96, 4);
            _Close.AutoSize = true;
            _Close.Click += new EventHandler(Close_Click);
            _Buttons.Controls.Add(_Accept);
            _Buttons.Controls.Add(_Refuse);
            _Buttons.Controls.Add(_Close);
            _Desktop.Dock = DockStyle.Fill;
            _Desktop.Visible = false;
            _Desktop.OnClose += new RemoteDesktopControl.OnCloseEventArgsHandler(Desktop_OnClose);
            Controls.Add(_Desktop);
            Controls.Add(_Buttons);
            Controls.Add(_State);
        }

        /// <summary>
        /// -1 对方请求远程协助，1 协助中
        /// </summary>
        public void SetState(int state)
        {
            _Accept.Visible = state == -1;
            _Refuse.Visible = state == -1;
            _Close.Visible = state != -1;
            _Desktop.Visible = state == 1;
            if (state == -1)
            {
                _State.Text = (Stn == null ? "" : Stn.Text) + " 请求远程协助";
            }
            else
            {
                _State.Text = "正在进行远程协助...";
            }
        }

        private void SendCmd(string cmd, object other)
        {
            SelnoRex_Msg_Sturct MSs = new SelnoRex_Msg_Sturct();
            MSs.Id = _TempCommandID;
            MSs.DataHead = "URRT";
            MSs.Detail = System.Text.Encoding.UTF8.GetBytes(cmd);
            MSs.UserNo = ClientStaticDataClass.UserNo;
            MSs.ToUserNo = Stn._UserNo;
            MSs.OtherData = other;
            MT.SendDataToUser(MSs, Stn);
        }

        /// <summary>
        /// 接受：先直接连接对方，不通再经中转服务器
        /// </summary>
        private void Accept_Click(object sender, EventArgs e)
        {
            if (_Desktop.ConnectToServerP2p(_P2pServerIpPort))
            {
                SendCmd("1", "1");
            }
            else if (_Desktop.ConnectToServer(_TempServerIP, _TempCommandID))
            {
                SendCmd("1", null);
            }
            else
            {
                Refuse_Click(null, null);
                return;
            }
            SetState(1);
            if (OnAccept != null)
            {
                OnAccept(this, new EventArgs());
            }
        }

        private void Refuse_Click(object sender, EventArgs e)
        {
            SendCmd("2", null);
            DoClose();
        }

        private void Close_Click(object sender, EventArgs e)
        {
            _Desktop.Close();
        }

        private void Desktop_OnClose(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Desktop_OnClose), sender, e);
                return;
            }
            DoClose();
        }

        private void DoClose()
        {
            SetState(-1);
            if (OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }

        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(_Close, 105);
        }
    }
}
