/*
 * Collects a short message for joining one group and registers the request with the server. It
 * then sends a notice so the group's administrators learn of the request. The target group id
 * arrives in the form's Name property, which the caller sets together with MT before showing the
 * dialog. The dialog closes with OK on success, or when the user already belongs to the group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BririTo;
using BelreRio;
using CysabexStudioClass;
using ObvoNo;
using PriteTix;
namespace SelnoRex
{
    public class MsgGroupAddRequestForm : System.Windows.Forms.Form
    {
        public MainHome MT;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRequestText;
        private System.Windows.Forms.Panel panel2;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;

        public MsgGroupAddRequestForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        private void MsgGroupAddRequestForm_Load(object sender, EventArgs e)
        {
            //设置语言
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }
        }

        /// <summary>
        /// The OK button's DialogResult is None, so the dialog stays open unless this handler sets
        /// a result. When the server call fails, a warning is shown and the user can retry or
        /// cancel.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Already a member, so nothing is sent.
            if (MT.msgGroupControl.GetMsgGroup(Name) != null)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            // The request text may be empty, and the box limits it to 50 characters.
            bool mmm = ClientServerDataClass.ClientMsgGroupAddRequest(Name, ClientStaticDataClass.UserNo, txtRequestText.Text);
            if (mmm == false)
            {
                string mess = "发送请求失败!";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    mess = CysabexSetLanguage.GetShowString(145);
                }
                Dialog.ShowMsgBox(mess, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //发送广播到群组管理员
            SelnoRex_Msg_Sturct sendBuf = new SelnoRex_Msg_Sturct();
            sendBuf.Id = Name;
            sendBuf.DataHead = "UGAQ";
            sendBuf.ToUserNo = "MsgGroup";
            sendBuf.UserNo = ClientStaticDataClass.UserNo;
            MT.SendDataToServer(sendBuf);

            this.DialogResult = DialogResult.OK;
        }

        private void txt_Serach_Enter(object sender, EventArgs e)
        {
            //设置输入法
            ClientStaticDataClass.SetIMEInput(sender);
        }

        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(label1, 717);
                CysabexSetLanguage.SetControlText(BtnOk, 271);
                CysabexSetLanguage.SetControlText(BtnCancel, 272);
            }
            catch
            {
            }
        }

        #region Windows 窗体设计器生成的代码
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
        /// 必需的设计器变量。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgGroupAddRequestForm));
            this.label1 = new System.Windows.Forms.Label();
            this.txtRequestText = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(7, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "请求信息:";
            // 
            // txtRequestText
            // 
            this.txtRequestText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRequestText.Location = new System.Drawing.Point(9, 22);
            this.txtRequestText.MaxLength = 50;
            this.txtRequestText.Multiline = true;
            this.txtRequestText.Name = "txtRequestText";
            this.txtRequestText.Size = new System.Drawing.Size(274, 78);
            this.txtRequestText.TabIndex = 2;
            this.txtRequestText.Enter += new System.EventHandler(this.txt_Serach_Enter);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 103);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(292, 33);
            this.panel2.TabIndex = 35;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(226, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.WinXP_Office2003;
            this.BtnCancel.Size = new System.Drawing.Size(58, 26);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(161, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.WinXP_Office2003;
            this.BtnOk.Size = new System.Drawing.Size(58, 26);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // MsgGroupAddRequestForm
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(292, 136);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtRequestText);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgGroupAddRequestForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "申请加入群组:";
            this.Load += new System.EventHandler(this.MsgGroupAddRequestForm_Load);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        
    }
}
