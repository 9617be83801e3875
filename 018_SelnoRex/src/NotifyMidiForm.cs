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
    /// 右下角的公告提示：单击打开公告
    /// </summary>
    public class NotifyMidiForm : Form
    {
        public MainHome MT;
        public string _Id;
        public string _Title;
        private LinkLabel _Link = new LinkLabel();
        private System.Windows.Forms.Timer _CloseTimer = new System.Windows.Forms.Timer();

        public NotifyMidiForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(260, 110);
            Text = "公告";
            _Link.Dock = DockStyle.Fill;
            _Link.TextAlign = ContentAlignment.MiddleCenter;
            _Link.LinkClicked += new LinkLabelLinkClickedEventHandler(Link_LinkClicked);
            Controls.Add(_Link);
            _CloseTimer.Interval = 15000;
            _CloseTimer.Tick += delegate { _CloseTimer.Stop(); Close(); };
        }

        public void StartToShow(string title)
        {
            _Link.Text = title;
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(wa.Right - Width - 4, wa.Bottom - Height - 4);
            Show();
            _CloseTimer.Start();
        }

        private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NotifyNew n = new NotifyNew();
            n._Nid = _Id;
            n.MT = MT;
            n.StartPosition = FormStartPosition.CenterScreen;
            n.Show();
            Close();
        }
    }
}
