namespace DrabeTra
{
    partial class GSM_SelectUsers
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSM_SelectUsers));
            this.label6 = new System.Windows.Forms.Label();
            this.btn_AddAll = new System.Windows.Forms.Button();
            this.btn_RemoveAll = new System.Windows.Forms.Button();
            this.btn_RemoveOne = new System.Windows.Forms.Button();
            this.btn_AddOne = new System.Windows.Forms.Button();
            this.listSelectItems = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.listSearchUserList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.treeWorkGroupList = new System.Windows.Forms.TreeView();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(621, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 13);
            this.label6.TabIndex = 87;
            this.label6.Text = "已选择的联系人:";
            // 
            // btn_AddAll
            // 
            this.btn_AddAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddAll.Location = new System.Drawing.Point(575, 131);
            this.btn_AddAll.Name = "btn_AddAll";
            this.btn_AddAll.Size = new System.Drawing.Size(44, 23);
            this.btn_AddAll.TabIndex = 86;
            this.btn_AddAll.Text = ">>";
            this.btn_AddAll.UseVisualStyleBackColor = true;
            this.btn_AddAll.Click += new System.EventHandler(this.btn_AddAll_Click);
            // 
            // btn_RemoveAll
            // 
            this.btn_RemoveAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btn_RemoveAll.Location = new System.Drawing.Point(575, 227);
            this.btn_RemoveAll.Name = "btn_RemoveAll";
            this.btn_RemoveAll.Size = new System.Drawing.Size(44, 23);
            this.btn_RemoveAll.TabIndex = 85;
            this.btn_RemoveAll.Text = "<<";
            this.btn_RemoveAll.UseVisualStyleBackColor = true;
            this.btn_RemoveAll.Click += new System.EventHandler(this.btn_RemoveAll_Click);
            // 
            // btn_RemoveOne
            // 
            this.btn_RemoveOne.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btn_RemoveOne.Location = new System.Drawing.Point(575, 198);
            this.btn_RemoveOne.Name = "btn_RemoveOne";
            this.btn_RemoveOne.Size = new System.Drawing.Size(44, 23);
            this.btn_RemoveOne.TabIndex = 84;
            this.btn_RemoveOne.Text = "<";
            this.btn_RemoveOne.UseVisualStyleBackColor = true;
            this.btn_RemoveOne.Click += new System.EventHandler(this.btn_RemoveOne_Click);
            // 
            // btn_AddOne
            // 
            this.btn_AddOne.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btn_AddOne.Location = new System.Drawing.Point(575, 160);
            this.btn_AddOne.Name = "btn_AddOne";
            this.btn_AddOne.Size = new System.Drawing.Size(44, 23);
            this.btn_AddOne.TabIndex = 83;
            this.btn_AddOne.Text = ">";
            this.btn_AddOne.UseVisualStyleBackColor = true;
            this.btn_AddOne.Click += new System.EventHandler(this.btn_AddOne_Click);
            // 
            // listSelectItems
            // 
            this.listSelectItems.BackColor = System.Drawing.Color.White;
            this.listSelectItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listSelectItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6});
            this.listSelectItems.FullRowSelect = true;
            this.listSelectItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listSelectItems.HideSelection = false;
            this.listSelectItems.LargeImageList = this.imageList1;
            this.listSelectItems.Location = new System.Drawing.Point(624, 26);
            this.listSelectItems.Name = "listSelectItems";
            this.listSelectItems.Size = new System.Drawing.Size(152, 376);
            this.listSelectItems.SmallImageList = this.imageList1;
            this.listSelectItems.TabIndex = 82;
            this.listSelectItems.UseCompatibleStateImageBehavior = false;
            this.listSelectItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "用户";
            this.columnHeader6.Width = 130;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "user");
            this.imageList1.Images.SetKeyName(1, "workgroup");
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(624, 411);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 23);
            this.button1.TabIndex = 78;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listSearchUserList
            // 
            this.listSearchUserList.BackColor = System.Drawing.Color.White;
            this.listSearchUserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listSearchUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listSearchUserList.FullRowSelect = true;
            this.listSearchUserList.HideSelection = false;
            this.listSearchUserList.LargeImageList = this.imageList1;
            this.listSearchUserList.Location = new System.Drawing.Point(215, 8);
            this.listSearchUserList.Name = "listSearchUserList";
            this.listSearchUserList.Size = new System.Drawing.Size(354, 394);
            this.listSearchUserList.SmallImageList = this.imageList1;
            this.listSearchUserList.TabIndex = 81;
            this.listSearchUserList.UseCompatibleStateImageBehavior = false;
            this.listSearchUserList.View = System.Windows.Forms.View.Details;
            this.listSearchUserList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listSearchUserList_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "姓名";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "用户名";
            this.columnHeader2.Width = 110;
            // 
            // treeWorkGroupList
            // 
            this.treeWorkGroupList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeWorkGroupList.HideSelection = false;
            this.treeWorkGroupList.ImageIndex = 0;
            this.treeWorkGroupList.ImageList = this.imageList1;
            this.treeWorkGroupList.Location = new System.Drawing.Point(8, 8);
            this.treeWorkGroupList.Name = "treeWorkGroupList";
            this.treeWorkGroupList.SelectedImageIndex = 0;
            this.treeWorkGroupList.Size = new System.Drawing.Size(201, 394);
            this.treeWorkGroupList.TabIndex = 80;
            this.treeWorkGroupList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeWorkGroupList_AfterSelect);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(704, 411);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(72, 23);
            this.button2.TabIndex = 79;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(12, 416);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(242, 13);
            this.label1.TabIndex = 88;
            this.label1.Text = "提示: 未设置手机号码的用户无法收取短信。";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "手机";
            this.columnHeader3.Width = 120;
            // 
            // GSM_SelectUsers
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(784, 443);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_AddAll);
            this.Controls.Add(this.btn_RemoveAll);
            this.Controls.Add(this.btn_RemoveOne);
            this.Controls.Add(this.btn_AddOne);
            this.Controls.Add(this.listSelectItems);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listSearchUserList);
            this.Controls.Add(this.treeWorkGroupList);
            this.Controls.Add(this.button2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSM_SelectUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择用户";
            this.Load += new System.EventHandler(this.GSM_SelectUsers_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btn_AddAll;
        private System.Windows.Forms.Button btn_RemoveAll;
        private System.Windows.Forms.Button btn_RemoveOne;
        private System.Windows.Forms.Button btn_AddOne;
        private System.Windows.Forms.ListView listSelectItems;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListView listSearchUserList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TreeView treeWorkGroupList;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
    }
}
