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
    /// 公告列表：本人可见的公告，双击打开
    /// </summary>
    public class NotifyForm : Form
    {
        public MainHome MT;
        private ListView _List = new ListView();

        public NotifyForm()
        {
            Text = "公告";
            Size = new Size(480, 360);
            StartPosition = FormStartPosition.CenterScreen;
            _List.Dock = DockStyle.Fill;
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.Columns.Add("标题", 280);
            _List.Columns.Add("时间", 160);
            _List.DoubleClick += new EventHandler(List_DoubleClick);
            Controls.Add(_List);
            Load += delegate { LoadList(); };
        }

        private void LoadList()
        {
            // 0:用户,1:部门,2:公共；结束日期按日比较，取到明天
            for (int type = 0; type <= 2; type++)
            {
                DataTable dt = ClientServerDataClass.ClientNotifyGetList(ClientStaticDataClass.UserNo, "", type, DateTime.MinValue, DateTime.Now.AddDays(1));
                if (dt == null)
                {
                    continue;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    ListViewItem li = new ListViewItem(new string[] { dr["NotifyTitle"].ToString(), dr["NotifyDateTime"].ToString() });
                    li.Name = dr["NotifyId"].ToString();
                    _List.Items.Add(li);
                }
            }
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (_List.SelectedItems.Count == 0)
            {
                return;
            }
            NotifyNew n = new NotifyNew();
            n._Nid = _List.SelectedItems[0].Name;
            n.MT = MT;
            n.Show();
        }
    }
}
