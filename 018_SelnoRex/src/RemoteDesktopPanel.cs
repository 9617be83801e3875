using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 聊天窗口中的远程协助请求面板：显示状态，接受或关闭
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
        private Button _Accept = new Button();
        private Button _Close = new Button();

        public RemoteDesktopPanel()
        {
            _State.Dock = DockStyle.Top;
            _State.Height = 40;
            _Accept.Text = "接受";
            _Accept.Location = new Point(10, 50);
            _Accept.Click += delegate { if (OnAccept != null) { OnAccept(this, EventArgs.Empty); } };
            _Close.Text = "关闭";
            _Close.Location = new Point(95, 50);
            _Close.Click += delegate { if (OnClose != null) { OnClose(this, EventArgs.Empty); } };
            Controls.Add(_State);
            Controls.Add(_Accept);
            Controls.Add(_Close);
        }

        /// <summary>
        /// 0 对方请求远程协助，1 协助中，其它为已结束
        /// </summary>
        public void SetState(int state)
        {
            switch (state)
            {
                case 0:
                    _State.Text = (Stn == null ? "" : Stn.Text) + " 请求远程协助";
                    _Accept.Visible = true;
                    break;
                case 1:
                    _State.Text = "正在进行远程协助...";
                    _Accept.Visible = false;
                    break;
                default:
                    _State.Text = "远程协助已结束";
                    _Accept.Visible = false;
                    break;
            }
        }

        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(_Close, 105);
        }
    }
}
