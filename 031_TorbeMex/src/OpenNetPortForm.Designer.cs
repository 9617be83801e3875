namespace TorbeMex
{
    partial class OpenNetPortForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OpenNetPortForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(167, 52);
            this.Location = new System.Drawing.Point(-100, -100);
            this.Name = "OpenNetPortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "网络会议服务端";
            this.Load += new System.EventHandler(this.OpenNetPortForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
