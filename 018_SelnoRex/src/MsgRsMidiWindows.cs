using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 屏幕右下角的提示窗口（消息、上线、文件、系统消息），数秒后自动关闭
    /// </summary>
    public class MsgRsMidiWindows : Form
    {
        public MainHome MT;
        public CysabexUserTreeNode _Stn;
        private Timer _CloseTimer = new Timer();
        private FlowLayoutPanel _Items = new FlowLayoutPanel();

        public MsgRsMidiWindows()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(260, 130);
            _Items.Dock = DockStyle.Fill;
            _Items.FlowDirection = FlowDirection.TopDown;
            _Items.WrapContents = false;
            Controls.Add(_Items);
            _CloseTimer.Interval = 8000;
            _CloseTimer.Tick += delegate { _CloseTimer.Stop(); Close(); };
        }

        /// <summary>
        /// 加入一条提示
        /// </summary>
        public void AddShowItems(CysabexUserTreeNode stn, Image img, int msgType, string showText)
        {
            MsgRsItem item = new MsgRsItem();
            item.MT = MT;
            item._MsgType = msgType;
            item._SuTreeNode = stn;
            item._ShowText = showText;
            item._ShowImage = img;
            item.Width = _Items.ClientSize.Width - 6;
            Text = showText;
            _Items.Controls.Add(item);
        }

        /// <summary>
        /// 在工作区右下角显示，并开始计时关闭
        /// </summary>
        public void StartToShow()
        {
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(wa.Right - Width - 4, wa.Bottom - Height - 4);
            Show();
            _CloseTimer.Start();
        }
    }
}
