namespace DrabeTra
{
    partial class GSM_SendMSG
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtToUsers = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 20);
            this.label1.Text = "收件人:";
            // 
            // txtToUsers
            // 
            this.txtToUsers.Location = new System.Drawing.Point(64, 12);
            this.txtToUsers.Name = "txtToUsers";
            this.txtToUsers.ReadOnly = true;
            this.txtToUsers.Size = new System.Drawing.Size(240, 21);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(310, 11);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(60, 23);
            this.btnSelect.Text = "选择...";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // txtMsg
            // 
            this.txtMsg.Location = new System.Drawing.Point(12, 42);
            this.txtMsg.MaxLength = 500;
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.Size = new System.Drawing.Size(358, 150);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(295, 200);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.Text = "发送";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // GSM_SendMSG
            // 
            this.ClientSize = new System.Drawing.Size(382, 235);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtToUsers);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btnSend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "GSM_SendMSG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "发送手机短信";
            this.Load += new System.EventHandler(this.GSM_SendMSG_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtToUsers;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.TextBox txtMsg;
        private System.Windows.Forms.Button btnSend;
    }
}
