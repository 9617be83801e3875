namespace MiviLix
{
    partial class RoomNetClassMeetingForm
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
            this.showMsgInfoBox = new System.Windows.Forms.RichTextBox();
            this.dataUserList = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataUserList)).BeginInit();
            this.SuspendLayout();
            // 
            // showMsgInfoBox
            // 
            this.showMsgInfoBox.BackColor = System.Drawing.Color.White;
            this.showMsgInfoBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showMsgInfoBox.Name = "showMsgInfoBox";
            this.showMsgInfoBox.ReadOnly = true;
            this.showMsgInfoBox.TabIndex = 0;
            // 
            // dataUserList
            // 
            this.dataUserList.AllowUserToAddRows = false;
            this.dataUserList.Dock = System.Windows.Forms.DockStyle.Right;
            this.dataUserList.Name = "dataUserList";
            this.dataUserList.ReadOnly = true;
            this.dataUserList.RowHeadersVisible = false;
            this.dataUserList.Size = new System.Drawing.Size(200, 400);
            this.dataUserList.TabIndex = 1;
            // 
            // RoomNetClassMeetingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.showMsgInfoBox);
            this.Controls.Add(this.dataUserList);
            this.Name = "RoomNetClassMeetingForm";
            this.Text = "网络会议系统";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RoomNetClassMeetingForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataUserList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox showMsgInfoBox;
        private System.Windows.Forms.DataGridView dataUserList;
    }
}
