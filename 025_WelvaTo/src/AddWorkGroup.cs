using System;
using System.Windows.Forms;
using CysabexStudioClass;

namespace WelvaTo
{
    /// <summary>
    /// 添加/修改部门：_WorkGroupId 为空时添加（上级为 PId，未指定时为登录部门），否则修改该部门
    /// </summary>
    public class AddWorkGroup : Form
    {
        public Remote_Manager_Client MT;
        public string PId;
        public string _WorkGroupId;
        public string _PWorkGroupId;
        public string _WorkGroupName;
        public int _WorkSortNum;
        public string _WorkGroupDetail;

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtWorkGroupName;
        private NumericUpDown numSortNum;
        private TextBox txtWorkGroupDetail;
        private Button btnOK;
        private Button btnCancel;

        public AddWorkGroup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtWorkGroupName = new TextBox();
            this.numSortNum = new NumericUpDown();
            this.txtWorkGroupDetail = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "部门名称:";
            this.label2.Location = new System.Drawing.Point(20, 55);
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Text = "排序:";
            this.label3.Location = new System.Drawing.Point(20, 87);
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Text = "备注:";
            this.txtWorkGroupName.Location = new System.Drawing.Point(85, 20);
            this.txtWorkGroupName.Name = "txtWorkGroupName";
            this.txtWorkGroupName.Size = new System.Drawing.Size(200, 21);
            this.numSortNum.Location = new System.Drawing.Point(85, 52);
            this.numSortNum.Maximum = 100000;
            this.numSortNum.Name = "numSortNum";
            this.numSortNum.Size = new System.Drawing.Size(80, 21);
            this.txtWorkGroupDetail.Location = new System.Drawing.Point(85, 84);
            this.txtWorkGroupDetail.Multiline = true;
            this.txtWorkGroupDetail.Name = "txtWorkGroupDetail";
            this.txtWorkGroupDetail.Size = new System.Drawing.Size(200, 60);
            this.btnOK.Location = new System.Drawing.Point(129, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(210, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 195);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.txtWorkGroupName, this.numSortNum, this.txtWorkGroupDetail, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddWorkGroup";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "部门";
            this.Load += new EventHandler(this.AddWorkGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddWorkGroup_Load(object sender, EventArgs e)
        {
            if (_WorkGroupId == null) return;
            this.Text = "修改部门";
            this.txtWorkGroupName.Text = _WorkGroupName;
            this.numSortNum.Value = _WorkSortNum;
            this.txtWorkGroupDetail.Text = _WorkGroupDetail;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = this.txtWorkGroupName.Text.Trim();
            if (name == "")
            {
                Dialog.ShowMsgBox("请输入部门名称!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool OK;
            if (_WorkGroupId == null)
            {
                OK = MT._RemoteManager.WorkGroupAdd(Guid.NewGuid().ToString("N"), PId ?? MT._WorkGroupId, name, this.txtWorkGroupDetail.Text, (int)this.numSortNum.Value);
            }
            else
            {
                OK = MT._RemoteManager.WorkGroupModify(_WorkGroupId, _PWorkGroupId, name, this.txtWorkGroupDetail.Text, (int)this.numSortNum.Value);
            }
            if (!OK)
            {
                Dialog.ShowMsgBox("保存失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
