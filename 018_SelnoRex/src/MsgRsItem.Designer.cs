namespace SelnoRex
{
    partial class MsgRsItem
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lab_ShowText = new System.Windows.Forms.Label();
            this.btn_HL = new System.Windows.Forms.LinkLabel();
            this.p_b1 = new ObvoNo.WindowsTempPanl();
            this.p_b3 = new ObvoNo.WindowsTempPanl();
            this.p_b4 = new ObvoNo.WindowsTempPanl();
            this.p_b2 = new ObvoNo.WindowsTempPanl();
            this.pan_ShowImage = new ObvoNo.WindowsTempPanl();
            this.labShowMsgCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lab_ShowText
            // 
            this.lab_ShowText.AutoSize = true;
            this.lab_ShowText.BackColor = System.Drawing.Color.Transparent;
            this.lab_ShowText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lab_ShowText.Location = new System.Drawing.Point(26, 4);
            this.lab_ShowText.Name = "lab_ShowText";
            this.lab_ShowText.Size = new System.Drawing.Size(0, 13);
            this.lab_ShowText.TabIndex = 5;
            this.lab_ShowText.MouseLeave += new System.EventHandler(this.MsgRsItem_MouseLeave);
            this.lab_ShowText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MsgRsItem_MouseMove);
            this.lab_ShowText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MsgRsItem_MouseClick);
            // 
            // btn_HL
            // 
            this.btn_HL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_HL.AutoSize = true;
            this.btn_HL.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_HL.ForeColor = System.Drawing.Color.Blue;
            this.btn_HL.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.btn_HL.Location = new System.Drawing.Point(104, 4);
            this.btn_HL.Name = "btn_HL";
            this.btn_HL.Size = new System.Drawing.Size(31, 13);
            this.btn_HL.TabIndex = 6;
            this.btn_HL.Text = "忽略";
            this.btn_HL.Visible = false;
            this.btn_HL.MouseLeave += new System.EventHandler(this.MsgRsItem_MouseLeave);
            this.btn_HL.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MsgRsItem_MouseMove);
            this.btn_HL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_HL_MouseClick);
            // 
            // p_b1
            // 
            this.p_b1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.p_b1.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_b1.Enabled = false;
            this.p_b1.Location = new System.Drawing.Point(0, 1);
            this.p_b1.Name = "p_b1";
            this.p_b1.CysabexBackImage = null;
            this.p_b1.Size = new System.Drawing.Size(1, 19);
            this.p_b1.TabIndex = 4;
            this.p_b1.Visible = false;
            // 
            // p_b3
            // 
            this.p_b3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.p_b3.Dock = System.Windows.Forms.DockStyle.Right;
            this.p_b3.Enabled = false;
            this.p_b3.Location = new System.Drawing.Point(181, 1);
            this.p_b3.Name = "p_b3";
            this.p_b3.CysabexBackImage = null;
            this.p_b3.Size = new System.Drawing.Size(1, 19);
            this.p_b3.TabIndex = 3;
            this.p_b3.Visible = false;
            // 
            // p_b4
            // 
            this.p_b4.BackColor = System.Drawing.Color.CornflowerBlue;
            this.p_b4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_b4.Enabled = false;
            this.p_b4.Location = new System.Drawing.Point(0, 20);
            this.p_b4.Name = "p_b4";
            this.p_b4.CysabexBackImage = null;
            this.p_b4.Size = new System.Drawing.Size(182, 1);
            this.p_b4.TabIndex = 2;
            this.p_b4.Visible = false;
            // 
            // p_b2
            // 
            this.p_b2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.p_b2.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_b2.Enabled = false;
            this.p_b2.Location = new System.Drawing.Point(0, 0);
            this.p_b2.Name = "p_b2";
            this.p_b2.CysabexBackImage = null;
            this.p_b2.Size = new System.Drawing.Size(182, 1);
            this.p_b2.TabIndex = 1;
            this.p_b2.Visible = false;
            // 
            // pan_ShowImage
            // 
            this.pan_ShowImage.BackColor = System.Drawing.Color.Transparent;
            this.pan_ShowImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pan_ShowImage.Enabled = false;
            this.pan_ShowImage.Location = new System.Drawing.Point(5, 2);
            this.pan_ShowImage.Name = "pan_ShowImage";
            this.pan_ShowImage.CysabexBackImage = null;
            this.pan_ShowImage.Size = new System.Drawing.Size(16, 16);
            this.pan_ShowImage.TabIndex = 0;
            // 
            // labShowMsgCount
            // 
            this.labShowMsgCount.AutoSize = true;
            this.labShowMsgCount.BackColor = System.Drawing.Color.Transparent;
            this.labShowMsgCount.Enabled = false;
            this.labShowMsgCount.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labShowMsgCount.Location = new System.Drawing.Point(161, 3);
            this.labShowMsgCount.Name = "labShowMsgCount";
            this.labShowMsgCount.Size = new System.Drawing.Size(19, 18);
            this.labShowMsgCount.TabIndex = 7;
            this.labShowMsgCount.Text = "(1)";
            this.labShowMsgCount.UseCompatibleTextRendering = true;
            // 
            // MsgRsItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lab_ShowText);
            this.Controls.Add(this.p_b1);
            this.Controls.Add(this.p_b3);
            this.Controls.Add(this.p_b4);
            this.Controls.Add(this.p_b2);
            this.Controls.Add(this.pan_ShowImage);
            this.Controls.Add(this.btn_HL);
            this.Controls.Add(this.labShowMsgCount);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "MsgRsItem";
            this.Size = new System.Drawing.Size(182, 21);
            this.Load += new System.EventHandler(this.MsgRsItem_Load);
            this.MouseLeave += new System.EventHandler(this.MsgRsItem_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MsgRsItem_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MsgRsItem_MouseClick);
            this.SizeChanged += new System.EventHandler(this.MsgRsItem_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ObvoNo.WindowsTempPanl pan_ShowImage;
        private ObvoNo.WindowsTempPanl p_b2;
        private ObvoNo.WindowsTempPanl p_b4;
        private ObvoNo.WindowsTempPanl p_b3;
        private ObvoNo.WindowsTempPanl p_b1;
        private System.Windows.Forms.Label lab_ShowText;
        private System.Windows.Forms.LinkLabel btn_HL;
        private System.Windows.Forms.Label labShowMsgCount;
    }
}
