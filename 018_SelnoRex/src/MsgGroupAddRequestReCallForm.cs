/*
 * Shows a message tied to a group join request. The caller fills MT, the user number, the detail
 * text and the group id before showing the form. On load, the title names the group if the main
 * window still holds it, the link shows the user number and the label shows the detail text.
 * Clicking the link opens that user's profile, either through the main window for a known contact
 * or through a standalone profile dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BririTo;
using CysabexStudioClass;
using ObvoNo;
using PriteTix;
using BelreRio;
namespace SelnoRex
{
    public class MsgGroupAddRequestReCallForm : System.Windows.Forms.Form
    {
        public MainHome MT;
        public string _UserNo;//加入群组的用户
        public string _Detail;//申请请求内容
        public string _MsgGroupId;//提出申请的群
        private System.ComponentModel.IContainer components;
        private BririTo.CysabexXPStyleButton BtnOk;
        private System.Windows.Forms.Label labShowText;
        private System.Windows.Forms.LinkLabel link_UserNo;
        private System.Windows.Forms.Label label1;

        public MsgGroupAddRequestReCallForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        private void MsgGroupAddRequestReCallForm_Load(object sender, EventArgs e)
        {
            // If the group is not found, the title is left as it is; the designer assigns none.
            CysabexMsgGroupTreeNode cysabexMsgGroupTreeNode = MT.msgGroupControl.GetMsgGroup(_MsgGroupId);
            if (cysabexMsgGroupTreeNode != null)
            {
                string text = "群组消息: " + cysabexMsgGroupTreeNode._MsgGroupName;
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    text = CysabexSetLanguage.GetShowString(436) + ": " + cysabexMsgGroupTreeNode._MsgGroupName;
                }
                this.Text = text;
            }

            link_UserNo.Text = _UserNo;
            labShowText.Text = _Detail;

            //设置语言
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }
        }

        private void link_UserNo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowUserInfo();
        }

        /// <summary>
        /// Looks the number up in the contact tree. A known contact gets the main window's profile
        /// view. Any other user gets a modal profile dialog keyed by the number in its Name and
        /// titled with a label plus the number, and that dialog is disposed once it closes.
        /// </summary>
        private void ShowUserInfo()
        {
            CysabexUserTreeNode myTrn = MT.FindTreeNode(_UserNo, 1);
            if (myTrn != null)
            {
                MT.ShowUserInfoWindows(myTrn);
            }
            else
            {
                //显示用户资料
                UserInfoForm_Shortcut myF = new UserInfoForm_Shortcut();
                string mess = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    mess = CysabexSetLanguage.GetShowString(481);
                }
                mess += ": ";
                myF.Text = mess + link_UserNo.Text;
                myF.MT = MT;
                myF.Name = _UserNo;
                myF.ShowDialog(this);
                myF.Dispose();
            }
        }

        /// <summary>
        /// The OK button is both the accept and the cancel button, so Enter, Escape or a click all
        /// close the form.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the caption label and the button are relabeled, so the group title set during load
        /// is kept. An exception stops relabeling silently.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(label1, 718);
                CysabexSetLanguage.SetControlText(BtnOk, 271);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgGroupAddRequestReCallForm));
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.labShowText = new System.Windows.Forms.Label();
            this.link_UserNo = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(204, 67);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.WinXP_Office2003;
            this.BtnOk.Size = new System.Drawing.Size(78, 24);
            this.BtnOk.TabIndex = 104;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // labShowText
            // 
            this.labShowText.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labShowText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labShowText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labShowText.Location = new System.Drawing.Point(11, 21);
            this.labShowText.Name = "labShowText";
            this.labShowText.Size = new System.Drawing.Size(271, 41);
            this.labShowText.TabIndex = 106;
            // 
            // link_UserNo
            // 
            this.link_UserNo.AutoSize = true;
            this.link_UserNo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserNo.Location = new System.Drawing.Point(85, 3);
            this.link_UserNo.Name = "link_UserNo";
            this.link_UserNo.Size = new System.Drawing.Size(43, 13);
            this.link_UserNo.TabIndex = 105;
            this.link_UserNo.TabStop = true;
            this.link_UserNo.Text = "用户名";
            this.link_UserNo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_UserNo_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 107;
            this.label1.Text = "群组管理员:";
            // 
            // MsgGroupAddRequestReCallForm
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnOk;
            this.ClientSize = new System.Drawing.Size(290, 94);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.labShowText);
            this.Controls.Add(this.link_UserNo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgGroupAddRequestReCallForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.MsgGroupAddRequestReCallForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
