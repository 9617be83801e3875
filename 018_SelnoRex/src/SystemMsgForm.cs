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
    /// 系统消息窗口：列出本地保存的系统消息（SystemMsgTable），选中时显示内容
    /// </summary>
    public class SystemMsgForm : Form
    {
        public MainHome MT;
        private static SystemMsgForm _Opened;
        private ListView _List = new ListView();
        private TextBox _Detail = new TextBox();

        public SystemMsgForm()
        {
            Text = "系统消息";
            Size = new Size(460, 360);
            StartPosition = FormStartPosition.CenterScreen;
            _List.Dock = DockStyle.Top;
            _List.Height = 170;
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.Columns.Add("标题", 260);
            _List.Columns.Add("时间", 150);
            _List.SelectedIndexChanged += new EventHandler(List_SelectedIndexChanged);
            _Detail.Dock = DockStyle.Fill;
            _Detail.Multiline = true;
            _Detail.ReadOnly = true;
            _Detail.ScrollBars = ScrollBars.Vertical;
            Controls.Add(_Detail);
            Controls.Add(_List);
            Load += delegate { _Opened = this; LoadList(); };
            FormClosed += delegate { _Opened = null; };
        }

        /// <summary>
        /// 保存一条系统消息（标题、内容、发送人）并刷新已打开的窗口
        /// </summary>
        public static void AddSystemMsg(string title, string detail, string sender)
        {
            ClientUserDataBaseClass.SystemMsgAdd(Guid.NewGuid().ToString("N"), title, (sender == null || sender == "" ? "" : sender + ": ") + detail, DateTime.Now);
            ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.SystemMsg);
            if (_Opened != null && !_Opened.IsDisposed)
            {
                _Opened.LoadList();
            }
        }

        private void LoadList()
        {
            _List.Items.Clear();
            DataTable dt = ClientUserDataBaseClass.SystemMsgGetList();
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem li = new ListViewItem(new string[] { dr["SystemMsgTitle"].ToString(), dr["SystemMsgDateTime"].ToString() });
                li.Name = dr["SystemMsgId"].ToString();
                _List.Items.Add(li);
            }
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_List.SelectedItems.Count == 0)
            {
                return;
            }
            DataTable dt = ClientUserDataBaseClass.SystemMsgGetDetail(_List.SelectedItems[0].Name);
            _Detail.Text = dt != null && dt.Rows.Count > 0 ? dt.Rows[0]["SystemMsgDetail"].ToString() : "";
        }
    }
}
