namespace SigninClient
{
    partial class Signin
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
            this.labWorkGroup = new System.Windows.Forms.Label();
            this.labSigninType = new System.Windows.Forms.Label();
            this.labSigninTime = new System.Windows.Forms.Label();
            this.labSigninState = new System.Windows.Forms.Label();
            this.txtDetail = new System.Windows.Forms.TextBox();
            this.btnSignin = new System.Windows.Forms.Button();
            this.labResult = new System.Windows.Forms.Label();
            this.listRecord = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // labWorkGroup
            // 
            this.labWorkGroup.Location = new System.Drawing.Point(12, 12);
            this.labWorkGroup.Name = "labWorkGroup";
            this.labWorkGroup.Size = new System.Drawing.Size(240, 18);
            // 
            // labSigninType
            // 
            this.labSigninType.Location = new System.Drawing.Point(12, 34);
            this.labSigninType.Name = "labSigninType";
            this.labSigninType.Size = new System.Drawing.Size(240, 18);
            // 
            // labSigninTime
            // 
            this.labSigninTime.Location = new System.Drawing.Point(12, 56);
            this.labSigninTime.Name = "labSigninTime";
            this.labSigninTime.Size = new System.Drawing.Size(160, 18);
            // 
            // labSigninState
            // 
            this.labSigninState.Location = new System.Drawing.Point(180, 56);
            this.labSigninState.Name = "labSigninState";
            this.labSigninState.Size = new System.Drawing.Size(72, 18);
            // 
            // txtDetail
            // 
            this.txtDetail.Location = new System.Drawing.Point(12, 80);
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.Size = new System.Drawing.Size(240, 21);
            // 
            // btnSignin
            // 
            this.btnSignin.Enabled = false;
            this.btnSignin.Location = new System.Drawing.Point(12, 108);
            this.btnSignin.Name = "btnSignin";
            this.btnSignin.Size = new System.Drawing.Size(100, 28);
            this.btnSignin.Text = "打卡";
            this.btnSignin.Click += new System.EventHandler(this.btnSignin_Click);
            // 
            // labResult
            // 
            this.labResult.Location = new System.Drawing.Point(120, 114);
            this.labResult.Name = "labResult";
            this.labResult.Size = new System.Drawing.Size(132, 18);
            // 
            // listRecord
            // 
            this.listRecord.Columns.Add("班次", 70);
            this.listRecord.Columns.Add("状态", 50);
            this.listRecord.Columns.Add("上班", 120);
            this.listRecord.Columns.Add("下班", 120);
            this.listRecord.FullRowSelect = true;
            this.listRecord.Location = new System.Drawing.Point(12, 144);
            this.listRecord.Name = "listRecord";
            this.listRecord.Size = new System.Drawing.Size(240, 270);
            this.listRecord.View = System.Windows.Forms.View.Details;
            // 
            // Signin
            // 
            this.ClientSize = new System.Drawing.Size(264, 426);
            this.Controls.Add(this.labWorkGroup);
            this.Controls.Add(this.labSigninType);
            this.Controls.Add(this.labSigninTime);
            this.Controls.Add(this.labSigninState);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.btnSignin);
            this.Controls.Add(this.labResult);
            this.Controls.Add(this.listRecord);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Signin";
            this.Text = "打卡签到";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labWorkGroup;
        private System.Windows.Forms.Label labSigninType;
        private System.Windows.Forms.Label labSigninTime;
        private System.Windows.Forms.Label labSigninState;
        private System.Windows.Forms.TextBox txtDetail;
        private System.Windows.Forms.Button btnSignin;
        private System.Windows.Forms.Label labResult;
        private System.Windows.Forms.ListView listRecord;
    }
}
