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
    /// 查找用户（编号或姓名），双击查看资料，可添加为联系人
    /// </summary>
    public class FindUserForm : Form
    {
        public MainHome MT;
        private TextBox _Text = new TextBox();
        private ListView _List = new ListView();

        public FindUserForm()
        {
            Text = "查找联系人";
            Size = new Size(420, 360);
            StartPosition = FormStartPosition.CenterScreen;
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            _Text.Location = new Point(6, 5);
            _Text.Width = 300;
            Button find = new Button();
            find.Text = "查找";
            find.Location = new Point(312, 3);
            find.Click += new EventHandler(Find_Click);
            top.Controls.Add(_Text);
            top.Controls.Add(find);
            _List.Dock = DockStyle.Fill;
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.Columns.Add("编号", 120);
            _List.Columns.Add("姓名", 160);
            _List.DoubleClick += new EventHandler(List_DoubleClick);
            Controls.Add(_List);
            Controls.Add(top);
            AcceptButton = find;
            FormClosing += delegate(object s, FormClosingEventArgs e)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void Find_Click(object sender, EventArgs e)
        {
            _List.Items.Clear();
            if (_Text.Text.Trim() == "")
            {
                return;
            }
            DataTable dt = ClientServerDataClass.ClientSearchUserList(_Text.Text.Trim());
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem li = new ListViewItem(new string[] { dr["UserNo"].ToString(), dr["UserTName"].ToString() });
                li.Name = dr["UserNo"].ToString();
                _List.Items.Add(li);
            }
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (_List.SelectedItems.Count == 0)
            {
                return;
            }
            MT.ShowUserInfoWindows(_List.SelectedItems[0].Name);
        }
    }
}
