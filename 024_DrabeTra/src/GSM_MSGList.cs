using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace DrabeTra
{
    /// <summary>
    /// 短信记录：列出 GSM_Plugins_Class.GetAPPFolder 下按日期保存的收发记录
    /// </summary>
    public class GSM_MSGList : Form
    {
        private ListView listMsg;

        public GSM_MSGList()
        {
            this.listMsg = new ListView();
            this.SuspendLayout();
            this.listMsg.Dock = DockStyle.Fill;
            this.listMsg.FullRowSelect = true;
            this.listMsg.Name = "listMsg";
            this.listMsg.View = View.Details;
            this.listMsg.Columns.Add("时间", 130);
            this.listMsg.Columns.Add("发送者", 100);
            this.listMsg.Columns.Add("接收者", 100);
            this.listMsg.Columns.Add("内容", 300);
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.listMsg);
            this.Name = "GSM_MSGList";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "短信记录";
            this.Load += new EventHandler(this.GSM_MSGList_Load);
            this.ResumeLayout(false);
        }

        private void GSM_MSGList_Load(object sender, EventArgs e)
        {
            try
            {
                string[] files = Directory.GetFiles(GSM_Plugins_Class.GetAPPFolder, "*.xml", SearchOption.AllDirectories);
                Array.Sort(files);
                foreach (string file in files)
                {
                    DataTable dt = new DataTable();
                    dt.ReadXml(file);
                    foreach (DataRow dr in dt.Rows)
                    {
                        ListViewItem lvi = new ListViewItem(dr["DateTime"].ToString());
                        lvi.SubItems.Add(dr["UserNo"].ToString());
                        lvi.SubItems.Add(dr["ToUserNoName"].ToString() + "(" + dr["ToUserNo"].ToString() + ")");
                        lvi.SubItems.Add(dr["Detail"].ToString());
                        listMsg.Items.Add(lvi);
                    }
                    dt.Dispose();
                }
            }
            catch { }
        }
    }
}
