namespace SelnoRex
{
    partial class MsgGroupAddRequestRecvForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgGroupAddRequestRecvForm));
            this.link_UserNo = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNoAcceptText = new System.Windows.Forms.TextBox();
            this.labZw = new System.Windows.Forms.Label();
            this.labSex = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.acceptrd = new System.Windows.Forms.RadioButton();
            this.txtAge = new System.Windows.Forms.Label();
            this.PicUserIcon = new System.Windows.Forms.PictureBox();
            this.labShowText = new System.Windows.Forms.Label();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicUserIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // link_UserNo
            // 
            this.link_UserNo.AutoSize = true;
            this.link_UserNo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserNo.Location = new System.Drawing.Point(54, 5);
            this.link_UserNo.Name = "link_UserNo";
            this.link_UserNo.Size = new System.Drawing.Size(43, 13);
            this.link_UserNo.TabIndex = 110;
            this.link_UserNo.TabStop = true;
            this.link_UserNo.Text = "用户名";
            this.link_UserNo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_UserNo_LinkClicked);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtNoAcceptText);
            this.panel3.Location = new System.Drawing.Point(0, 120);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(327, 57);
            this.panel3.TabIndex = 68;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 66;
            this.label1.Text = "拒绝理由:";
            // 
            // txtNoAcceptText
            // 
            this.txtNoAcceptText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNoAcceptText.ForeColor = System.Drawing.Color.Black;
            this.txtNoAcceptText.Location = new System.Drawing.Point(9, 25);
            this.txtNoAcceptText.MaxLength = 30;
            this.txtNoAcceptText.Name = "txtNoAcceptText";
            this.txtNoAcceptText.ReadOnly = true;
            this.txtNoAcceptText.Size = new System.Drawing.Size(308, 21);
            this.txtNoAcceptText.TabIndex = 3;
            this.txtNoAcceptText.Enter += new System.EventHandler(this.txtNoAcceptText_Enter);
            // 
            // labZw
            // 
            this.labZw.AutoSize = true;
            this.labZw.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labZw.Location = new System.Drawing.Point(216, 29);
            this.labZw.Name = "labZw";
            this.labZw.Size = new System.Drawing.Size(35, 13);
            this.labZw.TabIndex = 105;
            this.labZw.Text = "职位:";
            // 
            // labSex
            // 
            this.labSex.AutoSize = true;
            this.labSex.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labSex.Location = new System.Drawing.Point(54, 29);
            this.labSex.Name = "labSex";
            this.labSex.Size = new System.Drawing.Size(35, 13);
            this.labSex.TabIndex = 104;
            this.labSex.Text = "性别:";
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 178);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(331, 33);
            this.panel2.TabIndex = 106;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(241, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnCancel.Size = new System.Drawing.Size(78, 24);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(157, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnOk.Size = new System.Drawing.Size(78, 24);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.radioButton2.Location = new System.Drawing.Point(162, 97);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(49, 17);
            this.radioButton2.TabIndex = 103;
            this.radioButton2.Text = "拒绝";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // acceptrd
            // 
            this.acceptrd.AutoSize = true;
            this.acceptrd.Checked = true;
            this.acceptrd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.acceptrd.Location = new System.Drawing.Point(9, 97);
            this.acceptrd.Name = "acceptrd";
            this.acceptrd.Size = new System.Drawing.Size(73, 17);
            this.acceptrd.TabIndex = 102;
            this.acceptrd.TabStop = true;
            this.acceptrd.Text = "同意加入";
            this.acceptrd.UseVisualStyleBackColor = true;
            this.acceptrd.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // txtAge
            // 
            this.txtAge.AutoSize = true;
            this.txtAge.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtAge.Location = new System.Drawing.Point(129, 29);
            this.txtAge.Name = "txtAge";
            this.txtAge.Size = new System.Drawing.Size(35, 13);
            this.txtAge.TabIndex = 111;
            this.txtAge.Text = "年龄:";
            // 
            // PicUserIcon
            // 
            this.PicUserIcon.BackColor = System.Drawing.Color.White;
            this.PicUserIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PicUserIcon.Image = ((System.Drawing.Image)(resources.GetObject("PicUserIcon.Image")));
            this.PicUserIcon.Location = new System.Drawing.Point(9, 4);
            this.PicUserIcon.Name = "PicUserIcon";
            this.PicUserIcon.Size = new System.Drawing.Size(38, 38);
            this.PicUserIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PicUserIcon.TabIndex = 108;
            this.PicUserIcon.TabStop = false;
            this.PicUserIcon.Tag = "0";
            // 
            // labShowText
            // 
            this.labShowText.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labShowText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labShowText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labShowText.Location = new System.Drawing.Point(9, 49);
            this.labShowText.Name = "labShowText";
            this.labShowText.Size = new System.Drawing.Size(310, 41);
            this.labShowText.TabIndex = 107;
            // 
            // MsgGroupAddRequestRecvForm
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(331, 211);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.link_UserNo);
            this.Controls.Add(this.labZw);
            this.Controls.Add(this.labSex);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.acceptrd);
            this.Controls.Add(this.txtAge);
            this.Controls.Add(this.PicUserIcon);
            this.Controls.Add(this.labShowText);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgGroupAddRequestRecvForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MsgGroupAddRequestRecvForm";
            this.Load += new System.EventHandler(this.MsgGroupAddRequestRecvForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MsgGroupAddRequestRecvForm_FormClosing);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PicUserIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel link_UserNo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtNoAcceptText;
        private System.Windows.Forms.Label labZw;
        private System.Windows.Forms.Label labSex;
        private System.Windows.Forms.Panel panel2;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton acceptrd;
        private System.Windows.Forms.Label txtAge;
        private System.Windows.Forms.PictureBox PicUserIcon;
        private System.Windows.Forms.Label labShowText;
    }
}
