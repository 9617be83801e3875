namespace SelnoRex
{
    partial class RecordSoundControls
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordSoundControls));
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.radio_New = new System.Windows.Forms.RadioButton();
            this.radio_Old = new System.Windows.Forms.RadioButton();
            this.radio_Sended = new System.Windows.Forms.RadioButton();
            this.list_RecordList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.recordImages = new System.Windows.Forms.ImageList(this.components);
            this.btn_DelRecord = new BririTo.CysabexImageFlatPanel();
            this.btn_StopRecord = new BririTo.CysabexImageFlatPanel();
            this.tailpantitles = new BririTo.CysabexImagePanels();
            this.btn_PlayRecord = new BririTo.CysabexImageFlatPanel();
            this.btn_CloseTalkManager = new BririTo.CysabexImageFlatPanel();
            this.btn_Add = new BririTo.CysabexImageFlatPanel();
            this.flowLayoutPanel2.SuspendLayout();
            this.tailpantitles.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.radio_New);
            this.flowLayoutPanel2.Controls.Add(this.radio_Old);
            this.flowLayoutPanel2.Controls.Add(this.radio_Sended);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(114, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(283, 21);
            this.flowLayoutPanel2.TabIndex = 14;
            // 
            // radio_New
            // 
            this.radio_New.AutoSize = true;
            this.radio_New.BackColor = System.Drawing.Color.Transparent;
            this.radio_New.Checked = true;
            this.radio_New.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.radio_New.ForeColor = System.Drawing.Color.White;
            this.radio_New.Location = new System.Drawing.Point(3, 3);
            this.radio_New.Name = "radio_New";
            this.radio_New.Size = new System.Drawing.Size(61, 17);
            this.radio_New.TabIndex = 10;
            this.radio_New.TabStop = true;
            this.radio_New.Tag = "0";
            this.radio_New.Text = "新留言";
            this.radio_New.UseVisualStyleBackColor = false;
            this.radio_New.CheckedChanged += new System.EventHandler(this.radio_New_CheckedChanged);
            // 
            // radio_Old
            // 
            this.radio_Old.AutoSize = true;
            this.radio_Old.BackColor = System.Drawing.Color.Transparent;
            this.radio_Old.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.radio_Old.ForeColor = System.Drawing.Color.White;
            this.radio_Old.Location = new System.Drawing.Point(70, 3);
            this.radio_Old.Name = "radio_Old";
            this.radio_Old.Size = new System.Drawing.Size(61, 17);
            this.radio_Old.TabIndex = 10;
            this.radio_Old.Tag = "1";
            this.radio_Old.Text = "已查收";
            this.radio_Old.UseVisualStyleBackColor = false;
            this.radio_Old.CheckedChanged += new System.EventHandler(this.radio_New_CheckedChanged);
            // 
            // radio_Sended
            // 
            this.radio_Sended.AutoSize = true;
            this.radio_Sended.BackColor = System.Drawing.Color.Transparent;
            this.radio_Sended.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.radio_Sended.ForeColor = System.Drawing.Color.White;
            this.radio_Sended.Location = new System.Drawing.Point(137, 3);
            this.radio_Sended.Name = "radio_Sended";
            this.radio_Sended.Size = new System.Drawing.Size(61, 17);
            this.radio_Sended.TabIndex = 11;
            this.radio_Sended.Tag = "2";
            this.radio_Sended.Text = "已发送";
            this.radio_Sended.UseVisualStyleBackColor = false;
            this.radio_Sended.CheckedChanged += new System.EventHandler(this.radio_New_CheckedChanged);
            // 
            // list_RecordList
            // 
            this.list_RecordList.BackColor = System.Drawing.Color.White;
            this.list_RecordList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.list_RecordList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.list_RecordList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_RecordList.FullRowSelect = true;
            this.list_RecordList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.list_RecordList.HideSelection = false;
            this.list_RecordList.Location = new System.Drawing.Point(0, 22);
            this.list_RecordList.Name = "list_RecordList";
            this.list_RecordList.ShowGroups = false;
            this.list_RecordList.Size = new System.Drawing.Size(425, 240);
            this.list_RecordList.SmallImageList = this.recordImages;
            this.list_RecordList.TabIndex = 4;
            this.list_RecordList.UseCompatibleStateImageBehavior = false;
            this.list_RecordList.View = System.Windows.Forms.View.Details;
            this.list_RecordList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.list_RecordList_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "留言";
            this.columnHeader1.Width = 168;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "日期";
            this.columnHeader2.Width = 158;
            // 
            // recordImages
            // 
            this.recordImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("recordImages.ImageStream")));
            this.recordImages.TransparentColor = System.Drawing.Color.Transparent;
            this.recordImages.Images.SetKeyName(0, "record");
            // 
            // btn_DelRecord
            // 
            this.btn_DelRecord.BackColor = System.Drawing.Color.Transparent;
            this.btn_DelRecord.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_DelRecord.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_DelRecord.Location = new System.Drawing.Point(79, 2);
            this.btn_DelRecord.Name = "btn_DelRecord";
            this.btn_DelRecord.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("btn_DelRecord.CysabexBackImage")));
            this.btn_DelRecord.CysabexBorderColor = System.Drawing.Color.White;
            this.btn_DelRecord.Size = new System.Drawing.Size(19, 19);
            this.btn_DelRecord.TabIndex = 13;
            this.btn_DelRecord.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_DelRecord_MouseClick);
            // 
            // btn_StopRecord
            // 
            this.btn_StopRecord.BackColor = System.Drawing.Color.Transparent;
            this.btn_StopRecord.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_StopRecord.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_StopRecord.Location = new System.Drawing.Point(55, 2);
            this.btn_StopRecord.Name = "btn_StopRecord";
            this.btn_StopRecord.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("btn_StopRecord.CysabexBackImage")));
            this.btn_StopRecord.CysabexBorderColor = System.Drawing.Color.White;
            this.btn_StopRecord.Size = new System.Drawing.Size(19, 19);
            this.btn_StopRecord.TabIndex = 12;
            this.btn_StopRecord.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_StopRecord_MouseClick);
            // 
            // tailpantitles
            // 
            this.tailpantitles.Controls.Add(this.btn_Add);
            this.tailpantitles.Controls.Add(this.flowLayoutPanel2);
            this.tailpantitles.Controls.Add(this.btn_DelRecord);
            this.tailpantitles.Controls.Add(this.btn_StopRecord);
            this.tailpantitles.Controls.Add(this.btn_PlayRecord);
            this.tailpantitles.Controls.Add(this.btn_CloseTalkManager);
            this.tailpantitles.Dock = System.Windows.Forms.DockStyle.Top;
            this.tailpantitles.IsFull = false;
            this.tailpantitles.Location = new System.Drawing.Point(0, 0);
            this.tailpantitles.Name = "tailpantitles";
            this.tailpantitles.CysabexAutoSize = false;
            this.tailpantitles.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("tailpantitles.CysabexBackImage")));
            this.tailpantitles.Size = new System.Drawing.Size(425, 22);
            this.tailpantitles.TabIndex = 3;
            // 
            // btn_PlayRecord
            // 
            this.btn_PlayRecord.BackColor = System.Drawing.Color.Transparent;
            this.btn_PlayRecord.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_PlayRecord.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_PlayRecord.Location = new System.Drawing.Point(31, 2);
            this.btn_PlayRecord.Name = "btn_PlayRecord";
            this.btn_PlayRecord.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("btn_PlayRecord.CysabexBackImage")));
            this.btn_PlayRecord.CysabexBorderColor = System.Drawing.Color.White;
            this.btn_PlayRecord.Size = new System.Drawing.Size(19, 19);
            this.btn_PlayRecord.TabIndex = 11;
            this.btn_PlayRecord.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_PlayRecord_MouseClick);
            // 
            // btn_CloseTalkManager
            // 
            this.btn_CloseTalkManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CloseTalkManager.BackColor = System.Drawing.Color.Transparent;
            this.btn_CloseTalkManager.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_CloseTalkManager.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_CloseTalkManager.Location = new System.Drawing.Point(403, 2);
            this.btn_CloseTalkManager.Name = "btn_CloseTalkManager";
            this.btn_CloseTalkManager.Padding = new System.Windows.Forms.Padding(1);
            this.btn_CloseTalkManager.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("btn_CloseTalkManager.CysabexBackImage")));
            this.btn_CloseTalkManager.CysabexBorderColor = System.Drawing.Color.White;
            this.btn_CloseTalkManager.Size = new System.Drawing.Size(20, 19);
            this.btn_CloseTalkManager.TabIndex = 9;
            this.btn_CloseTalkManager.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_CloseTalkManager_MouseClick);
            // 
            // btn_Add
            // 
            this.btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.btn_Add.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_Add.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_Add.Location = new System.Drawing.Point(7, 2);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("btn_Add.CysabexBackImage")));
            this.btn_Add.CysabexBorderColor = System.Drawing.Color.White;
            this.btn_Add.Size = new System.Drawing.Size(19, 19);
            this.btn_Add.TabIndex = 15;
            this.btn_Add.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Add_MouseDown);
            // 
            // RecordSoundControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
            this.Controls.Add(this.list_RecordList);
            this.Controls.Add(this.tailpantitles);
            this.Name = "RecordSoundControls";
            this.Size = new System.Drawing.Size(425, 262);
            this.Load += new System.EventHandler(this.RecordSoundControls_Load);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tailpantitles.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.RadioButton radio_New;
        private System.Windows.Forms.RadioButton radio_Old;
        private System.Windows.Forms.ListView list_RecordList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private BririTo.CysabexImageFlatPanel btn_DelRecord;
        private BririTo.CysabexImageFlatPanel btn_StopRecord;
        private BririTo.CysabexImagePanels tailpantitles;
        private BririTo.CysabexImageFlatPanel btn_PlayRecord;
        private BririTo.CysabexImageFlatPanel btn_CloseTalkManager;
        private System.Windows.Forms.ImageList recordImages;
        private System.Windows.Forms.RadioButton radio_Sended;
        private BririTo.CysabexImageFlatPanel btn_Add;
    }
}
