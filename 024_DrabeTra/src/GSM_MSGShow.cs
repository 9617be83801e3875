using System;
using System.Windows.Forms;

namespace DrabeTra
{
    /// <summary>
    /// 显示收到的手机短信
    /// </summary>
    public class GSM_MSGShow : Form
    {
        public GSM_Plugins_Class MTClass;
        private Label labFrom;
        private TextBox txtMsg;

        public GSM_MSGShow()
        {
            this.labFrom = new Label();
            this.txtMsg = new TextBox();
            this.SuspendLayout();
            this.labFrom.Dock = DockStyle.Top;
            this.labFrom.Name = "labFrom";
            this.labFrom.Size = new System.Drawing.Size(300, 24);
            this.txtMsg.Dock = DockStyle.Fill;
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ReadOnly = true;
            this.ClientSize = new System.Drawing.Size(300, 160);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.labFrom);
            this.Name = "GSM_MSGShow";
            this.Text = "手机短信";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 显示发信人（姓名(编号)）与短信内容
        /// </summary>
        public void SetMsg(string no, string name, string text)
        {
            this.labFrom.Text = name + "(" + no + ") " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            this.txtMsg.Text = text;
        }
    }
}
