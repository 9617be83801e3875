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
    /// 本人的共享目录：列出、添加、删除（本地 UserShareTable）
    /// </summary>
    public class UserShareFolderCenter : Form
    {
        public MainHome MT;
        private ListView _List = new ListView();
        private TextBox _Users = new TextBox();
        private CheckBox _Write = new CheckBox();

        public UserShareFolderCenter()
        {
            Text = "共享目录";
            Size = new Size(460, 320);
            StartPosition = FormStartPosition.CenterScreen;
            _List.Dock = DockStyle.Fill;
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.Columns.Add("名称", 140);
            _List.Columns.Add("目录", 200);
            _List.Columns.Add("用户", 80);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 32;
            Button add = new Button();
            add.Text = "添加...";
            add.Click += new EventHandler(Add_Click);
            Button del = new Button();
            del.Text = "删除";
            del.Click += new EventHandler(Del_Click);
            Label lu = new Label();
            lu.Text = "允许的用户(逗号分隔,空为所有人):";
            lu.AutoSize = true;
            _Users.Width = 90;
            _Write.Text = "可写";
            _Write.AutoSize = true;
            bar.Controls.Add(add);
            bar.Controls.Add(del);
            bar.Controls.Add(lu);
            bar.Controls.Add(_Users);
            bar.Controls.Add(_Write);
            Controls.Add(_List);
            Controls.Add(bar);
            Load += delegate { LoadList(); };
            FormClosing += delegate(object s, FormClosingEventArgs e)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void LoadList()
        {
            _List.Items.Clear();
            DataTable dt = ClientUserDataBaseClass.ShareGetList();
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem li = new ListViewItem(new string[] { dr["ShareFolderShowName"].ToString(), dr["ShareFolderPath"].ToString(), dr["ShareUsers"].ToString().Replace("\t", " ") });
                li.Name = dr["ShareId"].ToString();
                _List.Items.Add(li);
            }
        }

        private void Add_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            AddShare(fd.SelectedPath);
        }

        /// <summary>
        /// 添加共享目录：ShareUsers 为 "(用户编号)\t" 的列表（空为所有人），ShareType 1 为可写
        /// </summary>
        public void AddShare(string path)
        {
            string users = "";
            foreach (string u in _Users.Text.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                users += "(" + u + ")\t";
            }
            ClientUserDataBaseClass.ShareAdd(Guid.NewGuid().ToString("N"), Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar)), path, users, "", _Write.Checked ? 1 : 0);
            LoadList();
        }

        private void Del_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in _List.SelectedItems)
            {
                ClientUserDataBaseClass.ShareDelete(li.Name);
            }
            LoadList();
        }
    }
}
