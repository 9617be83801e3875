/*
 * Shows a small borderless "waiting for reply" box while a shared-folder command is outstanding.
 * When the form loads, a background thread polls UserShareStaticClass.GetCallBackData for
 * _WaitCommandId every half second, at most 14 times (7 seconds). A reported success closes it
 * with DialogResult.OK. A failure or a timeout closes it with Cancel. _WaitCommandId must be set
 * before the form is shown, because polling starts on Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
namespace SelnoRex
{
    public class UserShare_Command_Wait : Form
    {
        /// <summary>
        /// 等待命令ID
        /// </summary>
        public string _WaitCommandId;
        public UserShare_Command_Wait()
        {
            InitializeComponent();
        }

        private void UserShare_Command_Wait_Load(object sender, EventArgs e)
        {
            // A background thread does not keep the process alive if the application exits while
            // the dialog is waiting.
            Thread mythread = new Thread(WaitCommand);
            mythread.IsBackground = true;
            mythread.Start();
            //假如选择的语言不是系统语言重新设置语言
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                SetLanguage();
        }
        /// <summary>
        /// 等待指令执行
        /// </summary>
        private void WaitCommand()
        {
            try
            {
                //最长扫面7秒钟
                for (int i = 0; i < 14; i++)
                {
                    // The sleep comes before the first poll, so even an instant reply takes at
                    // least 500 ms to close the dialog.
                    Thread.Sleep(500);
                    int rstate = UserShareStaticClass.GetCallBackData(_WaitCommandId);
                    switch (rstate)
                    {
                        // -1 means no outcome has arrived yet, so polling continues.
                        case -1: 
                            break;
                        case 0:
                            // DialogResult must be set on the UI thread, so the result is
                            // marshaled through Invoke.
                            this.Invoke(new MyDialogResult(MyDialogResult_Fun), DialogResult.Cancel);
                            return;
                        case 1:
                            this.Invoke(new MyDialogResult(MyDialogResult_Fun), DialogResult.OK);
                            return;
                    }
                }
                // After 14 empty polls the command counts as failed. An outcome arriving later
                // stays in the queue unread.
                this.Invoke(new MyDialogResult(MyDialogResult_Fun), DialogResult.Cancel);
            }
            catch
            {
                // If polling or Invoke throws, the form is closed without setting a result.
                this.Close();
            }
        }
        /// <summary>
        /// 关闭时返回结果的委托
        /// </summary>
        /// <param name="dr"></param>
        private delegate void MyDialogResult(DialogResult dr);
        /// <summary>
        /// 关闭时返回的结果
        /// </summary>
        /// <param name="dr"></param>
        private void MyDialogResult_Fun(DialogResult dr)
        {
            // Assigning DialogResult on a modally shown form closes it and becomes the return
            // value of ShowDialog.
            DialogResult = dr;
        }

        #region 窗体语言支持
        public void SetLanguage()
        {
            try
            {
                // Only label1 is translated, by passing it and its text entry number to
                // CysabexSetLanguage.
                CysabexSetLanguage.SetControlText(label1, 691);
            }
            catch { }
        }
        #endregion

        #region 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BririTo.CysabexColorProgressBar cysabexColorProgressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;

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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserShare_Command_Wait));
            this.cysabexColorProgressBar1 = new BririTo.CysabexColorProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cysabexColorProgressBar1
            // 
            this.cysabexColorProgressBar1.BackColor = System.Drawing.Color.White;
            this.cysabexColorProgressBar1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cysabexColorProgressBar1.Location = new System.Drawing.Point(11, 27);
            this.cysabexColorProgressBar1.MarqueeWidth = 6;
            this.cysabexColorProgressBar1.Maximum = ((ulong)(100ul));
            this.cysabexColorProgressBar1.Minimum = ((ulong)(0ul));
            this.cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            this.cysabexColorProgressBar1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexColorProgressBar1.CysabexProgressColor = System.Drawing.Color.White;
            this.cysabexColorProgressBar1.CysabexProgressImgae = ((System.Drawing.Image)(resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae")));
            this.cysabexColorProgressBar1.Size = new System.Drawing.Size(215, 10);
            this.cysabexColorProgressBar1.Step = ((ulong)(1ul));
            this.cysabexColorProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.cysabexColorProgressBar1.TabIndex = 1005;
            this.cysabexColorProgressBar1.Value = ((ulong)(9ul));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 1006;
            this.label1.Text = "等待对方回应...";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cysabexColorProgressBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(239, 49);
            this.panel1.TabIndex = 1007;
            // 
            // UserShare_Command_Wait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(239, 49);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserShare_Command_Wait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "UserShare_Command_Wait";
            this.Load += new System.EventHandler(this.UserShare_Command_Wait_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
