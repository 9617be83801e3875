/*
 * Shows an incoming contact request from the user in _UserNo and records the owner's answer. The
 * form's Name is used as the request identifier for every server request call and as the Id of the
 * "UAAD" message sent back to the requester. Once it shows, the window's thread fetches four things: the
 * request row, the owner's contact groups flattened into an indented combo list, the requester's
 * profile, and the requester's picture. OK hides the form and runs either the accept path or the
 * decline path on a background thread, then closes. Any other close marks the request
 * finished with status "2" in the background.
 */
namespace SelnoRex
{
    using BelreRio;
    using CysabexStudioClass;
    using BririTo;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class AddUserToFriendRequest : Form
    {
        private IContainer components;
        /// <summary>
        /// Request row filled by LoadAddFriendInfo; it may be null or empty. AcceptFriend reads
        /// CRemarkName and CFriendGroupId from its first row for the requester's side of the link,
        /// then disposes it.
        /// </summary>
        public DataTable UserAddFriendDt;
        /// <summary>
        /// Set by BtnOk_Click before the form closes, so FormClosing does not also send the
        /// finish-with-"2" call for a request that was already answered.
        /// </summary>
        private bool IsDoit;
        public MainHome MT;
        /// <summary>
        /// Node built by LoadUserInfo and handed to GetRemoteUserIcon. LoadData runs LoadUserInfo
        /// before LoadUserIcon so that this is set; it stays null when no profile row was found.
        /// </summary>
        private CysabexUserTreeNode Stn;
        /// <summary>
        /// Placeholder shown in the decline-reason box. NotAcceptFriend and textBox1_Enter compare
        /// against it to tell the placeholder from a typed reason. SetLanguage replaces it, so the
        /// comparisons follow the active language.
        /// </summary>
        private string _text = "拒绝理由";
        public string _UserNo;
        private CysabexXPStyleButton BtnCancel;
        private CysabexXPStyleButton BtnOk;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private LinkLabel link_UserNo;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private PictureBox PicUserIcon;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private Label txtAge;
        private TextBox txtNoAcceptText;
        private TextBox txtUserRemarkName;
        private CysabexComboBox txtUserWorkGroup;
        private Label labSex;
        private Label labShowText;
        private Label labZw;

        public AddUserToFriendRequest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on the worker thread started by BtnOk_Click. The link is written in both
        /// directions, and each failure point shows the same "failed" message.
        /// </summary>
        private void AcceptFriend()
        {
            try
            {
                this.MT.ClearUserLocalData(this._UserNo);
                // Marks the request with status "1" before anything else; the result of this call
                // is not checked.
                ClientServerDataClass.ClientUserFriendSetRequest(base.Name, "1");
                // The add runs only when no friendship exists yet. If one already exists, nothing
                // further happens and no notification is sent.
                if (!ClientServerDataClass.ClientUserFriendExist(ClientStaticDataClass.UserNo, this._UserNo))
                {
                    string caption = "设为联系人失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        caption = CysabexSetLanguage.GetShowString(269);
                    }
                    if (this.UserAddFriendDt == null)
                    {
                        Dialog.ShowMsgBox(caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (this.UserAddFriendDt.Rows.Count == 0)
                    {
                        Dialog.ShowMsgBox(caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        // First adds the requester-to-owner link using the remark and group the
                        // requester chose, taken from the request row. If that fails, the
                        // owner-to-requester link below is never attempted.
                        bool flag = ClientServerDataClass.ClientUserFriendAdd(this._UserNo, ClientStaticDataClass.UserNo, this.UserAddFriendDt.Rows[0]["CRemarkName"].ToString(), this.UserAddFriendDt.Rows[0]["CFriendGroupId"].ToString());
                        this.UserAddFriendDt.Dispose();
                        if (!flag)
                        {
                            Dialog.ShowMsgBox(caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (!ClientServerDataClass.ClientUserFriendAdd(ClientStaticDataClass.UserNo, this._UserNo, this.txtUserRemarkName.Text, this.txtUserWorkGroup.SelectedValue.ToString()))
                        {
                            Dialog.ShowMsgBox(caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            // A requester shown under MyOtherLinkUser is moved into the chosen
                            // group. The node is added through Invoke because this method runs off
                            // the UI thread.
                            if (this.MT.MyOtherLinkUser.Nodes.ContainsKey(this._UserNo))
                            {
                                CysabexUserTreeNode node = this.MT.MyOtherLinkUser.Nodes[this._UserNo] as CysabexUserTreeNode;
                                this.Invoke(new MethodInvoker(node.Remove));
                                CysabexUserTreeNode parent = this.MT.FindTreeNode(this.txtUserWorkGroup.SelectedValue.ToString(), 0);
                                this.Invoke(new MainHome.MyTreeNodeRemove(this.MyTreeNodeRemove), new object[] { parent, node });
                                this.MT.SetFriendNumCount(this.MT.MyOtherLinkUser);
                            }
                            // The requester is also dropped from the black list node, and that
                            // node's count is refreshed.
                            if (this.MT.MyBlackUser.Nodes.ContainsKey(this._UserNo))
                            {
                                this.Invoke(new MethodInvoker(delegate { this.MT.MyBlackUser.Nodes.RemoveByKey(this._UserNo); }));
                                this.MT.SetFriendNumCount(this.MT.MyBlackUser);
                            }
                            this.MT.RefreshFriendGroupUserList(this.txtUserWorkGroup.SelectedValue.ToString());
                            // Tells the requester the request was accepted, with detail "1".
                            SelnoRex_Msg_Sturct msg = new SelnoRex_Msg_Sturct
                            {
                                Id = base.Name,
                                DataHead = "UAAD",
                                Detail = Encoding.UTF8.GetBytes("1"),
                                UserNo = ClientStaticDataClass.UserNo,
                                ToUserNo = this._UserNo
                            };
                            this.MT.SendDataToServer(msg);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception ends up only in the log; the user sees no message box for it.
                ClientStaticDataClass.LogWrite("同意添加好友失败:" + exception.ToString());
            }
        }

        /// <summary>
        /// Covers Cancel, Escape and the title-bar close. DoAddFriendFun's own Close comes after
        /// IsDoit is set, so it skips this. The server call runs in the background so closing is
        /// not delayed.
        /// </summary>
        private void AddUserToFriendRequest_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.IsDoit)
            {
                new Thread(new ThreadStart(this.NotAcceptFriend_Close))
                {
                    IsBackground = true
                }.Start();
            }
        }

        private void AddUserToFriendRequest_Load(object sender, EventArgs e)
        {
            // Shows the raw user number at first; LoadUserInfo later replaces it with
            // "name(number)".
            this.link_UserNo.Text = this._UserNo;
            // Loads once the window shows, on its thread: Mono's LinkLabel fails to paint when it
            // is laid out from another thread.
            base.BeginInvoke(new MethodInvoker(this.LoadData));
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                this.SetLanguage();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Disabling the button and setting IsDoit before hiding blocks a second submission. The
        /// form stays alive until DoAddFriendFun closes it.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.BtnOk.Enabled = false;
            this.IsDoit = true;
            base.Visible = false;
            new Thread(new ThreadStart(this.DoAddFriendFun))
            {
                IsBackground = true
            }.Start();
        }

        /// <summary>
        /// radioButton1 means accept and radioButton2 means decline. The form is closed whatever
        /// the outcome, since failures are reported inside each path.
        /// </summary>
        private void DoAddFriendFun()
        {
            if (this.radioButton1.Checked)
            {
                this.AcceptFriend();
            }
            else
            {
                this.NotAcceptFriend();
            }
            base.Close();
        }

        /// <summary>
        /// Depth-first walk that appends every descendant of PWorkGroupId to todt, each level three
        /// spaces deeper. Example: the caller passes "" for "Team", so its child "Dev" becomes "
        /// Dev" and Dev's child "Ops" becomes "      Ops". Names are rewritten in dt itself before
        /// ImportRow copies them. Any exception is swallowed, which leaves todt partly filled.
        /// </summary>
        private void GetFriendGroupTN(DataTable dt, string PWorkGroupId, string space, DataTable todt)
        {
            try
            {
                space = space + "   ";
                DataRow[] rowArray = dt.Select("PFriendGroupId = '" + PWorkGroupId + "'", "FriendGroupSort");
                for (int i = 0; i < rowArray.Length; i++)
                {
                    rowArray[i]["FriendGroupName"] = space + rowArray[i]["FriendGroupName"].ToString();
                    todt.ImportRow(rowArray[i]);
                    this.GetFriendGroupTN(dt, rowArray[i]["FriendGroupId"].ToString(), space, todt);
                }
            }
            catch
            {
            }
        }

        private void link_UserNo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ShowUserInfo();
        }

        /// <summary>
        /// The table is stored even when it is empty; AcceptFriend checks for null and for zero
        /// rows before using it.
        /// </summary>
        private void LoadAddFriendInfo()
        {
            try
            {
                this.UserAddFriendDt = ClientServerDataClass.ClientUserFriendGetRequest(base.Name, this._UserNo);
                if ((this.UserAddFriendDt != null) && (this.UserAddFriendDt.Rows.Count != 0))
                {
                    this.labShowText.Text = this.UserAddFriendDt.Rows[0]["CDetail"].ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the window's thread once it shows. The order matters because LoadUserIcon needs the Stn
        /// created by LoadUserInfo.
        /// </summary>
        private void LoadData()
        {
            this.LoadAddFriendInfo();
            this.LoadFriendGroupList();
            this.LoadUserInfo();
            this.LoadUserIcon();
        }

        /// <summary>
        /// Builds the combo source from top-level groups, which are the rows whose parent is '1',
        /// sorted by FriendGroupSort. Each top-level group is followed by its indented subtree.
        /// Clone copies only the schema, so todt starts empty.
        /// </summary>
        private void LoadFriendGroupList()
        {
            try
            {
                DataTable table = ClientServerDataClass.ClientUserFriendGetGroupList(ClientStaticDataClass.UserNo);
                DataTable todt = table.Clone();
                DataRow[] rowArray = table.Select("PFriendGroupId = '1'", "FriendGroupSort");
                for (int i = 0; i < rowArray.Length; i++)
                {
                    // Groups whose id equals the Name of the black list node or the other-link
                    // node are left out, so neither can be chosen as the target group. The default
                    // friend group takes MyFriend._TempText as its label.
                    if ((rowArray[i]["FriendGroupId"].ToString() != this.MT.MyBlackUser.Name) && (rowArray[i]["FriendGroupId"].ToString() != this.MT.MyOtherLinkUser.Name))
                    {
                        if (rowArray[i]["FriendGroupId"].ToString() == this.MT.MyFriend.Name)
                        {
                            rowArray[i]["FriendGroupName"] = this.MT.MyFriend._TempText;
                        }
                        else
                        {
                            rowArray[i]["FriendGroupName"] = rowArray[i]["FriendGroupName"].ToString();
                        }
                        todt.ImportRow(rowArray[i]);
                        this.GetFriendGroupTN(table, rowArray[i]["FriendGroupId"].ToString(), "", todt);
                    }
                }
                // DisplayMember and ValueMember are set before DataSource, so SelectedValue yields
                // the FriendGroupId that AcceptFriend sends.
                this.txtUserWorkGroup.DisplayMember = "FriendGroupName";
                this.txtUserWorkGroup.ValueMember = "FriendGroupId";
                this.txtUserWorkGroup.DataSource = todt;
                table.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tries the local face first. When it is missing, the method asks for the remote icon
        /// using Stn and then reads the local face again. Clone gives the PictureBox its own Image
        /// instance.
        /// </summary>
        private void LoadUserIcon()
        {
            try
            {
                Image localUserFace = this.MT.GetLocalUserFace(this._UserNo, 1);
                if (localUserFace == null)
                {
                    this.MT.GetRemoteUserIcon(this.Stn);
                }
                localUserFace = this.MT.GetLocalUserFace(this._UserNo, 1);
                if (localUserFace != null)
                {
                    this.PicUserIcon.Image = localUserFace.Clone() as Image;
                    // The box is 38x38. A 96x96 face is stretched to fit, while a 32x32 face is
                    // shown centered at its natural size.
                    if ((this.PicUserIcon.Image.Width > this.PicUserIcon.Width) || (this.PicUserIcon.Image.Height > this.PicUserIcon.Height))
                    {
                        this.PicUserIcon.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        this.PicUserIcon.SizeMode = PictureBoxSizeMode.CenterImage;
                    }
                }
            }
            catch (Exception exception)
            {
                ClientStaticDataClass.LogWrite("加载用户头你(申请联系人):" + exception.ToString());
            }
        }

        /// <summary>
        /// Uses local profile data and falls back to the server only when the local lookup returns
        /// null.
        /// </summary>
        private void LoadUserInfo()
        {
            try
            {
                string str;
                string str2;
                string str3;
                string str4;
                string str5;
                string str6;
                int num2;
                DataTable userLocalData = this.MT.GetUserLocalData(this._UserNo);
                if (userLocalData == null)
                {
                    userLocalData = ClientServerDataClass.ClientGetMyInfo(this._UserNo);
                }
                if ((userLocalData != null) && (userLocalData.Rows.Count != 0))
                {
                    str = "性别:";
                    str2 = "保密";
                    str3 = "男";
                    str4 = "女";
                    str5 = "年龄:";
                    str6 = "职位:";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(0x1df);
                        str2 = CysabexSetLanguage.GetShowString(0x1c6);
                        str3 = CysabexSetLanguage.GetShowString(0x1c7);
                        str4 = CysabexSetLanguage.GetShowString(0x1c8);
                        str5 = CysabexSetLanguage.GetShowString(0x293);
                        str6 = CysabexSetLanguage.GetShowString(0x1cb);
                    }
                    this.link_UserNo.Text = userLocalData.Rows[0]["UserTName"].ToString() + "(" + userLocalData.Rows[0]["UserNo"].ToString() + ")";
                    this.labZw.Text = str6 + userLocalData.Rows[0]["UserZw"].ToString();
                    // A sex value that fails to parse stays 0 and shows the same text as code 0.
                    // Values other than 0, 1 and 2 leave the designer text unchanged.
                    num2 = 0;
                    try
                    {
                        num2 = int.Parse(userLocalData.Rows[0]["UserSex"].ToString());
                    }
                    catch
                    {
                    }
                    switch (num2)
                    {
                        case 0:
                            this.labSex.Text = str + str2;
                            break;

                        case 1:
                            this.labSex.Text = str + str3;
                            break;

                        case 2:
                            this.labSex.Text = str + str4;
                            break;
                    }
                    int num = 0;
                    try
                    {
                        num = int.Parse(userLocalData.Rows[0]["UserAge"].ToString());
                    }
                    catch
                    {
                    }
                    // An age of 0, or one that cannot be parsed, shows the sex-code-0 text instead
                    // of a number.
                    if (num == 0)
                    {
                        this.txtAge.Text = str5 + str2;
                    }
                    else
                    {
                        this.txtAge.Text = str5 + num.ToString();
                    }
                    // The node is always created as Online; it serves only as the handle for the
                    // icon download.
                    this.Stn = this.MT.CreateNewUserTreeNode(this._UserNo, userLocalData.Rows[0]["UserTName"].ToString(), UserOnlineState.Online);
                    userLocalData.Dispose();
                }
            }
            catch (Exception exception)
            {
                ClientStaticDataClass.LogWrite("下载用户信息(申请联系人):" + exception.ToString());
            }
        }

        /// <summary>
        /// Runs on the worker thread when Decline is chosen.
        /// </summary>
        private void NotAcceptFriend()
        {
            try
            {
                // Clearing the placeholder means an untouched box sends an empty reason instead of
                // the placeholder text.
                if (this.txtNoAcceptText.Text == this._text)
                {
                    this.txtNoAcceptText.Text = "";
                }
                // Status "2" is stored together with the reason. The requester is notified only
                // when the store succeeds and no friendship exists.
                if (ClientServerDataClass.ClientUserFriendSetRequest(base.Name, "2", this.txtNoAcceptText.Text))
                {
                    if (!ClientServerDataClass.ClientUserFriendExist(ClientStaticDataClass.UserNo, this._UserNo))
                    {
                        SelnoRex_Msg_Sturct msg = new SelnoRex_Msg_Sturct
                        {
                            Id = base.Name,
                            DataHead = "UAAD",
                            Detail = Encoding.UTF8.GetBytes("2"),
                            UserNo = ClientStaticDataClass.UserNo,
                            ToUserNo = this._UserNo
                        };
                        this.MT.SendDataToServer(msg);
                    }
                }
                else
                {
                    string caption = "操作失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        caption = CysabexSetLanguage.GetShowString(0x294);
                    }
                    Dialog.ShowMsgBox(caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the node under the given group; AcceptFriend calls it through Invoke so the tree is
        /// changed on the UI thread.
        /// </summary>
        private void MyTreeNodeRemove(CysabexUserTreeNode gtn, CysabexUserTreeNode renode)
        {
            gtn.Nodes.Add(renode);
        }

        /// <summary>
        /// Background close path; errors are ignored so closing never fails.
        /// </summary>
        private void NotAcceptFriend_Close()
        {
            try
            {
                ClientServerDataClass.ClientUserFriendSetRequestFinish(base.Name, "2");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both radio buttons are wired to this handler, so it runs twice per switch. Each run
        /// reads radioButton1, so both runs reach the same state.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton1.Checked)
            {
                // Accept mode shows the remark and group panel, and empties and locks the reason
                // box.
                this.txtNoAcceptText.Text = "";
                this.txtNoAcceptText.ReadOnly = true;
                this.panel3.Visible = false;
                this.panel1.Visible = true;
            }
            else
            {
                // Decline mode shows the reason panel with the gray placeholder; textBox1_Enter
                // clears it on first focus.
                this.txtNoAcceptText.Text = this._text;
                this.txtNoAcceptText.ForeColor = Color.Silver;
                this.txtNoAcceptText.ReadOnly = false;
                this.panel1.Visible = false;
                this.panel3.Visible = true;
            }
        }

        public void SetLanguage()
        {
            try
            {
                // Every text comes from the language table. label1 reuses the localized
                // placeholder plus a colon, so the label and the placeholder match.
                CysabexSetLanguage.SetControlText(this, 0xa8);
                this._text = CysabexSetLanguage.GetShowString(0x295);
                this.label1.Text = this._text + ":";
                CysabexSetLanguage.SetControlText(this.radioButton1, 0xd8);
                CysabexSetLanguage.SetControlText(this.radioButton2, 0x19f);
                this.label2.Text = CysabexSetLanguage.GetShowString(0x27d) + ":";
                CysabexSetLanguage.SetControlText(this.label3, 560);
                CysabexSetLanguage.SetControlText(this.BtnOk, 0x10f);
                CysabexSetLanguage.SetControlText(this.BtnCancel, 0x110);
            }
            catch
            {
            }
        }

        /// <summary>
        /// If the requester already has a node in the main tree, the main window's info view is
        /// used. Otherwise a modal shortcut form is opened, titled with the current link text and
        /// given the picture as its icon, and it is disposed once it closes.
        /// </summary>
        private void ShowUserInfo()
        {
            CysabexUserTreeNode node = this.MT.FindTreeNode(this._UserNo, 1);
            if (node != null)
            {
                this.MT.ShowUserInfoWindows(node);
            }
            else
            {
                Image clone = this.PicUserIcon.Image.Clone() as Image;
                Icon icon = CysabexImageClass.ImageToIcon(clone);
                UserInfoForm_Shortcut shortcut = new UserInfoForm_Shortcut();
                if (icon != null)
                {
                    shortcut.Icon = icon;
                }
                string str = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str = CysabexSetLanguage.GetShowString(0x1e1);
                }
                str = str + ": ";
                shortcut.Text = str + this.link_UserNo.Text;
                shortcut.MT = this.MT;
                shortcut.Name = this._UserNo;
                shortcut.ShowDialog(this);
                shortcut.Dispose();
                if (icon != null)
                {
                    icon.Dispose();
                }
                if (clone != null)
                {
                    clone.Dispose();
                }
            }
        }

        private void txtUserRemarkName_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
        }

        /// <summary>
        /// Clears the placeholder on first focus and switches the text back to black, so typed text
        /// is not shown in gray.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
            if (this.txtNoAcceptText.Text == this._text)
            {
                this.txtNoAcceptText.Text = "";
                this.txtNoAcceptText.ForeColor = Color.Black;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the initial state to match the accept option: radioButton1 is checked and the
        /// reason panel is hidden. AcceptButton is BtnOk, and CancelButton is BtnCancel, so Escape
        /// takes the cancel path.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddUserToFriendRequest));
            this.link_UserNo = new LinkLabel();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.txtNoAcceptText = new TextBox();
            this.panel2 = new Panel();
            this.BtnCancel = new CysabexXPStyleButton();
            this.BtnOk = new CysabexXPStyleButton();
            this.labShowText = new Label();
            this.PicUserIcon = new PictureBox();
            this.label3 = new Label();
            this.txtUserRemarkName = new TextBox();
            this.txtUserWorkGroup = new CysabexComboBox();
            this.label2 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.label1 = new Label();
            this.labSex = new Label();
            this.labZw = new Label();
            this.txtAge = new Label();
            this.panel2.SuspendLayout();
            ((ISupportInitialize) this.PicUserIcon).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            this.link_UserNo.AutoSize = true;
            this.link_UserNo.Font = new Font("Tahoma", 8.25f);
            this.link_UserNo.Location = new Point(59, 9);
            this.link_UserNo.Name = "link_UserNo";
            this.link_UserNo.Size = new Size(43, 13);
            this.link_UserNo.TabIndex = 100;
            this.link_UserNo.TabStop = true;
            this.link_UserNo.Text = "用户名";
            this.link_UserNo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_UserNo_LinkClicked);
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Font = new Font("Tahoma", 8.25f);
            this.radioButton1.Location = new Point(14, 101);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(109, 17);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "同意设为联系人";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new Font("Tahoma", 8.25f);
            this.radioButton2.Location = new Point(167, 101);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(49, 17);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "拒绝";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.txtNoAcceptText.BorderStyle = BorderStyle.FixedSingle;
            this.txtNoAcceptText.ForeColor = Color.Black;
            this.txtNoAcceptText.Location = new Point(7, 25);
            this.txtNoAcceptText.MaxLength = 30;
            this.txtNoAcceptText.Name = "txtNoAcceptText";
            this.txtNoAcceptText.ReadOnly = true;
            this.txtNoAcceptText.Size = new Size(308, 21);
            this.txtNoAcceptText.TabIndex = 3;
            this.txtNoAcceptText.Enter += new EventHandler(this.textBox1_Enter);
            this.panel2.BackgroundImage = (Image) resources.GetObject("panel2.BackgroundImage");
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 223);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(339, 33);
            this.panel2.TabIndex = 35;
            this.BtnCancel.BackColor = Color.FromArgb(0, 212, 208, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new Point(249, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnCancel.Size = new Size(78, 24);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.BtnOk.BackColor = Color.FromArgb(0, 212, 208, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new Point(165, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnOk.Size = new Size(78, 24);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            this.labShowText.BackColor = Color.WhiteSmoke;
            this.labShowText.BorderStyle = BorderStyle.FixedSingle;
            this.labShowText.Font = new Font("Tahoma", 8.25f);
            this.labShowText.Location = new Point(14, 53);
            this.labShowText.Name = "labShowText";
            this.labShowText.Size = new Size(310, 41);
            this.labShowText.TabIndex = 36;
            this.PicUserIcon.BackColor = Color.White;
            this.PicUserIcon.BorderStyle = BorderStyle.FixedSingle;
            this.PicUserIcon.Image = (Image) resources.GetObject("PicUserIcon.Image");
            this.PicUserIcon.Location = new Point(14, 8);
            this.PicUserIcon.Name = "PicUserIcon";
            this.PicUserIcon.Size = new Size(38, 38);
            this.PicUserIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.PicUserIcon.TabIndex = 62;
            this.PicUserIcon.TabStop = false;
            this.PicUserIcon.Tag = "0";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Tahoma", 8.25f);
            this.label3.Location = new Point(4, 48);
            this.label3.Name = "label3";
            this.label3.Size = new Size(35, 13);
            this.label3.TabIndex = 66;
            this.label3.Text = "分组:";
            this.txtUserRemarkName.BorderStyle = BorderStyle.FixedSingle;
            this.txtUserRemarkName.Font = new Font("Tahoma", 8.25f);
            this.txtUserRemarkName.Location = new Point(6, 22);
            this.txtUserRemarkName.MaxLength = 20;
            this.txtUserRemarkName.Name = "txtUserRemarkName";
            this.txtUserRemarkName.Size = new Size(309, 21);
            this.txtUserRemarkName.TabIndex = 63;
            this.txtUserRemarkName.Enter += new EventHandler(this.txtUserRemarkName_Enter);
            this.txtUserWorkGroup.BackColor = Color.White;
            this.txtUserWorkGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txtUserWorkGroup.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.txtUserWorkGroup.Location = new Point(6, 66);
            this.txtUserWorkGroup.MyBorderColor = Color.Black;
            this.txtUserWorkGroup.MyButtonImage = (Bitmap) resources.GetObject("txtUserWorkGroup.MyButtonImage");
            this.txtUserWorkGroup.Name = "txtUserWorkGroup";
            this.txtUserWorkGroup.CysabexSN = "CONTROL_SERIAL_PLACEHOLDER";
            this.txtUserWorkGroup.Size = new Size(309, 20);
            this.txtUserWorkGroup.TabIndex = 64;
            this.txtUserWorkGroup.Enter += new EventHandler(this.txtUserRemarkName_Enter);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Tahoma", 8.25f);
            this.label2.Location = new Point(4, 4);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 13);
            this.label2.TabIndex = 65;
            this.label2.Text = "备注名称:";
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Location = new Point(5, 120);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(342, 110);
            this.flowLayoutPanel1.TabIndex = 67;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtUserWorkGroup);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtUserRemarkName);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(319, 98);
            this.panel1.TabIndex = 68;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtNoAcceptText);
            this.panel3.Location = new Point(3, 107);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(319, 68);
            this.panel3.TabIndex = 68;
            this.panel3.Visible = false;
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 13);
            this.label1.TabIndex = 66;
            this.label1.Text = "拒绝理由:";
            this.labSex.AutoSize = true;
            this.labSex.Font = new Font("Tahoma", 8.25f);
            this.labSex.Location = new Point(59, 33);
            this.labSex.Name = "labSex";
            this.labSex.Size = new Size(35, 13);
            this.labSex.TabIndex = 10;
            this.labSex.Text = "性别:";
            this.labZw.AutoSize = true;
            this.labZw.Font = new Font("Tahoma", 8.25f);
            this.labZw.Location = new Point(221, 33);
            this.labZw.Name = "labZw";
            this.labZw.Size = new Size(35, 13);
            this.labZw.TabIndex = 24;
            this.labZw.Text = "职位:";
            this.txtAge.AutoSize = true;
            this.txtAge.Font = new Font("Tahoma", 8.25f);
            this.txtAge.Location = new Point(134, 33);
            this.txtAge.Name = "txtAge";
            this.txtAge.Size = new Size(35, 13);
            this.txtAge.TabIndex = 101;
            this.txtAge.Text = "年龄:";
            base.AcceptButton = this.BtnOk;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.BtnCancel;
            base.ClientSize = new Size(339, 256);
            base.Controls.Add(this.txtAge);
            base.Controls.Add(this.labZw);
            base.Controls.Add(this.labSex);
            base.Controls.Add(this.PicUserIcon);
            base.Controls.Add(this.labShowText);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.radioButton2);
            base.Controls.Add(this.radioButton1);
            base.Controls.Add(this.link_UserNo);
            base.Controls.Add(this.flowLayoutPanel1);
            this.Font = new Font("Tahoma", 8.25f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AddUserToFriendRequest";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "请求设为联系人";
            base.Load += new EventHandler(this.AddUserToFriendRequest_Load);
            base.FormClosing += new FormClosingEventHandler(this.AddUserToFriendRequest_FormClosing);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize) this.PicUserIcon).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
