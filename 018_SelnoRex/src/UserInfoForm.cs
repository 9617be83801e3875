/*
 * Shows one user's profile on four switchable pages and sends edits back through
 * ClientServerDataClass and the main window MT. The caller sets MT, Stn and, if wanted,
 * SelectedIndex before showing the form. Load then compares Stn._UserNo with
 * ClientStaticDataClass.UserNo and starts background threads that fill the pages from either a
 * contact's locally stored data or the signed-in user's own data. The one-row table UserDt loaded
 * there is shared state: ModifyUserInfo writes the edited fields back into it and uploads it, and
 * the refresh button reloads it and passes it to MT.SetUserShowInfo. The left-bar links switch
 * pages by matching each link's Tag to a panel Name, and all visible text is replaced through
 * CysabexSetLanguage when a non-default language is active or MT raises OnSetLanguage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 用户资料
    /// </summary>
    public partial class UserInfoForm : Form
    {
        /// <summary>
        /// Turns on double buffering and all-painting-in-WM_PAINT and turns off ResizeRedraw; any
        /// exception from designer setup is swallowed, leaving the form as far as it got built.
        /// </summary>
        public UserInfoForm()
        {
            try
            {
                InitializeComponent();
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, false);
            }
            catch
            { }
        }

        /// <summary>
        /// Main window; Load, FormClosing and most handlers dereference it, so it must be assigned
        /// before the form is shown.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// Tree node of the user being shown; its _UserNo selects contact or own-profile mode, and
        /// its Parent is the friend group node it currently sits under.
        /// </summary>
        public CysabexUserTreeNode Stn;
        /// <summary>
        /// One-row profile table filled by LoadUserData or LoadMyData; ModifyUserInfo edits row 0
        /// in place and sends the whole table, and does nothing while this is null or has no rows.
        /// </summary>
        private DataTable UserDt;
        /// <summary>
        /// Page to open after loading: 1 photo, 2 password, 3 contact settings; any other value
        /// keeps the user info page.
        /// </summary>
        public int SelectedIndex;

        #region 窗口加载
        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserInfoForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Registers the form in the main window's open-form list; FormClosing removes it
                // again.
                MT._OpenFormList.Add(this);
                #region 生存年龄
                // Age choices: index 0 holds the "not disclosed" text and index i holds the number
                // i, so SelectedIndex equals the age in years (index 30 shows "30") and ages up to
                // 150 are selectable.
                string shStr = "保密";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                { shStr = CysabexSetLanguage.GetShowString(454); }

                string[] ageArr = new string[151];
                for (int i = 0; i < ageArr.Length; i++)
                {
                    if (i == 0) { ageArr[0] = shStr; }
                    else
                    { ageArr[i] = i.ToString(); }
                }
                txtAge.Items.AddRange(ageArr);
                #endregion

                // Starts in the read-only contact layout; LoadMyData switches to the editable
                // layout for the own profile once its data has loaded.
                SetIsModify(false);
                // Simulated left click, so the user info page is highlighted and shown before any
                // other page is chosen below.
                link_UserInfo_MouseClick(link_UserInfo, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 1));
                // A contact's profile: data and photo load on background threads from local
                // storage, while the friend group list loads here on the UI thread.
                if (Stn._UserNo != ClientStaticDataClass.UserNo)
                {
                    Thread th = new Thread(new ThreadStart(LoadUserData));
                    th.IsBackground = true;
                    th.Start();

                    Thread th1 = new Thread(new ThreadStart(LoadUserPhoto));
                    th1.IsBackground = true;
                    th1.Start();
                    LoadFriendGroupList();
                }
                else
                {
                    // Own profile: the settings page link, the remark-name row and the refresh
                    // button are hidden, as they all act on a contact's node.
                    link_UserSet.Visible = false;
                    txtRemarkName.Visible = false;
                    btn_Refresh.Visible = false;
                    flowLayoutPanel14.Visible = txtRemarkName.Visible;
                    btn_ModifyRemarkName.Visible = txtRemarkName.Visible;

                    Thread th = new Thread(new ThreadStart(LoadMyData));
                    th.IsBackground = true;
                    th.Start();

                    Thread th1 = new Thread(new ThreadStart(LoadMyPhoto));
                    th1.IsBackground = true;
                    th1.Start();
                }

                // The designer text is the default language; the language tables are applied here
                // only when another language is selected.
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    SetLanguage();
                }

                // Keeps the texts in step with later language switches made in the main window.
                MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);

                // Jumps to the requested page after the info page was selected above.
                switch (SelectedIndex)
                {
                    case 1:
                        link_UserInfo_MouseClick(link_UserPhoto, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        break;
                    case 2:
                        link_UserInfo_MouseClick(link_UserPass, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        break;
                    case 3:
                        link_UserInfo_MouseClick(link_UserSet, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ee)
            { ClientStaticDataClass.LogWrite("查看用户资料:" + ee.ToString()); }
        }
        #endregion

        #region 窗口关闭
        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserInfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        #endregion

        #region 窗口正在被关闭
        /// <summary>
        /// 窗口正在被关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Pairs with the Add in Load so the main window stops tracking this form.
                MT._OpenFormList.Remove(this);
                MT.OnSetLanguage -= new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
            }
            catch
            { }
        }
        #endregion

        #region  设置是否可以修改
        /// <summary>
        /// 设置是否可以修改
        /// </summary>
        /// <param name="_readonly"></param>
        private void SetIsModify(bool _readonly)
        {
            // Passing true unlocks the profile fields and shows the icon link, save button,
            // password link and photo select and upload buttons, while hiding the remark-name row
            // and the photo save-as button; false gives the reverse, which is the contact layout.
            txtUsName.ReadOnly = !_readonly;
            txtUserTel.ReadOnly = !_readonly;
            txtUserTel.ReadOnly = !_readonly;
            stUserSex.Enabled = _readonly;
            txtAge.Enabled = _readonly;
            txtMobile.ReadOnly = !_readonly;
            txtUserZW.ReadOnly = !_readonly;
            txtUserMail.ReadOnly = !_readonly;
            txtUserWebSite.ReadOnly = !_readonly;
            txtUserAddress.ReadOnly = !_readonly;
            txtUserDetail.ReadOnly = !_readonly;
            txtUserRemark.ReadOnly = !_readonly;
            btn_ModifyUserIcon.Visible = _readonly;
            BtnOk.Visible = _readonly;

            // The remark-name box, its label panel and its link always share one visibility.
            txtRemarkName.Visible = !_readonly;
            flowLayoutPanel14.Visible = txtRemarkName.Visible;
            btn_ModifyRemarkName.Visible = txtRemarkName.Visible;
            link_UserPass.Visible = _readonly;

            btn_SelectPhoto.Visible = _readonly;
            btn_UploadPhoto.Visible = _readonly;
            btn_SavePhoto.Visible = !_readonly;
        }
        #endregion

        #region 读取用户资料
        /// <summary>
        /// 读取用户资料
        /// </summary>
        private void LoadUserData()
        {
            try
            {
                // Reads the contact's stored profile through the main window; nothing is filled
                // when no table or no row comes back.
                if (this.InvokeRequired) { this.Invoke(new ThreadStart(LoadUserData)); return; }
                UserDt = MT.GetUserLocalData(Stn);
                if (UserDt == null) { return; }
                if (UserDt.Rows.Count == 0) { return; }

                // The alert and block check boxes mirror the flags held on the tree node, not
                // values from the table.
                chk_OnlinePrompt.Checked = Stn._OnlinePrompt;
                chk_StopMessage.Checked = Stn._StopMessage;
                txtUserNo.Text = UserDt.Rows[0]["UserNo"].ToString();
                txtUsName.Text = UserDt.Rows[0]["UserTName"].ToString();
                txtUserTel.Text = UserDt.Rows[0]["UserTel"].ToString();
                int stuserSex = 0;
                // A missing or non-numeric sex value falls back to index 0, the first entry of
                // stUserSex.
                try { stuserSex = int.Parse(UserDt.Rows[0]["UserSex"].ToString()); }
                catch { }
                stUserSex.SelectedIndex = stuserSex;
                txtMobile.Text = UserDt.Rows[0]["UserMobile"].ToString();
                txtUserZW.Text = UserDt.Rows[0]["UserZW"].ToString();
                txtUserMail.Text = UserDt.Rows[0]["UserEmail"].ToString();
                txtUserDetail.Text = UserDt.Rows[0]["UserDetail"].ToString();
                // The node's RemarkText is set from the personal description text.
                Stn.RemarkText = txtUserDetail.Text;
                txtUserWebSite.Text = UserDt.Rows[0]["UserWebSite"].ToString();
                txtUserAddress.Text = UserDt.Rows[0]["UserAddress"].ToString();
                txtUserDetail.Text = UserDt.Rows[0]["UserDetail"].ToString();
                txtUserRemark.Text = UserDt.Rows[0]["UserRemark"].ToString();
                // FriendRemarkName is read only when the table has that column; a missing column
                // throws here and the remark box stays empty.
                try { txtRemarkName.Text = UserDt.Rows[0]["FriendRemarkName"].ToString(); }
                catch { }
                // UserAge is used directly as the age list index; a non-numeric value throws, the
                // outer catch logs it, and the icon and work groups below are then not loaded.
                txtAge.SelectedIndex = int.Parse(UserDt.Rows[0]["UserAge"].ToString());

                // The icon comes from the main window's local face store for this user number.
                PicUserIcon.Image = MT.GetLocalUserFace(Stn._UserNo, 1);
                //工作群组
                string[] workGroupIds = ClientServerDataClass.ClientGetUserWorkGroup(Stn._UserNo);
                // Work group ids are added only when not already listed, so a repeated load from
                // the refresh button does not duplicate entries; the first entry is then selected.
                if (workGroupIds != null)
                {
                    for (int i = 0; i < workGroupIds.Length; i++)
                    {
                        if (!stUserGroupId.Items.Contains(workGroupIds[i]))
                        { stUserGroupId.Items.Add(workGroupIds[i]); }
                    }
                }
                if (stUserGroupId.Items.Count > 0)
                {
                    stUserGroupId.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            { ClientStaticDataClass.LogWrite("显示用户资料窗口:" + ex.ToString()); }
        }
        #endregion

        #region 读取我的资料
        /// <summary>
        /// 读取我的资料
        /// </summary>
        private void LoadMyData()
        {
            try
            {
                // Same filling as LoadUserData but for the signed-in user, without the node flags,
                // the remark name and RemarkText.
                if (this.InvokeRequired) { this.Invoke(new ThreadStart(LoadMyData)); return; }
                UserDt = MT.GetMyLocalInfo();
                if (UserDt == null) { return; }
                if (UserDt.Rows.Count == 0) { return; }

                txtUserNo.Text = UserDt.Rows[0]["UserNo"].ToString();
                txtUsName.Text = UserDt.Rows[0]["UserTName"].ToString();
                txtUserTel.Text = UserDt.Rows[0]["UserTel"].ToString();

                int stuserSex = 0;
                try { stuserSex = int.Parse(UserDt.Rows[0]["UserSex"].ToString()); }
                catch { }
                stUserSex.SelectedIndex = stuserSex;

                txtMobile.Text = UserDt.Rows[0]["UserMobile"].ToString();
                txtUserZW.Text = UserDt.Rows[0]["UserZW"].ToString();
                txtUserMail.Text = UserDt.Rows[0]["UserEmail"].ToString();
                txtUserDetail.Text = UserDt.Rows[0]["UserDetail"].ToString();
                txtUserWebSite.Text = UserDt.Rows[0]["UserWebSite"].ToString();
                txtUserAddress.Text = UserDt.Rows[0]["UserAddress"].ToString();
                txtUserRemark.Text = UserDt.Rows[0]["UserRemark"].ToString();
                // Age index as in LoadUserData; a non-numeric value ends the load here and editing
                // is never unlocked.
                txtAge.SelectedIndex = int.Parse(UserDt.Rows[0]["UserAge"].ToString());
                PicUserIcon.Image = MT.GetLocalUserFace(ClientStaticDataClass.UserNo, 1);
                //工作群组
                string[] workGroupIds = ClientServerDataClass.ClientGetUserWorkGroup(ClientStaticDataClass.UserNo);
                if (workGroupIds != null)
                {
                    for (int i = 0; i < workGroupIds.Length; i++)
                    {
                        if (!stUserGroupId.Items.Contains(workGroupIds[i]))
                        { stUserGroupId.Items.Add(workGroupIds[i]); }
                    }
                }
                if (stUserGroupId.Items.Count > 0)
                {
                    stUserGroupId.SelectedIndex = 0;
                }

                // Editing is unlocked only after a complete load; an early return or exception
                // leaves the form read-only.
                SetIsModify(true);
            }
            catch (Exception ex)
            { ClientStaticDataClass.LogWrite("显示当前用户资料窗口:" + ex.ToString()); }
        }
        #endregion

        #region 修改用户备注名称
        /// <summary>
        /// 修改用户备注名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ModifyRemarkName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Only a left click changes the remark name.
                if (e.Button != MouseButtons.Left) { return; }
                string str_1 = "用户备注名称已修改!";
                string str_2 = "用户备注名称已修改失败。";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str_1 = CysabexSetLanguage.GetShowString(782);
                    str_2 = CysabexSetLanguage.GetShowString(783);
                }
                // The trimmed text is passed with the node to MT.ModifyUserRemarkName; its result
                // only chooses which message box is shown.
                if (MT.ModifyUserRemarkName(Stn, txtRemarkName.Text.Trim()))
                {
                    Dialog.ShowMsgBox(str_1, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Dialog.ShowMsgBox(str_2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch { }
        }
        #endregion

        #region 修改用户资料
        /// <summary>
        /// /修改用户资料
        /// </summary>
        private void ModifyUserInfo()
        {
            try
            {
                // 权限检测
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("修改个人资料"))
                {
                    // Without the role item nothing is validated or sent.
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }

                // Needs the table loaded by LoadMyData; without it there is nothing to update.
                if (UserDt == null) { return; }
                if (UserDt.Rows.Count == 0) { return; }

                string str_1 = "用户姓名不可为空。";
                string str_2 = "姓名中包含非法字符!";
                string str_3 = "个人信息修改失败。";
                string str_4 = "用户头像修改失败。";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str_1 = CysabexSetLanguage.GetShowString(465);
                    str_2 = CysabexSetLanguage.GetShowString(446);
                    str_3 = CysabexSetLanguage.GetShowString(503);
                    str_4 = CysabexSetLanguage.GetShowString(508);
                }
                // The name must be non-empty and pass IsChineseOrLetterOrNumeric with "-" as an
                // extra allowed character; the other fields are sent as typed.
                if (txtUsName.Text == "")
                {
                    Dialog.ShowMsgBox(str_1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!CysabexTools.IsChineseOrLetterOrNumeric(txtUsName.Text, new string[] { "-" }))
                {
                    Dialog.ShowMsgBox(str_2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Form values are copied into row 0 of UserDt; sex and age are stored as the
                // selected list index.
                UserDt.Rows[0]["UserTName"] = txtUsName.Text;
                UserDt.Rows[0]["UserTel"] = txtUserTel.Text;
                UserDt.Rows[0]["UserSex"] = stUserSex.SelectedIndex;
                UserDt.Rows[0]["UserMobile"] = txtMobile.Text;
                UserDt.Rows[0]["UserZW"] = txtUserZW.Text;
                UserDt.Rows[0]["UserEmail"] = txtUserMail.Text;
                UserDt.Rows[0]["UserDetail"] = txtUserDetail.Text;
                UserDt.Rows[0]["UserWebSite"] = txtUserWebSite.Text;
                UserDt.Rows[0]["UserAddress"] = txtUserAddress.Text;
                UserDt.Rows[0]["UserDetail"] = txtUserDetail.Text;
                UserDt.Rows[0]["UserRemark"] = txtUserRemark.Text;
                UserDt.Rows[0]["UserAge"] = txtAge.SelectedIndex;
                // The whole table goes to the server with the cached credentials; on failure the
                // form stays open and the icon is not sent.
                if (!ClientServerDataClass.ClientModifyUserInfo(ClientStaticDataClass.UserNo,
                      ClientStaticDataClass.UserPass, UserDt))
                {
                    Dialog.ShowMsgBox(str_3, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Tag "0", the designer value, means the icon was not changed;
                // btn_ModifyUserIcon_LinkClicked sets it to "1", and only then is the image
                // encoded and uploaded. If this upload fails, the profile text has already been
                // saved.
                if (PicUserIcon.Tag.ToString() != "0" && PicUserIcon.Image != null)
                {
                    byte[] buf_userIcon = CysabexImageClass.ImageToByte(PicUserIcon.Image);
                    if (buf_userIcon != null)
                    {
                        if (!ClientServerDataClass.ClientSetUserIcon(ClientStaticDataClass.UserNo,
                      ClientStaticDataClass.UserPass, buf_userIcon))
                        {
                            Dialog.ShowMsgBox(str_4, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // Refreshes the main window's own info before the form closes.
                MT.GetMyInfo();
                this.Close();
            }
            catch (Exception ex)
            { ClientStaticDataClass.LogWrite("修改用户资料出错:" + ex.ToString()); }
        }
        #endregion

        #region 修改用户头像
        /// <summary>
        /// 修改用户头像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ModifyUserIcon_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Picks a new icon in a modal dialog; cancelling or returning no image leaves the
                // icon and its Tag unchanged, and the dialog is disposed on every path.
                var fm = new UserIconSelectForm();
                if (fm.ShowDialog() != DialogResult.OK)
                {
                    fm.Dispose();
                    return;
                }
                if (fm.SelectImage == null)
                {
                    fm.Dispose();
                    return;
                }
                // Marks the icon as changed so ModifyUserInfo uploads it; nothing is sent until
                // the profile is saved.
                this.PicUserIcon.Tag = "1";
                this.PicUserIcon.Image = fm.SelectImage;
                fm.Dispose();
            }
            catch { }
        }
        #endregion

        #region 个性形象
        /// <summary>
        /// 读取用户照片
        /// </summary>
        private void LoadUserPhoto()
        {
            try
            {
                // Contact photo from the main window's local store; called on a background thread
                // from Load and directly from the refresh button.
                Image im = this.MT.UserPhotoLoadLocal(Stn._UserNo);
                this.Invoke(new MethodInvoker(delegate { this.picUserPhoto.Image = im; }));
            }
            catch { }
        }

        /// <summary>
        /// 读取用户照片
        /// </summary>
        public void LoadMyPhoto()
        {
            try
            {
                // Own photo, read the same way by the signed-in user number.
                Image im = this.MT.UserPhotoLoadLocal(ClientStaticDataClass.UserNo);
                this.Invoke(new MethodInvoker(delegate { this.picUserPhoto.Image = im; }));
            }
            catch { }
        }

        /// <summary>
        /// 选择照片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SelectPhoto_Click(object sender, EventArgs e)
        {
            try
            {
                var fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.RestoreDirectory = true;
                // Filter pairs are description|pattern: the first entry lists all four image
                // types, then one entry per type.
                fileDialog.Filter = "*.Jpg;*.Gif;*.Png;*.Bmp|*.Jpg;*.Gif;*.Png;*.Bmp|*.Jpg|*.Jpg|*.Gif|*.Gif|*.Png|*.Png|*.Bmp|*.Bmp";
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only displays the chosen file; sending it needs the upload button.
                    Image oldImage = this.picUserPhoto.Image;
                    this.picUserPhoto.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileDialog.FileName)));
                    if (oldImage != null) { oldImage.Dispose(); }
                }
            }
            catch { }
        }
        /// <summary>
        /// 上传个性形象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UploadPhoto_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing to upload without an image; the permission check comes next.
                if (this.picUserPhoto.Image == null) { return; }
                // 权限检测
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("修改个人资料"))
                {
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }
                Byte[] buf_photo = CysabexImageClass.ImageToByte(this.picUserPhoto.Image);
                string uploadStr = "";
                // The encoded image may be at most 1,048,576 bytes (1024 × 1024); a larger one is
                // refused with a message and not sent.
                if (buf_photo.Length > 1048576)
                {
                    string str_1 = "图像过大，无法上传。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str_1 = CysabexSetLanguage.GetShowString(516);
                    }
                    Dialog.ShowMsgBox(str_1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The message starts as the success text and is swapped for the failure text when
                // the server refuses, in which case the method returns before MT.GetMyInfo.
                bool flag = ClientServerDataClass.ClientSetUserPhoto(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, buf_photo);
                uploadStr = "个人形像上传成功!";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    uploadStr = CysabexSetLanguage.GetShowString(517);
                }
                if (!flag)
                {
                    uploadStr = "个人形像上传失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        uploadStr = CysabexSetLanguage.GetShowString(518);
                    }
                    Dialog.ShowMsgBox(uploadStr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Dialog.ShowMsgBox(uploadStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Updates the main window's own info after a successful upload.
                this.MT.GetMyInfo();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("上传用户照片失败:" + ex.ToString());
            }
        }

        /// <summary>
        /// 保存形象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SavePhoto_Click(object sender, EventArgs e)
        {
            try
            {
                // Save-as for the displayed photo, available in the contact layout; nothing
                // happens without an image or when the dialog is cancelled.
                if (this.picUserPhoto.Image == null) { return; }
                var fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = "*.Jpg;*.Gif;*.Png;*.Bmp|*.Jpg;*.Gif;*.Png;*.Bmp|*.Jpg|*.Jpg|*.Gif|*.Gif|*.Png|*.Png|*.Bmp|*.Bmp";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    fileDialog.Dispose();
                    return;
                }
                // Any existing file at the chosen path is deleted before the image is written
                // there.
                File.Delete(fileDialog.FileName);
                this.picUserPhoto.Image.Save(fileDialog.FileName);
                fileDialog.Dispose();
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// 读取分组名称列表
        /// </summary>
        private void LoadFriendGroupList()
        {
            try
            {
                // A contact under MT.MyOtherLinkUser or MT.MyBlackUser cannot be moved from here,
                // so the group box is disabled and no list is loaded.
                if (Stn.Parent.Name == MT.MyOtherLinkUser.Name ||
                    Stn.Parent.Name == MT.MyBlackUser.Name)
                {
                    groupBox1.Enabled = false;
                    return;
                }
                DataTable groupDt =
                    ClientServerDataClass.ClientUserFriendGetGroupList(ClientStaticDataClass.UserNo);
                // todt gets the same columns with no rows and receives the flattened group tree.
                DataTable todt = groupDt.Clone();
                // Top-level groups have PFriendGroupId '1' and are walked in FriendGroupSort
                // order; the two special groups, whose ids equal those nodes' Names, are left out.
                DataRow[] drArr_group = groupDt.Select("PFriendGroupId = '1'", "FriendGroupSort");
                for (int i = 0; i < drArr_group.Length; i++)
                {
                    if (drArr_group[i]["FriendGroupId"].ToString() == MT.MyBlackUser.Name) { continue; }
                    if (drArr_group[i]["FriendGroupId"].ToString() == MT.MyOtherLinkUser.Name) { continue; }
                    drArr_group[i]["FriendGroupName"] = drArr_group[i]["FriendGroupName"].ToString();
                    // Each top group is followed at once by its descendants, so the list reads as
                    // an indented tree.
                    todt.ImportRow(drArr_group[i]);
                    GetFriendGroupTN(groupDt, drArr_group[i]["FriendGroupId"].ToString(), "", todt);
                }
                todt.AcceptChanges();
                // DisplayMember and ValueMember are set before DataSource so the binding uses them
                // at once; the value of an entry is its FriendGroupId.
                com_FriendGroup.DisplayMember = "FriendGroupName";
                com_FriendGroup.ValueMember = "FriendGroupId";
                com_FriendGroup.DataSource = todt;
                groupDt.Dispose();
                // Preselects the current group, relying on a group node's Name being its
                // FriendGroupId.
                com_FriendGroup.SelectedValue = Stn.Parent.Name;
            }
            catch { }
        }

        /// <summary>
        /// Depth-first walk that appends the children of PWorkGroupId to todt in FriendGroupSort
        /// order, each prefixed with three more spaces than its parent, recursing into every child
        /// right after importing it. Example: top group "Sales" stays as is, its child "East"
        /// becomes "   East", and a grandchild "Team" becomes "      Team". The prefix is written
        /// into the source rows before ImportRow copies them.
        /// </summary>
        private void GetFriendGroupTN(DataTable dt, string PWorkGroupId, string space, DataTable todt)
        {
            try
            {
                space += "   ";
                // A single quote in the id is doubled so the Select filter stays a valid string
                // literal, and a null id is treated as empty.
                DataRow[] drArr_group = dt.Select("PFriendGroupId = '" + (PWorkGroupId ?? "").Replace("'", "''") + "'", "FriendGroupSort");
                for (int i = 0; i < drArr_group.Length; i++)
                {
                    drArr_group[i]["FriendGroupName"] = space + drArr_group[i]["FriendGroupName"].ToString();
                    todt.ImportRow(drArr_group[i]);
                    GetFriendGroupTN(dt, drArr_group[i]["FriendGroupId"].ToString(), space, todt);
                }
            }
            catch { }
        }


        private void btn_FriendGroup_Click(object sender, EventArgs e)
        {
            try
            {
                // Works only when the contact's parent is a CysabexUserTreeNode; choosing the
                // current group again does nothing.
                var fpTn = Stn.Parent as CysabexUserTreeNode;
                if (fpTn == null) { return; }
                if (com_FriendGroup.SelectedValue.ToString() == fpTn.Name) { return; }

                string str = "是否修改当前联系人分组？";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str = CysabexSetLanguage.GetShowString(794);
                }
                if (Dialog.ShowMsgBox(str, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    != DialogResult.Yes) { return; }
                // The target group node is looked up by the selected FriendGroupId; if none is
                // found, nothing moves.
                CysabexUserTreeNode sftn = this.MT.FindTreeNode(com_FriendGroup.SelectedValue.ToString(), 0);
                if (sftn == null) { return; }
                if (!ClientServerDataClass.ClientModifyUserFriendGroup(ClientStaticDataClass.UserNo, Stn._UserNo, sftn.Name)) { return; }
                // The node leaves its old group before joining the new one, since a tree node can
                // belong to only one node collection; both groups then have their friend counts
                // recomputed.
                Stn.Remove();
                this.MT.SetFriendNumCount(fpTn);
                sftn.Nodes.Add(Stn);
                this.MT.SetFriendNumCount(sftn);
            }
            catch { }
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Refreshing needs the server; while offline the click does nothing.
                if (!ClientStaticDataClass.ServerOnline) { return; }
                // Remote data, icon and photo are fetched first so that the local reloads that
                // follow see the new values; the tree node's icon and shown info are then updated
                // from the reloaded UserDt.
                MT.GetUserRemoteData(Stn);
                MT.GetRemoteUserIcon(Stn);
                MT.GetRemoteUserPhoto(Stn);
                LoadUserData();
                LoadUserPhoto();
                MT.LoadUserIcon(Stn);
                MT.SetUserShowInfo(Stn, UserDt);
            }
            catch { }
        }

        private void btn_ModifyPassword_Click(object sender, EventArgs e)
        {
            try
            {
                // 权限检测
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("修改密码"))
                {
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }
                // The old password is checked against the cached ClientStaticDataClass.UserPass,
                // then the new and confirm boxes must match exactly.
                if (txt_OldPass.Text != ClientStaticDataClass.UserPass)
                {
                    string str = "原密码不匹配!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(509);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (txt_NewPass.Text != txt_ReNewPass.Text)
                {
                    string str = "新密码与确认密码不匹配!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(510);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The server call authenticates with the current cached password and carries the
                // new one.
                if (!ClientServerDataClass.ClientModifyUserPassword(ClientStaticDataClass.UserNo,
                   ClientStaticDataClass.UserPass, txt_NewPass.Text))
                {
                    string str = "密码修改失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(512);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The cache changes only after success, so later calls such as
                // ClientModifyUserInfo, ClientSetUserIcon and ClientSetUserPhoto use the new
                // password.
                ClientStaticDataClass.UserPass = txt_NewPass.Text;

                string str_ = "密码修改成功!";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str_ = CysabexSetLanguage.GetShowString(511);
                }
                Dialog.ShowMsgBox(str_, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            { ClientStaticDataClass.LogWrite("修改密码失败:" + ex.ToString()); }
        }

        /// <summary>
        /// Page switcher shared by the four left-bar links and Load. Only the left button counts;
        /// the clicked link is highlighted and the others cleared, every panel in Panl_main is
        /// sized 4 px narrower than the container, and only the panel whose Name equals the link's
        /// Tag stays visible. Example: link_UserPass, Tag "panl_UserPass", shows the password page
        /// and hides the info, photo and settings pages.
        /// </summary>
        private void link_UserInfo_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) { return; }
                var lk = sender as LinkLabel;
                // The foreach casts every child of panl_LeftBar to LinkLabel, so that bar must
                // hold only links.
                foreach (LinkLabel linkItem in panl_LeftBar.Controls)
                {
                    if (linkItem == sender)
                    {
                        linkItem.BackColor = Color.Azure;
                        linkItem.BorderStyle = BorderStyle.FixedSingle;
                    }
                    else
                    {
                        linkItem.BackColor = Color.Transparent;
                        linkItem.BorderStyle = BorderStyle.None;
                    }
                }
                foreach (Control pl in Panl_main.Controls)
                {
                    pl.Width = Panl_main.Width - 4;
                    if (pl.Name == lk.Tag.ToString())
                    {
                        pl.Visible = true;
                    }
                    else
                    {
                        pl.Visible = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            ModifyUserInfo();
        }

        private void cysabexXPStyleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Both check boxes are sent as "1" or "0" strings, together with the own and the
                // contact's user number.
                string op = "0";
                if (this.chk_OnlinePrompt.Checked)
                {
                    op = "1";
                }
                string sm = "0";
                if (this.chk_StopMessage.Checked)
                {
                    sm = "1";
                }
                if (ClientServerDataClass.ClientModifyFriendOtherSet(ClientStaticDataClass.UserNo, Stn._UserNo, op, sm))
                {
                    // The node's flags change only when the server accepted; after a failure they
                    // keep their old values while the boxes show the new state.
                    this.Stn._OnlinePrompt = this.chk_OnlinePrompt.Checked;
                    this.Stn._StopMessage = this.chk_StopMessage.Checked;
                    string str = "设置成功!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(502);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    string str = "设置失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(503);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Warning); return;
                }
            }
            catch { }
        }

        private void txtRemarkName_Enter(object sender, EventArgs e)
        {
            // Shared Enter handler for most text and combo boxes; the entered control is passed to
            // ClientStaticDataClass.SetIMEInput and any error is ignored.
            try { ClientStaticDataClass.SetIMEInput(sender); }
            catch { }
        }


        #region 语言处理

        #region 语言改变
        /// <summary>
        /// 语言改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MT_OnSetLanguage(object sender, EventArgs e)
        {
            // Raised by the main window when the language changes, so an open form updates its
            // texts.
            this.SetLanguage();
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                // Each control gets the text for its id from the language tables.
                CysabexSetLanguage.SetControlText(link_UserInfo, 481);
                CysabexSetLanguage.SetControlText(link_UserPhoto, 332);
                CysabexSetLanguage.SetControlText(link_UserPass, 483);
                CysabexSetLanguage.SetControlText(link_UserSet, 776);

                CysabexSetLanguage.SetControlText(label10, 435);
                CysabexSetLanguage.SetControlText(label11, 462);
                CysabexSetLanguage.SetControlText(btn_ModifyRemarkName, 485);
                CysabexSetLanguage.SetControlText(label1, 453);
                CysabexSetLanguage.SetControlText(label2, 479);
                CysabexSetLanguage.SetControlText(label3, 460);
                CysabexSetLanguage.SetControlText(label13, 459);
                CysabexSetLanguage.SetControlText(label6, 461);
                CysabexSetLanguage.SetControlText(label8, 777);
                CysabexSetLanguage.SetControlText(label18, 659);
                // label9 also receives ":" along with its text id.
                CysabexSetLanguage.SetControlText(label9, 778, ":");
                CysabexSetLanguage.SetControlText(label5, 341);
                CysabexSetLanguage.SetControlText(label7, 779);
                CysabexSetLanguage.SetControlText(label17, 457);
                CysabexSetLanguage.SetControlText(btn_ModifyUserIcon, 484);
                CysabexSetLanguage.SetControlText(BtnOk, 271);
                CysabexSetLanguage.SetControlText(BtnCancel, 223);
                CysabexSetLanguage.SetControlText(label12, 496);
                CysabexSetLanguage.SetControlText(btn_SelectPhoto, 493);
                CysabexSetLanguage.SetControlText(btn_UploadPhoto, 701);
                CysabexSetLanguage.SetControlText(btn_SavePhoto, 561);
                CysabexSetLanguage.SetControlText(label16, 497);
                CysabexSetLanguage.SetControlText(label14, 498);
                CysabexSetLanguage.SetControlText(label15, 499);
                CysabexSetLanguage.SetControlText(btn_ModifyPassword, 487);
                CysabexSetLanguage.SetControlText(chk_OnlinePrompt, 20);
                CysabexSetLanguage.SetControlText(chk_StopMessage, 780);
                CysabexSetLanguage.SetControlText(cysabexXPStyleButton1, 781);



                // The sex items are replaced in place, keeping their order, so the stored UserSex
                // index keeps its meaning.
                this.stUserSex.Items[0] = CysabexSetLanguage.GetShowString(454);
                this.stUserSex.Items[1] = CysabexSetLanguage.GetShowString(455);
                this.stUserSex.Items[2] = CysabexSetLanguage.GetShowString(456);


                CysabexSetLanguage.SetControlText(groupBox1, 560);
                CysabexSetLanguage.SetControlText(btn_FriendGroup, 487);
            }
            catch { }
        }

        #endregion

        #endregion
    }
}
