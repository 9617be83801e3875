/*
 * Shows a small white notice that a received message must be signed, with the message time and two
 * clickable labels. On load it writes the time from _Smss into a label. When the selected language
 * is not simplified Chinese, it also swaps the label texts for language-table entries. Clicking
 * the sign label raises OnChecked with 1 and the cancel label raises it with 0. The owner must set
 * _Smss before the control loads and subscribe to OnChecked to act on the choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValriLin;
using BelreRio;

namespace SelnoRex
{
    public class UserCheckMsgControl : UserControl
    {


        public MainHome MT;

        public SelnoRex_UserMsg_Sturct _Smss;

        public CysabexUserTreeNode _Stn;
        private System.Windows.Forms.Label btn_Recv;
        private System.Windows.Forms.Label btn_Cancel;
        private System.Windows.Forms.Panel panl_ShowImage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components;

        public UserCheckMsgControl()
        {
            InitializeComponent();
        }

        private void UserCheckMsgControl_Load(object sender, EventArgs e)
        {
            // _Smss must be assigned before Load runs, or reading MsgDateTime fails here.
            label2.Text = _Smss.MsgDateTime;
            // The empty handler gives OnChecked a subscriber once the control has loaded, so the
            // click handlers can raise it without a null check.
            OnChecked += new OnCheckedEventArgsHandler(UserCheckMsgControl_OnChecked);

            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
        }

        public delegate void OnCheckedEventArgsHandler(object sender, int sendflag);

        public event OnCheckedEventArgsHandler OnChecked;

        void UserCheckMsgControl_OnChecked(object sender, int sendflag)
        {
        }

        private void btn_Recv_MouseClick(object sender, MouseEventArgs e)
        {

            // A sendflag of 1 means the user signed the message.
            OnChecked(this, 1);
        }

        private void btn_Cancel_MouseClick(object sender, MouseEventArgs e)
        {
            // A sendflag of 0 means the user cancelled.
            OnChecked(this, 0);
        }
        #region 设置本窗体语言
        /// <summary>
        /// 设置本窗体语言
        /// </summary>
        public void SetLanguage()
        {
            // Any lookup failure is swallowed, so the designer's Chinese texts stay in place.
            try
            {
                CysabexSetLanguage.SetControlText(label1, 546);
                CysabexSetLanguage.SetControlText(btn_Recv, 548);
                CysabexSetLanguage.SetControlText(btn_Cancel, 272);
            }
            catch { }
        }

        #endregion

        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserCheckMsgControl));
            this.btn_Recv = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Label();
            this.panl_ShowImage = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Recv
            // 
            this.btn_Recv.AutoSize = true;
            this.btn_Recv.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Recv.ForeColor = System.Drawing.Color.Blue;
            this.btn_Recv.Location = new System.Drawing.Point(8, 42);
            this.btn_Recv.Name = "btn_Recv";
            this.btn_Recv.Size = new System.Drawing.Size(31, 13);
            this.btn_Recv.TabIndex = 16;
            this.btn_Recv.Text = "签收";
            this.btn_Recv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Recv_MouseClick);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoSize = true;
            this.btn_Cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Cancel.ForeColor = System.Drawing.Color.Blue;
            this.btn_Cancel.Location = new System.Drawing.Point(54, 42);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(31, 13);
            this.btn_Cancel.TabIndex = 18;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Cancel_MouseClick);
            // 
            // panl_ShowImage
            // 
            this.panl_ShowImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panl_ShowImage.BackgroundImage")));
            this.panl_ShowImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panl_ShowImage.Location = new System.Drawing.Point(3, 5);
            this.panl_ShowImage.Name = "panl_ShowImage";
            this.panl_ShowImage.Size = new System.Drawing.Size(26, 26);
            this.panl_ShowImage.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "信息需要签收";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "时间:";
            // 
            // UserCheckMsgControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panl_ShowImage);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Recv);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "UserCheckMsgControl";
            this.Size = new System.Drawing.Size(181, 61);
            this.Load += new System.EventHandler(this.UserCheckMsgControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
