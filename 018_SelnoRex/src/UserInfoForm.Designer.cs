namespace SelnoRex
{
    partial class UserInfoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoForm));
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.label17 = new System.Windows.Forms.Label();
            this.stUserGroupId = new BririTo.CysabexComboBox();
            this.txtUserRemark = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.txtUserDetail = new System.Windows.Forms.TextBox();
            this.btn_ModifyUserIcon = new System.Windows.Forms.LinkLabel();
            this.PicUserIcon = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel10 = new System.Windows.Forms.FlowLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.flowLayoutPanel9 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel8 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.txtUserNo = new System.Windows.Forms.TextBox();
            this.txtUsName = new System.Windows.Forms.TextBox();
            this.stUserSex = new BririTo.CysabexComboBox();
            this.txtUserMail = new System.Windows.Forms.TextBox();
            this.txtUserTel = new System.Windows.Forms.TextBox();
            this.txtMobile = new System.Windows.Forms.TextBox();
            this.txtUserZW = new System.Windows.Forms.TextBox();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.flowLayoutPanel11 = new System.Windows.Forms.FlowLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.txtUserWebSite = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel12 = new System.Windows.Forms.FlowLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.txtUserAddress = new System.Windows.Forms.TextBox();
            this.Panl_main = new System.Windows.Forms.FlowLayoutPanel();
            this.panl_UserInfo = new System.Windows.Forms.Panel();
            this.txtAge = new BririTo.CysabexComboBox();
            this.flowLayoutPanel18 = new System.Windows.Forms.FlowLayoutPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.btn_ModifyRemarkName = new System.Windows.Forms.LinkLabel();
            this.txtRemarkName = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel14 = new System.Windows.Forms.FlowLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.panl_UserPhoto = new System.Windows.Forms.Panel();
            this.flowLayoutPanel17 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_SelectPhoto = new System.Windows.Forms.Button();
            this.btn_UploadPhoto = new System.Windows.Forms.Button();
            this.btn_SavePhoto = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.picUserPhoto = new System.Windows.Forms.PictureBox();
            this.panl_UserPass = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel13 = new System.Windows.Forms.FlowLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.flowLayoutPanel15 = new System.Windows.Forms.FlowLayoutPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.flowLayoutPanel16 = new System.Windows.Forms.FlowLayoutPanel();
            this.label16 = new System.Windows.Forms.Label();
            this.btn_ModifyPassword = new BririTo.CysabexXPStyleButton();
            this.txt_ReNewPass = new System.Windows.Forms.TextBox();
            this.txt_NewPass = new System.Windows.Forms.TextBox();
            this.txt_OldPass = new System.Windows.Forms.TextBox();
            this.panl_UserSet = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_FriendGroup = new BririTo.CysabexXPStyleButton();
            this.com_FriendGroup = new BririTo.CysabexComboBox();
            this.cysabexXPStyleButton1 = new BririTo.CysabexXPStyleButton();
            this.chk_StopMessage = new System.Windows.Forms.CheckBox();
            this.chk_OnlinePrompt = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Refresh = new BririTo.CysabexXPStyleButton();
            this.link_UserInfo = new System.Windows.Forms.LinkLabel();
            this.link_UserPhoto = new System.Windows.Forms.LinkLabel();
            this.link_UserPass = new System.Windows.Forms.LinkLabel();
            this.panl_LeftBar = new System.Windows.Forms.FlowLayoutPanel();
            this.link_UserSet = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel7.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicUserIcon)).BeginInit();
            this.flowLayoutPanel10.SuspendLayout();
            this.flowLayoutPanel9.SuspendLayout();
            this.flowLayoutPanel8.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel11.SuspendLayout();
            this.flowLayoutPanel12.SuspendLayout();
            this.Panl_main.SuspendLayout();
            this.panl_UserInfo.SuspendLayout();
            this.flowLayoutPanel18.SuspendLayout();
            this.flowLayoutPanel14.SuspendLayout();
            this.panl_UserPhoto.SuspendLayout();
            this.flowLayoutPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).BeginInit();
            this.panl_UserPass.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel13.SuspendLayout();
            this.flowLayoutPanel15.SuspendLayout();
            this.flowLayoutPanel16.SuspendLayout();
            this.panl_UserSet.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panl_LeftBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel7
            // 
            this.flowLayoutPanel7.Controls.Add(this.label7);
            this.flowLayoutPanel7.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel7.Location = new System.Drawing.Point(3, 280);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel7.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel7.TabIndex = 68;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label7.Location = new System.Drawing.Point(19, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 34);
            this.label7.TabIndex = 34;
            this.label7.Text = "备注说明:";
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.label17);
            this.flowLayoutPanel6.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(3, 338);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel6.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel6.TabIndex = 67;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label17.Location = new System.Drawing.Point(14, 3);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(55, 34);
            this.label17.TabIndex = 25;
            this.label17.Text = "公司/部门:";
            // 
            // stUserGroupId
            // 
            this.stUserGroupId.BackColor = System.Drawing.Color.White;
            this.stUserGroupId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stUserGroupId.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stUserGroupId.Location = new System.Drawing.Point(76, 339);
            this.stUserGroupId.MyBorderColor = System.Drawing.Color.Black;
            this.stUserGroupId.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("stUserGroupId.MyButtonImage")));
            this.stUserGroupId.Name = "stUserGroupId";
            this.stUserGroupId.CysabexSN = "";
            this.stUserGroupId.Size = new System.Drawing.Size(350, 23);
            this.stUserGroupId.TabIndex = 14;
            // 
            // txtUserRemark
            // 
            this.txtUserRemark.BackColor = System.Drawing.Color.White;
            this.txtUserRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserRemark.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserRemark.Location = new System.Drawing.Point(76, 254);
            this.txtUserRemark.MaxLength = 200;
            this.txtUserRemark.Multiline = true;
            this.txtUserRemark.Name = "txtUserRemark";
            this.txtUserRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUserRemark.Size = new System.Drawing.Size(350, 78);
            this.txtUserRemark.TabIndex = 13;
            this.txtUserRemark.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.label5);
            this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(3, 201);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel5.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel5.TabIndex = 64;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label5.Location = new System.Drawing.Point(19, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 34);
            this.label5.TabIndex = 13;
            this.label5.Text = "个人说明:";
            // 
            // txtUserDetail
            // 
            this.txtUserDetail.BackColor = System.Drawing.Color.White;
            this.txtUserDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserDetail.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserDetail.Location = new System.Drawing.Point(76, 187);
            this.txtUserDetail.MaxLength = 200;
            this.txtUserDetail.Multiline = true;
            this.txtUserDetail.Name = "txtUserDetail";
            this.txtUserDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUserDetail.Size = new System.Drawing.Size(350, 59);
            this.txtUserDetail.TabIndex = 12;
            this.txtUserDetail.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // btn_ModifyUserIcon
            // 
            this.btn_ModifyUserIcon.AutoSize = true;
            this.btn_ModifyUserIcon.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_ModifyUserIcon.Location = new System.Drawing.Point(20, 82);
            this.btn_ModifyUserIcon.Name = "btn_ModifyUserIcon";
            this.btn_ModifyUserIcon.Size = new System.Drawing.Size(64, 17);
            this.btn_ModifyUserIcon.TabIndex = 13;
            this.btn_ModifyUserIcon.TabStop = true;
            this.btn_ModifyUserIcon.Text = "修改头像";
            this.btn_ModifyUserIcon.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_ModifyUserIcon_LinkClicked);
            // 
            // PicUserIcon
            // 
            this.PicUserIcon.BackColor = System.Drawing.Color.White;
            this.PicUserIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PicUserIcon.Location = new System.Drawing.Point(12, 6);
            this.PicUserIcon.Name = "PicUserIcon";
            this.PicUserIcon.Size = new System.Drawing.Size(72, 72);
            this.PicUserIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicUserIcon.TabIndex = 61;
            this.PicUserIcon.TabStop = false;
            this.PicUserIcon.Tag = "0";
            // 
            // flowLayoutPanel10
            // 
            this.flowLayoutPanel10.Controls.Add(this.label13);
            this.flowLayoutPanel10.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel10.Location = new System.Drawing.Point(216, 67);
            this.flowLayoutPanel10.Name = "flowLayoutPanel10";
            this.flowLayoutPanel10.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel10.Size = new System.Drawing.Size(60, 22);
            this.flowLayoutPanel10.TabIndex = 60;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label13.Location = new System.Drawing.Point(16, 3);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 17);
            this.label13.TabIndex = 24;
            this.label13.Text = "职位:";
            // 
            // flowLayoutPanel9
            // 
            this.flowLayoutPanel9.Controls.Add(this.label2);
            this.flowLayoutPanel9.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel9.Location = new System.Drawing.Point(216, 38);
            this.flowLayoutPanel9.Name = "flowLayoutPanel9";
            this.flowLayoutPanel9.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel9.Size = new System.Drawing.Size(60, 22);
            this.flowLayoutPanel9.TabIndex = 59;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.Location = new System.Drawing.Point(16, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 17);
            this.label2.TabIndex = 10;
            this.label2.Text = "性别:";
            // 
            // flowLayoutPanel8
            // 
            this.flowLayoutPanel8.Controls.Add(this.label1);
            this.flowLayoutPanel8.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel8.Location = new System.Drawing.Point(3, 38);
            this.flowLayoutPanel8.Name = "flowLayoutPanel8";
            this.flowLayoutPanel8.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel8.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel8.TabIndex = 58;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.Location = new System.Drawing.Point(28, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "姓名:";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.label4);
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(216, 98);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel4.Size = new System.Drawing.Size(60, 22);
            this.flowLayoutPanel4.TabIndex = 57;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label4.Location = new System.Drawing.Point(10, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 17);
            this.label4.TabIndex = 14;
            this.label4.Text = "E-Mail:";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.label6);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(3, 98);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel3.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel3.TabIndex = 56;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label6.Location = new System.Drawing.Point(28, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 17);
            this.label6.TabIndex = 24;
            this.label6.Text = "手机:";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.label3);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 68);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel2.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel2.TabIndex = 55;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.Location = new System.Drawing.Point(28, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 17);
            this.label3.TabIndex = 12;
            this.label3.Text = "电话:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label10);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 9);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel1.TabIndex = 54;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label10.Location = new System.Drawing.Point(14, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 17);
            this.label10.TabIndex = 35;
            this.label10.Text = "用户名:";
            // 
            // txtUserNo
            // 
            this.txtUserNo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUserNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserNo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserNo.Location = new System.Drawing.Point(76, 9);
            this.txtUserNo.MaxLength = 26;
            this.txtUserNo.Name = "txtUserNo";
            this.txtUserNo.ReadOnly = true;
            this.txtUserNo.Size = new System.Drawing.Size(139, 24);
            this.txtUserNo.TabIndex = 1;
            // 
            // txtUsName
            // 
            this.txtUsName.BackColor = System.Drawing.Color.White;
            this.txtUsName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUsName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUsName.Location = new System.Drawing.Point(75, 38);
            this.txtUsName.MaxLength = 30;
            this.txtUsName.Name = "txtUsName";
            this.txtUsName.Size = new System.Drawing.Size(140, 24);
            this.txtUsName.TabIndex = 3;
            this.txtUsName.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // stUserSex
            // 
            this.stUserSex.BackColor = System.Drawing.Color.White;
            this.stUserSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stUserSex.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stUserSex.Items.AddRange(new object[] {
            "保密",
            "男",
            "女"});
            this.stUserSex.Location = new System.Drawing.Point(276, 39);
            this.stUserSex.MyBorderColor = System.Drawing.Color.Black;
            this.stUserSex.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("stUserSex.MyButtonImage")));
            this.stUserSex.Name = "stUserSex";
            this.stUserSex.CysabexSN = "";
            this.stUserSex.Size = new System.Drawing.Size(150, 23);
            this.stUserSex.TabIndex = 4;
            this.stUserSex.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // txtUserMail
            // 
            this.txtUserMail.BackColor = System.Drawing.Color.White;
            this.txtUserMail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserMail.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserMail.Location = new System.Drawing.Point(277, 99);
            this.txtUserMail.MaxLength = 50;
            this.txtUserMail.Name = "txtUserMail";
            this.txtUserMail.Size = new System.Drawing.Size(149, 24);
            this.txtUserMail.TabIndex = 8;
            this.txtUserMail.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // txtUserTel
            // 
            this.txtUserTel.BackColor = System.Drawing.Color.White;
            this.txtUserTel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserTel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserTel.Location = new System.Drawing.Point(76, 68);
            this.txtUserTel.MaxLength = 50;
            this.txtUserTel.Name = "txtUserTel";
            this.txtUserTel.Size = new System.Drawing.Size(139, 24);
            this.txtUserTel.TabIndex = 5;
            this.txtUserTel.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // txtMobile
            // 
            this.txtMobile.BackColor = System.Drawing.Color.White;
            this.txtMobile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtMobile.Location = new System.Drawing.Point(76, 99);
            this.txtMobile.MaxLength = 20;
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(139, 24);
            this.txtMobile.TabIndex = 7;
            this.txtMobile.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // txtUserZW
            // 
            this.txtUserZW.BackColor = System.Drawing.Color.White;
            this.txtUserZW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserZW.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserZW.Location = new System.Drawing.Point(276, 68);
            this.txtUserZW.MaxLength = 20;
            this.txtUserZW.Name = "txtUserZW";
            this.txtUserZW.Size = new System.Drawing.Size(150, 24);
            this.txtUserZW.TabIndex = 6;
            this.txtUserZW.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(536, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnCancel.Size = new System.Drawing.Size(66, 24);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "关闭";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(454, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnOk.Size = new System.Drawing.Size(76, 24);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "保存";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // flowLayoutPanel11
            // 
            this.flowLayoutPanel11.Controls.Add(this.label8);
            this.flowLayoutPanel11.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel11.Location = new System.Drawing.Point(3, 126);
            this.flowLayoutPanel11.Name = "flowLayoutPanel11";
            this.flowLayoutPanel11.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel11.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel11.TabIndex = 70;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label8.Location = new System.Drawing.Point(19, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 34);
            this.label8.TabIndex = 14;
            this.label8.Text = "个人主页:";
            // 
            // txtUserWebSite
            // 
            this.txtUserWebSite.BackColor = System.Drawing.Color.White;
            this.txtUserWebSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserWebSite.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserWebSite.Location = new System.Drawing.Point(76, 128);
            this.txtUserWebSite.MaxLength = 50;
            this.txtUserWebSite.Name = "txtUserWebSite";
            this.txtUserWebSite.Size = new System.Drawing.Size(139, 24);
            this.txtUserWebSite.TabIndex = 9;
            this.txtUserWebSite.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // flowLayoutPanel12
            // 
            this.flowLayoutPanel12.Controls.Add(this.label9);
            this.flowLayoutPanel12.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel12.Location = new System.Drawing.Point(3, 156);
            this.flowLayoutPanel12.Name = "flowLayoutPanel12";
            this.flowLayoutPanel12.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel12.Size = new System.Drawing.Size(72, 22);
            this.flowLayoutPanel12.TabIndex = 72;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label9.Location = new System.Drawing.Point(28, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 17);
            this.label9.TabIndex = 14;
            this.label9.Text = "地址:";
            // 
            // txtUserAddress
            // 
            this.txtUserAddress.BackColor = System.Drawing.Color.White;
            this.txtUserAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserAddress.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserAddress.Location = new System.Drawing.Point(76, 158);
            this.txtUserAddress.MaxLength = 50;
            this.txtUserAddress.Name = "txtUserAddress";
            this.txtUserAddress.Size = new System.Drawing.Size(350, 24);
            this.txtUserAddress.TabIndex = 11;
            this.txtUserAddress.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // Panl_main
            // 
            this.Panl_main.AutoScroll = true;
            this.Panl_main.BackColor = System.Drawing.Color.White;
            this.Panl_main.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panl_main.Controls.Add(this.panl_UserInfo);
            this.Panl_main.Controls.Add(this.panl_UserPhoto);
            this.Panl_main.Controls.Add(this.panl_UserPass);
            this.Panl_main.Controls.Add(this.panl_UserSet);
            this.Panl_main.Location = new System.Drawing.Point(96, 5);
            this.Panl_main.Margin = new System.Windows.Forms.Padding(0);
            this.Panl_main.Name = "Panl_main";
            this.Panl_main.Size = new System.Drawing.Size(510, 373);
            this.Panl_main.TabIndex = 17;
            // 
            // panl_UserInfo
            // 
            this.panl_UserInfo.Controls.Add(this.txtAge);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel18);
            this.panl_UserInfo.Controls.Add(this.btn_ModifyRemarkName);
            this.panl_UserInfo.Controls.Add(this.txtRemarkName);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel14);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel12);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel1);
            this.panl_UserInfo.Controls.Add(this.txtUserAddress);
            this.panl_UserInfo.Controls.Add(this.txtUserZW);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel11);
            this.panl_UserInfo.Controls.Add(this.txtMobile);
            this.panl_UserInfo.Controls.Add(this.txtUserWebSite);
            this.panl_UserInfo.Controls.Add(this.txtUserTel);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel7);
            this.panl_UserInfo.Controls.Add(this.txtUserMail);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel6);
            this.panl_UserInfo.Controls.Add(this.stUserSex);
            this.panl_UserInfo.Controls.Add(this.stUserGroupId);
            this.panl_UserInfo.Controls.Add(this.txtUsName);
            this.panl_UserInfo.Controls.Add(this.txtUserRemark);
            this.panl_UserInfo.Controls.Add(this.txtUserNo);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel5);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel2);
            this.panl_UserInfo.Controls.Add(this.txtUserDetail);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel3);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel4);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel8);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel10);
            this.panl_UserInfo.Controls.Add(this.flowLayoutPanel9);
            this.panl_UserInfo.Location = new System.Drawing.Point(0, 0);
            this.panl_UserInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panl_UserInfo.Name = "panl_UserInfo";
            this.panl_UserInfo.Size = new System.Drawing.Size(488, 367);
            this.panl_UserInfo.TabIndex = 0;
            // 
            // txtAge
            // 
            this.txtAge.BackColor = System.Drawing.Color.White;
            this.txtAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtAge.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAge.Location = new System.Drawing.Point(277, 127);
            this.txtAge.MyBorderColor = System.Drawing.Color.Black;
            this.txtAge.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("txtAge.MyButtonImage")));
            this.txtAge.Name = "txtAge";
            this.txtAge.CysabexSN = "";
            this.txtAge.Size = new System.Drawing.Size(150, 23);
            this.txtAge.TabIndex = 10;
            this.txtAge.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // flowLayoutPanel18
            // 
            this.flowLayoutPanel18.Controls.Add(this.label18);
            this.flowLayoutPanel18.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel18.Location = new System.Drawing.Point(216, 126);
            this.flowLayoutPanel18.Name = "flowLayoutPanel18";
            this.flowLayoutPanel18.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel18.Size = new System.Drawing.Size(60, 22);
            this.flowLayoutPanel18.TabIndex = 77;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label18.Location = new System.Drawing.Point(16, 3);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 17);
            this.label18.TabIndex = 14;
            this.label18.Text = "年龄:";
            // 
            // btn_ModifyRemarkName
            // 
            this.btn_ModifyRemarkName.AutoSize = true;
            this.btn_ModifyRemarkName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_ModifyRemarkName.Location = new System.Drawing.Point(429, 13);
            this.btn_ModifyRemarkName.Name = "btn_ModifyRemarkName";
            this.btn_ModifyRemarkName.Size = new System.Drawing.Size(36, 17);
            this.btn_ModifyRemarkName.TabIndex = 75;
            this.btn_ModifyRemarkName.TabStop = true;
            this.btn_ModifyRemarkName.Text = "修改";
            this.btn_ModifyRemarkName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_ModifyRemarkName_LinkClicked);
            // 
            // txtRemarkName
            // 
            this.txtRemarkName.BackColor = System.Drawing.Color.MintCream;
            this.txtRemarkName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRemarkName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtRemarkName.Location = new System.Drawing.Point(276, 9);
            this.txtRemarkName.MaxLength = 30;
            this.txtRemarkName.Name = "txtRemarkName";
            this.txtRemarkName.Size = new System.Drawing.Size(151, 24);
            this.txtRemarkName.TabIndex = 2;
            this.txtRemarkName.Enter += new System.EventHandler(this.txtRemarkName_Enter);
            // 
            // flowLayoutPanel14
            // 
            this.flowLayoutPanel14.Controls.Add(this.label11);
            this.flowLayoutPanel14.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel14.Location = new System.Drawing.Point(216, 9);
            this.flowLayoutPanel14.Name = "flowLayoutPanel14";
            this.flowLayoutPanel14.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel14.Size = new System.Drawing.Size(60, 22);
            this.flowLayoutPanel14.TabIndex = 74;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label11.Location = new System.Drawing.Point(16, 3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 17);
            this.label11.TabIndex = 11;
            this.label11.Text = "备注:";
            // 
            // panl_UserPhoto
            // 
            this.panl_UserPhoto.Controls.Add(this.flowLayoutPanel17);
            this.panl_UserPhoto.Controls.Add(this.label12);
            this.panl_UserPhoto.Controls.Add(this.picUserPhoto);
            this.panl_UserPhoto.Location = new System.Drawing.Point(0, 367);
            this.panl_UserPhoto.Margin = new System.Windows.Forms.Padding(0);
            this.panl_UserPhoto.Name = "panl_UserPhoto";
            this.panl_UserPhoto.Size = new System.Drawing.Size(488, 296);
            this.panl_UserPhoto.TabIndex = 1;
            // 
            // flowLayoutPanel17
            // 
            this.flowLayoutPanel17.Controls.Add(this.btn_SelectPhoto);
            this.flowLayoutPanel17.Controls.Add(this.btn_UploadPhoto);
            this.flowLayoutPanel17.Controls.Add(this.btn_SavePhoto);
            this.flowLayoutPanel17.Location = new System.Drawing.Point(26, 209);
            this.flowLayoutPanel17.Name = "flowLayoutPanel17";
            this.flowLayoutPanel17.Size = new System.Drawing.Size(427, 36);
            this.flowLayoutPanel17.TabIndex = 24;
            // 
            // btn_SelectPhoto
            // 
            this.btn_SelectPhoto.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_SelectPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_SelectPhoto.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_SelectPhoto.Location = new System.Drawing.Point(3, 3);
            this.btn_SelectPhoto.Name = "btn_SelectPhoto";
            this.btn_SelectPhoto.Size = new System.Drawing.Size(99, 24);
            this.btn_SelectPhoto.TabIndex = 20;
            this.btn_SelectPhoto.Text = "选择本地图片";
            this.btn_SelectPhoto.UseVisualStyleBackColor = false;
            this.btn_SelectPhoto.Click += new System.EventHandler(this.btn_SelectPhoto_Click);
            // 
            // btn_UploadPhoto
            // 
            this.btn_UploadPhoto.BackColor = System.Drawing.Color.Linen;
            this.btn_UploadPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_UploadPhoto.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_UploadPhoto.Location = new System.Drawing.Point(108, 3);
            this.btn_UploadPhoto.Name = "btn_UploadPhoto";
            this.btn_UploadPhoto.Size = new System.Drawing.Size(55, 24);
            this.btn_UploadPhoto.TabIndex = 18;
            this.btn_UploadPhoto.Text = "上传";
            this.btn_UploadPhoto.UseVisualStyleBackColor = false;
            this.btn_UploadPhoto.Click += new System.EventHandler(this.btn_UploadPhoto_Click);
            // 
            // btn_SavePhoto
            // 
            this.btn_SavePhoto.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_SavePhoto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_SavePhoto.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_SavePhoto.Location = new System.Drawing.Point(169, 3);
            this.btn_SavePhoto.Name = "btn_SavePhoto";
            this.btn_SavePhoto.Size = new System.Drawing.Size(50, 24);
            this.btn_SavePhoto.TabIndex = 22;
            this.btn_SavePhoto.Text = "另存";
            this.btn_SavePhoto.UseVisualStyleBackColor = false;
            this.btn_SavePhoto.Visible = false;
            this.btn_SavePhoto.Click += new System.EventHandler(this.btn_SavePhoto_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(25, 191);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(312, 17);
            this.label12.TabIndex = 23;
            this.label12.Text = "建议:图片尺寸大小为:132*162，否则将会变形。";
            // 
            // picUserPhoto
            // 
            this.picUserPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picUserPhoto.Location = new System.Drawing.Point(26, 23);
            this.picUserPhoto.Name = "picUserPhoto";
            this.picUserPhoto.Size = new System.Drawing.Size(132, 162);
            this.picUserPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picUserPhoto.TabIndex = 21;
            this.picUserPhoto.TabStop = false;
            // 
            // panl_UserPass
            // 
            this.panl_UserPass.Controls.Add(this.groupBox2);
            this.panl_UserPass.Location = new System.Drawing.Point(0, 663);
            this.panl_UserPass.Margin = new System.Windows.Forms.Padding(0);
            this.panl_UserPass.Name = "panl_UserPass";
            this.panl_UserPass.Size = new System.Drawing.Size(488, 264);
            this.panl_UserPass.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.flowLayoutPanel13);
            this.groupBox2.Controls.Add(this.flowLayoutPanel15);
            this.groupBox2.Controls.Add(this.flowLayoutPanel16);
            this.groupBox2.Controls.Add(this.btn_ModifyPassword);
            this.groupBox2.Controls.Add(this.txt_ReNewPass);
            this.groupBox2.Controls.Add(this.txt_NewPass);
            this.groupBox2.Controls.Add(this.txt_OldPass);
            this.groupBox2.Location = new System.Drawing.Point(27, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(438, 166);
            this.groupBox2.TabIndex = 32;
            this.groupBox2.TabStop = false;
            // 
            // flowLayoutPanel13
            // 
            this.flowLayoutPanel13.Controls.Add(this.label14);
            this.flowLayoutPanel13.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel13.Location = new System.Drawing.Point(6, 61);
            this.flowLayoutPanel13.Name = "flowLayoutPanel13";
            this.flowLayoutPanel13.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel13.Size = new System.Drawing.Size(159, 22);
            this.flowLayoutPanel13.TabIndex = 39;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label14.Location = new System.Drawing.Point(101, 3);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 17);
            this.label14.TabIndex = 30;
            this.label14.Text = "新密码:";
            // 
            // flowLayoutPanel15
            // 
            this.flowLayoutPanel15.Controls.Add(this.label15);
            this.flowLayoutPanel15.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel15.Location = new System.Drawing.Point(6, 101);
            this.flowLayoutPanel15.Name = "flowLayoutPanel15";
            this.flowLayoutPanel15.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel15.Size = new System.Drawing.Size(159, 22);
            this.flowLayoutPanel15.TabIndex = 40;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label15.Location = new System.Drawing.Point(87, 3);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 17);
            this.label15.TabIndex = 29;
            this.label15.Text = "确认密码:";
            // 
            // flowLayoutPanel16
            // 
            this.flowLayoutPanel16.Controls.Add(this.label16);
            this.flowLayoutPanel16.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel16.Location = new System.Drawing.Point(6, 22);
            this.flowLayoutPanel16.Name = "flowLayoutPanel16";
            this.flowLayoutPanel16.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel16.Size = new System.Drawing.Size(159, 22);
            this.flowLayoutPanel16.TabIndex = 38;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label16.Location = new System.Drawing.Point(101, 3);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(55, 17);
            this.label16.TabIndex = 28;
            this.label16.Text = "原密码:";
            // 
            // btn_ModifyPassword
            // 
            this.btn_ModifyPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_ModifyPassword.DefaultScheme = true;
            this.btn_ModifyPassword.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_ModifyPassword.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_ModifyPassword.Hint = "";
            this.btn_ModifyPassword.Location = new System.Drawing.Point(235, 131);
            this.btn_ModifyPassword.Name = "btn_ModifyPassword";
            this.btn_ModifyPassword.Scheme = BririTo.CysabexXPStyleButton.Schemes.Silver;
            this.btn_ModifyPassword.Size = new System.Drawing.Size(89, 24);
            this.btn_ModifyPassword.TabIndex = 31;
            this.btn_ModifyPassword.Text = "确认修改";
            this.btn_ModifyPassword.Click += new System.EventHandler(this.btn_ModifyPassword_Click);
            // 
            // txt_ReNewPass
            // 
            this.txt_ReNewPass.BackColor = System.Drawing.Color.White;
            this.txt_ReNewPass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_ReNewPass.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_ReNewPass.Location = new System.Drawing.Point(168, 102);
            this.txt_ReNewPass.MaxLength = 20;
            this.txt_ReNewPass.Name = "txt_ReNewPass";
            this.txt_ReNewPass.PasswordChar = '*';
            this.txt_ReNewPass.Size = new System.Drawing.Size(156, 24);
            this.txt_ReNewPass.TabIndex = 27;
            // 
            // txt_NewPass
            // 
            this.txt_NewPass.BackColor = System.Drawing.Color.White;
            this.txt_NewPass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_NewPass.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_NewPass.Location = new System.Drawing.Point(168, 62);
            this.txt_NewPass.MaxLength = 20;
            this.txt_NewPass.Name = "txt_NewPass";
            this.txt_NewPass.PasswordChar = '*';
            this.txt_NewPass.Size = new System.Drawing.Size(156, 24);
            this.txt_NewPass.TabIndex = 26;
            // 
            // txt_OldPass
            // 
            this.txt_OldPass.BackColor = System.Drawing.Color.White;
            this.txt_OldPass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_OldPass.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_OldPass.Location = new System.Drawing.Point(168, 23);
            this.txt_OldPass.MaxLength = 20;
            this.txt_OldPass.Name = "txt_OldPass";
            this.txt_OldPass.PasswordChar = '*';
            this.txt_OldPass.Size = new System.Drawing.Size(156, 24);
            this.txt_OldPass.TabIndex = 25;
            // 
            // panl_UserSet
            // 
            this.panl_UserSet.Controls.Add(this.groupBox1);
            this.panl_UserSet.Controls.Add(this.cysabexXPStyleButton1);
            this.panl_UserSet.Controls.Add(this.chk_StopMessage);
            this.panl_UserSet.Controls.Add(this.chk_OnlinePrompt);
            this.panl_UserSet.Location = new System.Drawing.Point(0, 927);
            this.panl_UserSet.Margin = new System.Windows.Forms.Padding(0);
            this.panl_UserSet.Name = "panl_UserSet";
            this.panl_UserSet.Size = new System.Drawing.Size(488, 219);
            this.panl_UserSet.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_FriendGroup);
            this.groupBox1.Controls.Add(this.com_FriendGroup);
            this.groupBox1.Location = new System.Drawing.Point(25, 84);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(454, 83);
            this.groupBox1.TabIndex = 69;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "分组";
            // 
            // btn_FriendGroup
            // 
            this.btn_FriendGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_FriendGroup.DefaultScheme = true;
            this.btn_FriendGroup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_FriendGroup.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_FriendGroup.Hint = "";
            this.btn_FriendGroup.Location = new System.Drawing.Point(355, 46);
            this.btn_FriendGroup.Name = "btn_FriendGroup";
            this.btn_FriendGroup.Scheme = BririTo.CysabexXPStyleButton.Schemes.Silver;
            this.btn_FriendGroup.Size = new System.Drawing.Size(89, 24);
            this.btn_FriendGroup.TabIndex = 69;
            this.btn_FriendGroup.Text = "确认修改";
            this.btn_FriendGroup.Click += new System.EventHandler(this.btn_FriendGroup_Click);
            // 
            // com_FriendGroup
            // 
            this.com_FriendGroup.BackColor = System.Drawing.Color.White;
            this.com_FriendGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_FriendGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.com_FriendGroup.Location = new System.Drawing.Point(8, 20);
            this.com_FriendGroup.MyBorderColor = System.Drawing.Color.Black;
            this.com_FriendGroup.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("com_FriendGroup.MyButtonImage")));
            this.com_FriendGroup.Name = "com_FriendGroup";
            this.com_FriendGroup.CysabexSN = "";
            this.com_FriendGroup.Size = new System.Drawing.Size(436, 23);
            this.com_FriendGroup.TabIndex = 68;
            // 
            // cysabexXPStyleButton1
            // 
            this.cysabexXPStyleButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.cysabexXPStyleButton1.DefaultScheme = true;
            this.cysabexXPStyleButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cysabexXPStyleButton1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cysabexXPStyleButton1.Hint = "";
            this.cysabexXPStyleButton1.Location = new System.Drawing.Point(273, 10);
            this.cysabexXPStyleButton1.Name = "cysabexXPStyleButton1";
            this.cysabexXPStyleButton1.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.cysabexXPStyleButton1.Size = new System.Drawing.Size(206, 24);
            this.cysabexXPStyleButton1.TabIndex = 15;
            this.cysabexXPStyleButton1.Text = "将当前设置同步到服务器";
            this.cysabexXPStyleButton1.Click += new System.EventHandler(this.cysabexXPStyleButton1_Click);
            // 
            // chk_StopMessage
            // 
            this.chk_StopMessage.AutoSize = true;
            this.chk_StopMessage.Enabled = false;
            this.chk_StopMessage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chk_StopMessage.Location = new System.Drawing.Point(25, 48);
            this.chk_StopMessage.Name = "chk_StopMessage";
            this.chk_StopMessage.Size = new System.Drawing.Size(114, 21);
            this.chk_StopMessage.TabIndex = 1;
            this.chk_StopMessage.Text = "阻止用户消息";
            this.chk_StopMessage.UseVisualStyleBackColor = true;
            // 
            // chk_OnlinePrompt
            // 
            this.chk_OnlinePrompt.AutoSize = true;
            this.chk_OnlinePrompt.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chk_OnlinePrompt.Location = new System.Drawing.Point(25, 19);
            this.chk_OnlinePrompt.Name = "chk_OnlinePrompt";
            this.chk_OnlinePrompt.Size = new System.Drawing.Size(114, 21);
            this.chk_OnlinePrompt.TabIndex = 0;
            this.chk_OnlinePrompt.Text = "用户上线提醒";
            this.chk_OnlinePrompt.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.btn_Refresh);
            this.panel1.Controls.Add(this.BtnCancel);
            this.panel1.Controls.Add(this.BtnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 384);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(609, 33);
            this.panel1.TabIndex = 18;
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_Refresh.DefaultScheme = true;
            this.btn_Refresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_Refresh.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_Refresh.Hint = "";
            this.btn_Refresh.Location = new System.Drawing.Point(9, 5);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.btn_Refresh.Size = new System.Drawing.Size(76, 24);
            this.btn_Refresh.TabIndex = 16;
            this.btn_Refresh.Text = "刷新";
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // link_UserInfo
            // 
            this.link_UserInfo.BackColor = System.Drawing.Color.Transparent;
            this.link_UserInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserInfo.ForeColor = System.Drawing.Color.Blue;
            this.link_UserInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_UserInfo.LinkColor = System.Drawing.Color.Blue;
            this.link_UserInfo.Location = new System.Drawing.Point(1, 1);
            this.link_UserInfo.Margin = new System.Windows.Forms.Padding(1);
            this.link_UserInfo.Name = "link_UserInfo";
            this.link_UserInfo.Size = new System.Drawing.Size(90, 24);
            this.link_UserInfo.TabIndex = 19;
            this.link_UserInfo.Tag = "panl_UserInfo";
            this.link_UserInfo.Text = "用户信息";
            this.link_UserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.link_UserInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_UserInfo_MouseClick);
            // 
            // link_UserPhoto
            // 
            this.link_UserPhoto.BackColor = System.Drawing.Color.Transparent;
            this.link_UserPhoto.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserPhoto.ForeColor = System.Drawing.Color.Blue;
            this.link_UserPhoto.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_UserPhoto.Location = new System.Drawing.Point(1, 27);
            this.link_UserPhoto.Margin = new System.Windows.Forms.Padding(1);
            this.link_UserPhoto.Name = "link_UserPhoto";
            this.link_UserPhoto.Size = new System.Drawing.Size(90, 24);
            this.link_UserPhoto.TabIndex = 19;
            this.link_UserPhoto.Tag = "panl_UserPhoto";
            this.link_UserPhoto.Text = "用户形象";
            this.link_UserPhoto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.link_UserPhoto.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_UserInfo_MouseClick);
            // 
            // link_UserPass
            // 
            this.link_UserPass.BackColor = System.Drawing.Color.Transparent;
            this.link_UserPass.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserPass.ForeColor = System.Drawing.Color.Blue;
            this.link_UserPass.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_UserPass.Location = new System.Drawing.Point(1, 53);
            this.link_UserPass.Margin = new System.Windows.Forms.Padding(1);
            this.link_UserPass.Name = "link_UserPass";
            this.link_UserPass.Size = new System.Drawing.Size(90, 24);
            this.link_UserPass.TabIndex = 19;
            this.link_UserPass.Tag = "panl_UserPass";
            this.link_UserPass.Text = "修改密码";
            this.link_UserPass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.link_UserPass.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_UserInfo_MouseClick);
            // 
            // panl_LeftBar
            // 
            this.panl_LeftBar.BackColor = System.Drawing.Color.Transparent;
            this.panl_LeftBar.Controls.Add(this.link_UserInfo);
            this.panl_LeftBar.Controls.Add(this.link_UserPhoto);
            this.panl_LeftBar.Controls.Add(this.link_UserPass);
            this.panl_LeftBar.Controls.Add(this.link_UserSet);
            this.panl_LeftBar.Location = new System.Drawing.Point(2, 119);
            this.panl_LeftBar.Name = "panl_LeftBar";
            this.panl_LeftBar.Size = new System.Drawing.Size(92, 231);
            this.panl_LeftBar.TabIndex = 20;
            // 
            // link_UserSet
            // 
            this.link_UserSet.BackColor = System.Drawing.Color.Transparent;
            this.link_UserSet.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.link_UserSet.ForeColor = System.Drawing.Color.Blue;
            this.link_UserSet.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_UserSet.Location = new System.Drawing.Point(1, 79);
            this.link_UserSet.Margin = new System.Windows.Forms.Padding(1);
            this.link_UserSet.Name = "link_UserSet";
            this.link_UserSet.Size = new System.Drawing.Size(90, 24);
            this.link_UserSet.TabIndex = 20;
            this.link_UserSet.Tag = "panl_UserSet";
            this.link_UserSet.Text = "相关设置";
            this.link_UserSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.link_UserSet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_UserInfo_MouseClick);
            // 
            // UserInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(609, 417);
            this.Controls.Add(this.panl_LeftBar);
            this.Controls.Add(this.Panl_main);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PicUserIcon);
            this.Controls.Add(this.btn_ModifyUserIcon);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户资料";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserInfoForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserInfoForm_FormClosed);
            this.Load += new System.EventHandler(this.UserInfoForm_Load);
            this.flowLayoutPanel7.ResumeLayout(false);
            this.flowLayoutPanel7.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicUserIcon)).EndInit();
            this.flowLayoutPanel10.ResumeLayout(false);
            this.flowLayoutPanel10.PerformLayout();
            this.flowLayoutPanel9.ResumeLayout(false);
            this.flowLayoutPanel9.PerformLayout();
            this.flowLayoutPanel8.ResumeLayout(false);
            this.flowLayoutPanel8.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel11.ResumeLayout(false);
            this.flowLayoutPanel11.PerformLayout();
            this.flowLayoutPanel12.ResumeLayout(false);
            this.flowLayoutPanel12.PerformLayout();
            this.Panl_main.ResumeLayout(false);
            this.panl_UserInfo.ResumeLayout(false);
            this.panl_UserInfo.PerformLayout();
            this.flowLayoutPanel18.ResumeLayout(false);
            this.flowLayoutPanel18.PerformLayout();
            this.flowLayoutPanel14.ResumeLayout(false);
            this.flowLayoutPanel14.PerformLayout();
            this.panl_UserPhoto.ResumeLayout(false);
            this.panl_UserPhoto.PerformLayout();
            this.flowLayoutPanel17.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).EndInit();
            this.panl_UserPass.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel13.ResumeLayout(false);
            this.flowLayoutPanel13.PerformLayout();
            this.flowLayoutPanel15.ResumeLayout(false);
            this.flowLayoutPanel15.PerformLayout();
            this.flowLayoutPanel16.ResumeLayout(false);
            this.flowLayoutPanel16.PerformLayout();
            this.panl_UserSet.ResumeLayout(false);
            this.panl_UserSet.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panl_LeftBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private System.Windows.Forms.LinkLabel btn_ModifyUserIcon;
        private System.Windows.Forms.PictureBox PicUserIcon;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtUserNo;
        private System.Windows.Forms.TextBox txtUsName;
        private BririTo.CysabexComboBox stUserSex;
        private System.Windows.Forms.TextBox txtUserMail;
        private System.Windows.Forms.TextBox txtUserTel;
        private System.Windows.Forms.TextBox txtMobile;
        private System.Windows.Forms.TextBox txtUserZW;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtUserDetail;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.Label label17;
        private BririTo.CysabexComboBox stUserGroupId;
        private System.Windows.Forms.TextBox txtUserRemark;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel11;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtUserWebSite;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel12;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtUserAddress;
        private System.Windows.Forms.FlowLayoutPanel Panl_main;
        private System.Windows.Forms.Panel panl_UserInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel link_UserInfo;
        private System.Windows.Forms.LinkLabel link_UserPhoto;
        private System.Windows.Forms.LinkLabel link_UserPass;
        private System.Windows.Forms.TextBox txtRemarkName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.LinkLabel btn_ModifyRemarkName;
        private System.Windows.Forms.Panel panl_UserPhoto;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btn_SavePhoto;
        private System.Windows.Forms.PictureBox picUserPhoto;
        private System.Windows.Forms.Button btn_UploadPhoto;
        private System.Windows.Forms.Button btn_SelectPhoto;
        private System.Windows.Forms.FlowLayoutPanel panl_LeftBar;
        private System.Windows.Forms.Panel panl_UserPass;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel15;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel16;
        private System.Windows.Forms.Label label16;
        private BririTo.CysabexXPStyleButton btn_ModifyPassword;
        private System.Windows.Forms.TextBox txt_ReNewPass;
        private System.Windows.Forms.TextBox txt_NewPass;
        private System.Windows.Forms.TextBox txt_OldPass;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel17;
        private System.Windows.Forms.Panel panl_UserSet;
        private System.Windows.Forms.LinkLabel link_UserSet;
        private System.Windows.Forms.CheckBox chk_OnlinePrompt;
        private System.Windows.Forms.CheckBox chk_StopMessage;
        private BririTo.CysabexXPStyleButton cysabexXPStyleButton1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel18;
        private System.Windows.Forms.Label label18;
        private BririTo.CysabexComboBox txtAge;
        private BririTo.CysabexXPStyleButton btn_Refresh;
        private BririTo.CysabexComboBox com_FriendGroup;
        private System.Windows.Forms.GroupBox groupBox1;
        private BririTo.CysabexXPStyleButton btn_FriendGroup;
    }
}
