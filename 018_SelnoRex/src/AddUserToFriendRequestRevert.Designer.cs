namespace SelnoRex
{
    partial class AddUserToFriendRequestRevert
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUserToFriendRequestRevert));
            this.link_UserNo = new System.Windows.Forms.LinkLabel();
            this.labShowText = new System.Windows.Forms.Label();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.SuspendLayout();
            // 
            // link_UserNo
            // 
            this.link_UserNo.AutoSize = true;
            this.link_UserNo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserNo.Location = new System.Drawing.Point(9, 4);
            this.link_UserNo.Name = "link_UserNo";
            this.link_UserNo.Size = new System.Drawing.Size(43, 13);
            this.link_UserNo.TabIndex = 101;
            this.link_UserNo.TabStop = true;
            this.link_UserNo.Text = "用户名";
            // 
            // labShowText
            // 
            this.labShowText.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labShowText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labShowText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labShowText.Location = new System.Drawing.Point(12, 22);
            this.labShowText.Name = "labShowText";
            this.labShowText.Size = new System.Drawing.Size(271, 41);
            this.labShowText.TabIndex = 103;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(424, 78);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnCancel.Size = new System.Drawing.Size(78, 26);
            this.BtnCancel.TabIndex = 104;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(205, 68);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnOk.Size = new System.Drawing.Size(78, 24);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // AddUserToFriendRequestRevert
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(292, 96);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.labShowText);
            this.Controls.Add(this.link_UserNo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUserToFriendRequestRevert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AddUserToFriendRequestRevert_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel link_UserNo;
        private System.Windows.Forms.Label labShowText;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
    }
}
