namespace MiviLix
{
    partial class RoomNetMeetingFrom
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, so disposing it releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomNetMeetingFrom));
            this.showMsgInfoBox = new System.Windows.Forms.RichTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_Sound = new BririTo.CysabexImageFlatPanel();
            this.btn_UserSet = new BririTo.CysabexImageFlatPanel();
            this.btn_Exit = new BririTo.CysabexImageFlatPanel();
            this.btn_SendMsg = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.txtRoomDetail = new System.Windows.Forms.RichTextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtInputMsg = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.labTs = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_RemoveUser = new BririTo.CysabexImageFlatPanel();
            this.btn_OpenUserMsgForm = new BririTo.CysabexImageFlatPanel();
            this.btn_SendFile = new BririTo.CysabexImageFlatPanel();
            this.panl_userPanl = new System.Windows.Forms.Panel();
            this.dataUserList = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.UserId = new System.Windows.Forms.DataGridTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PlayId = new System.Windows.Forms.DataGridTextBoxColumn();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.myflashPlayer = new CysabexFlashObj();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panl_userPanl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myflashPlayer)).BeginInit();
            this.SuspendLayout();
            // 
            // showMsgInfoBox
            // 
            this.showMsgInfoBox.BackColor = System.Drawing.Color.White;
            this.showMsgInfoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.showMsgInfoBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showMsgInfoBox.Location = new System.Drawing.Point(1, 72);
            this.showMsgInfoBox.Name = "showMsgInfoBox";
            this.showMsgInfoBox.ReadOnly = true;
            this.showMsgInfoBox.Size = new System.Drawing.Size(171, 283);
            this.showMsgInfoBox.TabIndex = 1;
            this.showMsgInfoBox.TabStop = false;
            this.showMsgInfoBox.Text = "";
            this.showMsgInfoBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.showMsgInfoBox_LinkClicked);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("flowLayoutPanel1.BackgroundImage")));
            this.flowLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.flowLayoutPanel1.Controls.Add(this.btn_Sound);
            this.flowLayoutPanel1.Controls.Add(this.btn_UserSet);
            this.flowLayoutPanel1.Controls.Add(this.btn_Exit);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(880, 42);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btn_Sound
            // 
            this.btn_Sound.BackColor = System.Drawing.Color.Transparent;
            this.btn_Sound.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Sound.BackgroundImage")));
            this.btn_Sound.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Sound.Location = new System.Drawing.Point(6, 3);
            this.btn_Sound.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_Sound.Name = "btn_Sound";
            this.btn_Sound.CysabexBackImage = null;
            this.btn_Sound.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_Sound.Size = new System.Drawing.Size(36, 36);
            this.btn_Sound.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btn_Sound, "静音");
            this.btn_Sound.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Sound_MouseClick);
            // 
            // btn_UserSet
            // 
            this.btn_UserSet.BackColor = System.Drawing.Color.Transparent;
            this.btn_UserSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_UserSet.BackgroundImage")));
            this.btn_UserSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_UserSet.Location = new System.Drawing.Point(48, 3);
            this.btn_UserSet.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_UserSet.Name = "btn_UserSet";
            this.btn_UserSet.CysabexBackImage = null;
            this.btn_UserSet.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_UserSet.Size = new System.Drawing.Size(36, 36);
            this.btn_UserSet.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btn_UserSet, "与会人员");
            this.btn_UserSet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_UserSet_MouseClick);
            // 
            // btn_Exit
            // 
            this.btn_Exit.BackColor = System.Drawing.Color.Transparent;
            this.btn_Exit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Exit.BackgroundImage")));
            this.btn_Exit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Exit.Location = new System.Drawing.Point(90, 3);
            this.btn_Exit.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.CysabexBackImage = null;
            this.btn_Exit.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_Exit.Size = new System.Drawing.Size(36, 36);
            this.btn_Exit.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btn_Exit, "退出");
            this.btn_Exit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Exit_MouseClick);
            // 
            // btn_SendMsg
            // 
            this.btn_SendMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SendMsg.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SendMsg.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btn_SendMsg.Image = ((System.Drawing.Image)(resources.GetObject("btn_SendMsg.Image")));
            this.btn_SendMsg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_SendMsg.Location = new System.Drawing.Point(804, 4);
            this.btn_SendMsg.Name = "btn_SendMsg";
            this.btn_SendMsg.Size = new System.Drawing.Size(74, 26);
            this.btn_SendMsg.TabIndex = 4;
            this.btn_SendMsg.Text = "发送(&S)";
            this.btn_SendMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_SendMsg.UseVisualStyleBackColor = false;
            this.btn_SendMsg.Click += new System.EventHandler(this.btn_SendMsg_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.showMsgInfoBox);
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Controls.Add(this.txtRoomDetail);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.txtInputMsg);
            this.panel1.Controls.Add(this.panl_userPanl);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(573, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(308, 452);
            this.panel1.TabIndex = 5;
            // 
            // panel9
            // 
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(1, 71);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(171, 1);
            this.panel9.TabIndex = 10;
            // 
            // txtRoomDetail
            // 
            this.txtRoomDetail.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtRoomDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRoomDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtRoomDetail.Location = new System.Drawing.Point(1, 0);
            this.txtRoomDetail.Name = "txtRoomDetail";
            this.txtRoomDetail.ReadOnly = true;
            this.txtRoomDetail.Size = new System.Drawing.Size(171, 71);
            this.txtRoomDetail.TabIndex = 0;
            this.txtRoomDetail.Text = "";
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(1, 355);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(171, 1);
            this.panel5.TabIndex = 6;
            // 
            // txtInputMsg
            // 
            this.txtInputMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInputMsg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtInputMsg.Location = new System.Drawing.Point(1, 356);
            this.txtInputMsg.MaxLength = 500;
            this.txtInputMsg.Name = "txtInputMsg";
            this.txtInputMsg.Size = new System.Drawing.Size(171, 96);
            this.txtInputMsg.TabIndex = 1;
            this.txtInputMsg.Text = "";
            this.txtInputMsg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputMsg_KeyDown);
            this.txtInputMsg.Enter += new System.EventHandler(this.txtInputMsg_Enter);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(1, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(880, 1);
            this.panel2.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.labTs);
            this.panel4.Controls.Add(this.btn_SendMsg);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(1, 496);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(880, 33);
            this.panel4.TabIndex = 5;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(880, 1);
            this.panel7.TabIndex = 7;
            // 
            // labTs
            // 
            this.labTs.AutoSize = true;
            this.labTs.BackColor = System.Drawing.Color.Transparent;
            this.labTs.Location = new System.Drawing.Point(4, 11);
            this.labTs.Name = "labTs";
            this.labTs.Size = new System.Drawing.Size(35, 12);
            this.labTs.TabIndex = 0;
            this.labTs.Text = "提示:";
            // 
            // panel11
            // 
            this.panel11.AutoScroll = true;
            this.panel11.Controls.Add(this.myflashPlayer);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(1, 44);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(572, 452);
            this.panel11.TabIndex = 10;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 500000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 10;
            // 
            // btn_RemoveUser
            // 
            this.btn_RemoveUser.BackColor = System.Drawing.Color.Transparent;
            this.btn_RemoveUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_RemoveUser.BackgroundImage")));
            this.btn_RemoveUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_RemoveUser.Location = new System.Drawing.Point(117, 2);
            this.btn_RemoveUser.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_RemoveUser.Name = "btn_RemoveUser";
            this.btn_RemoveUser.CysabexBackImage = null;
            this.btn_RemoveUser.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_RemoveUser.Size = new System.Drawing.Size(16, 16);
            this.btn_RemoveUser.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btn_RemoveUser, "移除当前用户");
            this.btn_RemoveUser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_RemoveUser_MouseClick);
            // 
            // btn_OpenUserMsgForm
            // 
            this.btn_OpenUserMsgForm.BackColor = System.Drawing.Color.Transparent;
            this.btn_OpenUserMsgForm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_OpenUserMsgForm.BackgroundImage")));
            this.btn_OpenUserMsgForm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_OpenUserMsgForm.Location = new System.Drawing.Point(79, 2);
            this.btn_OpenUserMsgForm.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_OpenUserMsgForm.Name = "btn_OpenUserMsgForm";
            this.btn_OpenUserMsgForm.CysabexBackImage = null;
            this.btn_OpenUserMsgForm.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_OpenUserMsgForm.Size = new System.Drawing.Size(16, 16);
            this.btn_OpenUserMsgForm.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btn_OpenUserMsgForm, "私聊");
            this.btn_OpenUserMsgForm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_OpenUserMsgForm_MouseClick);
            // 
            // btn_SendFile
            // 
            this.btn_SendFile.BackColor = System.Drawing.Color.Transparent;
            this.btn_SendFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SendFile.BackgroundImage")));
            this.btn_SendFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_SendFile.Location = new System.Drawing.Point(98, 2);
            this.btn_SendFile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_SendFile.Name = "btn_SendFile";
            this.btn_SendFile.CysabexBackImage = null;
            this.btn_SendFile.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_SendFile.Size = new System.Drawing.Size(16, 16);
            this.btn_SendFile.TabIndex = 15;
            this.toolTip1.SetToolTip(this.btn_SendFile, "发送文件");
            this.btn_SendFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_SendFile_MouseClick);
            // 
            // panl_userPanl
            // 
            this.panl_userPanl.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panl_userPanl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panl_userPanl.BackgroundImage")));
            this.panl_userPanl.Controls.Add(this.dataUserList);
            this.panl_userPanl.Controls.Add(this.panel10);
            this.panl_userPanl.Controls.Add(this.btn_SendFile);
            this.panl_userPanl.Controls.Add(this.btn_OpenUserMsgForm);
            this.panl_userPanl.Controls.Add(this.btn_RemoveUser);
            this.panl_userPanl.Controls.Add(this.label1);
            this.panl_userPanl.Controls.Add(this.panel8);
            this.panl_userPanl.Dock = System.Windows.Forms.DockStyle.Right;
            this.panl_userPanl.Location = new System.Drawing.Point(172, 0);
            this.panl_userPanl.Name = "panl_userPanl";
            this.panl_userPanl.Size = new System.Drawing.Size(136, 452);
            this.panl_userPanl.TabIndex = 8;
            this.panl_userPanl.Visible = false;
            // 
            // dataUserList
            // 
            this.dataUserList.BackgroundColor = System.Drawing.Color.White;
            this.dataUserList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataUserList.CaptionVisible = false;
            this.dataUserList.ColumnHeadersVisible = false;
            this.dataUserList.DataMember = "";
            this.dataUserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataUserList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataUserList.Location = new System.Drawing.Point(1, 21);
            this.dataUserList.Name = "dataUserList";
            this.dataUserList.ReadOnly = true;
            this.dataUserList.RowHeadersVisible = false;
            this.dataUserList.RowHeaderWidth = 0;
            this.dataUserList.Size = new System.Drawing.Size(135, 431);
            this.dataUserList.TabIndex = 14;
            this.dataUserList.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.dataUserList.DoubleClick += new System.EventHandler(this.dataUserList_DoubleClick);
            this.dataUserList.CurrentCellChanged += new System.EventHandler(this.dataUserList_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dataGridTableStyle1.ColumnHeadersVisible = false;
            this.dataGridTableStyle1.DataGrid = this.dataUserList;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.UserId,
            this.UserName,
            this.PlayId});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "_UserList";
            this.dataGridTableStyle1.ReadOnly = true;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            this.dataGridTableStyle1.RowHeaderWidth = 0;
            this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            // 
            // UserId
            // 
            this.UserId.Format = "";
            this.UserId.FormatInfo = null;
            this.UserId.MappingName = "UserId";
            this.UserId.NullText = "";
            this.UserId.ReadOnly = true;
            this.UserId.Width = 0;
            // 
            // UserName
            // 
            this.UserName.Format = "";
            this.UserName.FormatInfo = null;
            this.UserName.MappingName = "UserName";
            this.UserName.NullText = "";
            this.UserName.ReadOnly = true;
            this.UserName.Width = 120;
            // 
            // PlayId
            // 
            this.PlayId.Format = "";
            this.PlayId.FormatInfo = null;
            this.PlayId.MappingName = "UserPlayId";
            this.PlayId.NullText = "";
            this.PlayId.ReadOnly = true;
            this.PlayId.Width = 0;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.RoyalBlue;
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Location = new System.Drawing.Point(1, 20);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(135, 1);
            this.panel10.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(1, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(4);
            this.label1.Size = new System.Drawing.Size(135, 20);
            this.label1.TabIndex = 11;
            this.label1.Text = "与会人员:";
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1, 452);
            this.panel8.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 452);
            this.panel3.TabIndex = 11;
            // 
            // myflashPlayer
            // 
            this.myflashPlayer.Enabled = true;
            this.myflashPlayer.Location = new System.Drawing.Point(0, 0);
            this.myflashPlayer.Name = "myflashPlayer";
            this.myflashPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("myflashPlayer.OcxState")));
            this.myflashPlayer.Size = new System.Drawing.Size(960, 738);
            this.myflashPlayer.TabIndex = 0;
            // 
            // RoomNetMeetingFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(882, 530);
            this.Controls.Add(this.panel11);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "RoomNetMeetingFrom";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RoomNetMeetingFrom";
            this.Load += new System.EventHandler(this.RoomNetMeetingFrom_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RoomNetMeetingFrom_FormClosing);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panl_userPanl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataUserList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myflashPlayer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The Flash ActiveX host. Its initial state comes from the resource file, and its movie is
        /// loaded at run time in LoadFlash.
        /// </summary>
        private CysabexFlashObj myflashPlayer;
        private System.Windows.Forms.RichTextBox showMsgInfoBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btn_SendMsg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RichTextBox txtInputMsg;
        private System.Windows.Forms.Label labTs;
        private BririTo.CysabexImageFlatPanel btn_Exit;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.ToolTip toolTip1;
        private BririTo.CysabexImageFlatPanel btn_UserSet;
        private BririTo.CysabexImageFlatPanel btn_Sound;
        private System.Windows.Forms.Panel panl_userPanl;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox txtRoomDetail;
        private System.Windows.Forms.Panel panel9;
        private BririTo.CysabexImageFlatPanel btn_RemoveUser;
        private BririTo.CysabexImageFlatPanel btn_OpenUserMsgForm;
        /// <summary>
        /// A DataGrid bound to _UserPlayList. The row index from CurrentCell is used to read the
        /// selected user.
        /// </summary>
        private System.Windows.Forms.DataGrid dataUserList;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        /// <summary>
        /// UserId and PlayId have width 0, so only UserName shows. UserId must stay the first
        /// column because the handlers read column 0.
        /// </summary>
        private System.Windows.Forms.DataGridTextBoxColumn UserId;
        private System.Windows.Forms.DataGridTextBoxColumn UserName;
        private System.Windows.Forms.DataGridTextBoxColumn PlayId;
        private BririTo.CysabexImageFlatPanel btn_SendFile;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel3;
    }
}
