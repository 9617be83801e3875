/*
 * Runs one group conversation window. Load registers the form with the main window MT, subscribes
 * to MT's skin, user-update and language events, and starts a background thread that fills the
 * member tree from the group's cached XML member list and then checks membership with the server.
 * When the message view's document finishes loading, the form subscribes to MGn's incoming
 * messages and loads earlier messages once. When the input box's document finishes loading, the
 * saved font and colour are applied. A rename is sent to the server first, then posted to the
 * group as a message and announced with a UGMS header; closing reverses the registrations. MT, MGn
 * and _MsgGroupId must be assigned before the form loads, because Load and the loader thread use
 * all three.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelnoRex
{
    [ComVisible(true)]
    public partial class MsgGroupForm : BririTo.CysabexForm.CysabexWindows
    {
        /// <summary>
        /// Group id. It forms the cache path MsgGroup\&lt;id&gt;\MsgGroupUserList.xml under the
        /// user folder, serves as the root of the document panel, and is passed to every server
        /// call for renaming, posting and the membership check.
        /// </summary>
        public string _MsgGroupId;
        /// <summary>
        /// 群组是否已打开
        /// </summary>
        public bool IsOpended
        {
            get
            {
                // Keeps no state of its own and returns the message view's IsFinish flag, so its
                // value depends entirely on ShowBox.
                return ShowBox.IsFinish;
            }
        }

        /// <summary>
        /// Main window that owns this form. Load adds the form to MT._OpenFormList and closing
        /// removes it. MT also supplies the small face image list, node creation and styling, and
        /// SendDataToServer.
        /// </summary>
        public MainHome MT;

        /// <summary>
        /// Face picker created in Load. Activated brings it forward when it is visible, so it stays
        /// above the chat window.
        /// </summary>
        FaceSelectForm_Windows _userFaceWindow;

        /// <summary>
        /// Tree node of the group. It supplies _MsgGroupType (1 shows the document and config
        /// buttons), _MsgGroupState (whether notifications are on) and the OnRecvMsg event
        /// subscribed once the message view is ready.
        /// </summary>
        public CysabexMsgGroupTreeNode MGn;
        /// <summary>
        /// Current user's node, found in LoadUserListPro by matching UserNo. Its ToolTipText holds
        /// that user's raw IsAdmin value ("2" or "3" grants the management menus).
        /// </summary>
        private CysabexUserTreeNode MyNode;

        /// <summary>
        /// Background thread running LoadData. Closing aborts it if it was created.
        /// </summary>
        Thread LoadDataThread;

        /// <summary>
        /// Each of the two try blocks runs separately, so a failure in layout setup does not stop
        /// the two boxes from getting their documents, and the reverse is also true.
        /// </summary>
        public MsgGroupForm()
        {
            try
            {
                InitializeComponent();

                // UserPaint with AllPaintingInWmPaint makes the form paint everything in WM_PAINT
                // without a separate background erase, and OptimizedDoubleBuffer draws off-screen
                // first. ResizeRedraw repaints the whole form on every resize.
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);

                // The size may range from 500x400 up to the primary screen's working area. The
                // form is then centred, for example a 700x500 form on a 1920x1040 working area
                // gets Left 610 and Top 270.
                this.MinimumSize = new Size(500, 400);
                this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
                this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;

                // Auto-scrolling of the right panel is turned off before set_panl_Right_control
                // arranges the panel.
                panl_Right.AutoScroll = false;
                set_panl_Right_control();

                panl_GroupInfo.AccessibleDescription = "Show";
            }
            catch
            {

            }
            // Failures here are swallowed like those above, so the form can still be shown even if
            // a box could not get its document.
            try
            {
                InputBox.CysabexSetDocument();
                ShowBox.CysabexSetDocument();
            }
            catch { }
        }

        #region 加载聊天窗口数据

        /// <summary>
        /// Order matters: the skin and user settings are applied before the background loader
        /// starts, and every event subscription made here through MT is paired with an
        /// unsubscription at closing, except the skin and language handlers.
        /// </summary>
        private void MsgForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.LoadSkin();
                // Registers the form in MT's open list; FormClosing removes it again.
                MT._OpenFormList.Add(this);

                MT.OnSkin += new MainHome.OnSkinCHandler(MT_OnSkin);

                // The member tree shares MT's small face list, so icons set by MT.SetUserIcon
                // index into that list.
                tree_GroupUserList.ImageList = MT.UsFaceSmallList;

                // Reads the notification state and the send-key, image scaling choices before any
                // message arrives.
                this.LoadUserConfig();

                // Only group type 1 keeps the document and config buttons and hides Exit. Any
                // other type hides both buttons and shows panel4 instead.
                if (MGn._MsgGroupType != 1)
                {
                    btn_Document.Visible = false;
                    btn_Config.Visible = false;
                    panel4.Visible = true;
                }
                else
                {
                    btn_Exit.Visible = false;
                }

                doc_show.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
                // Document panel set to type 3 with the group id as its root. LoadUserListPro
                // later adds a sub key and LoadData adds the upload right.
                doc_show.DocumentType = 3;
                doc_show.DocumentRootId = _MsgGroupId;

                _userFaceWindow = new FaceSelectForm_Windows();
                _userFaceWindow.OnSelectFace += new FaceSelectForm_Windows.OnSelectFaceEventArgsHandler(_userFaceWindow_OnSelectFace);
                _userFaceWindow.VisibleChanged += new EventHandler(_userFaceWindow_VisibleChanged);
                // Starts loading the default faces so the picker is filled before first use.
                _userFaceWindow.LoadDefaltFace_Thread();


                // Member loading reads a file and calls the server, so it runs off the UI thread.
                // LoadData returns to the UI thread through Invoke wherever it touches controls.
                LoadDataThread = new Thread(LoadData);
                LoadDataThread.IsBackground = true;
                // The null argument is ignored by LoadData.
                LoadDataThread.Start(null);

                MT.OnUserUpdate += new MainHome.OnUserUpdateHandler(MT_OnUserUpdate);

                // The designer text is in the default language, so translation runs only when
                // another language is selected. Later changes arrive through MT.OnSetLanguage.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    SetLanguage();
                }

                MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Asks for confirmation only when the user closes the window and the right panel shows
        /// more than one item. Any answer other than Yes cancels the close and leaves every
        /// subscription in place.
        /// </summary>
        private void MsgGroupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing && this.set_panl_Right_show_control_getCount() > 1)
                {
                    string message = "您有相关功能正在应用，是否关闭？";

                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        // String 721 replaces the literal prompt whenever a non-default language
                        // is selected.
                        message = CysabexSetLanguage.GetShowString(721);
                    }

                    if (CysabexStudioClass.Dialog.ShowMsgBox(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Removing a freshly built delegate works because delegates compare equal when
                // they have the same target and method. After this the closed form no longer
                // receives group messages.
                MGn.OnRecvMsg -= new CysabexMsgGroupTreeNode.OnRecvMsgEventArgsHandler(MGn_OnRecvMsg);

                MT.OnUserUpdate -= new MainHome.OnUserUpdateHandler(MT_OnUserUpdate);
                MT.OnSkin -= new MainHome.OnSkinCHandler(MT_OnSkin);
                MT.OnSetLanguage -= new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);

                // Stops the member loader if it is still running, so it cannot Invoke on a form
                // that is being torn down.
                if (LoadDataThread != null)
                {
                    LoadDataThread.Abort();
                }

                MT._OpenFormList.Remove(this);
            }
            catch
            {

            }
        }

        #endregion

        #region 加载聊天记录数据及上一条记录

        /// <summary>
        /// Runs once the input box's HTML document exists, which is when font, colour, IME mode and
        /// focus can be applied to it.
        /// </summary>
        private void InputBox_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                this.LoadFontAndColor();

                ClientStaticDataClass.SetIMEInput(InputBox);

                this.InputBox.CysabexFocus();
                // Reapplies the IME setting every time the input document gains focus, not only
                // the first time.
                this.InputBox.Document.Focusing += new HtmlElementEventHandler(Document_Focusing);
            }
            catch
            {

            }
        }

        void Document_Focusing(object sender, HtmlElementEventArgs e)
        {
            try
            {
                ClientStaticDataClass.SetIMEInput(InputBox);
            }
            catch
            {

            }
        }

        /// <summary>
        /// OnRecvMsg is subscribed here instead of in Load, so incoming messages are only delivered
        /// once the view has a document to write into.
        /// </summary>
        private void ShowBox_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // IsLoaded makes the subscriptions, the earlier messages and ReadMsg happen only on
                // the first completion, even if the view's document completes again.
                if (!IsLoaded)
                {
                    MGn.OnRecvMsg += new CysabexMsgGroupTreeNode.OnRecvMsgEventArgsHandler(MGn_OnRecvMsg);

                    this.LoadLastMsgList();

                    // ReadMsg runs on its own background thread, so the UI stays responsive while it
                    // works.
                    new Thread(ReadMsg) { IsBackground = true }.Start();
                    this.ShowBox.SizeChanged += new EventHandler(ShowBox_SizeChanged);
                }

                IsLoaded = true;


            }
            catch
            {

            }
        }

        /// <summary>
        /// Only the left button closes the window. The close still goes through
        /// MsgGroupForm_FormClosing and its confirmation.
        /// </summary>
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                this.Close();
            }
            catch
            {

            }
        }

        #endregion

        void MsgForm_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Becomes true after the first ShowBox document completion and is never reset, so earlier
        /// messages load only once per form.
        /// </summary>
        public bool IsLoaded;



        #region 窗口激活时让输入框获得焦点

        /// <summary>
        /// Written on the UI thread by Activated and Deactivate, and read 500 ms later by
        /// setinputboxfocus_active on a worker thread.
        /// </summary>
        private bool IsActivated;

        /// <summary>
        /// Sets the active flag before the delay thread starts, so a Deactivate arriving within the
        /// delay cancels the focus change.
        /// </summary>
        private void MsgForm_Activated(object sender, EventArgs e)
        {
            try
            {
                IsActivated = true;
                if (_userFaceWindow != null && _userFaceWindow.Visible)
                {
                    _userFaceWindow.Activate();
                }

                new Thread(setinputboxfocus_active) { IsBackground = true }.Start();

            }
            catch
            {

            }
        }

        private void MsgGroupForm_Deactivate(object sender, EventArgs e)
        {
            IsActivated = false;
        }

        /// <summary>
        /// Waits 500 ms, then gives focus only if the form is still active and not minimized. For
        /// example, if the user activates and switches away within 300 ms, nothing happens.
        /// BeginInvoke followed by EndInvoke runs setinputboxfocus on the UI thread and blocks this
        /// thread until it is done.
        /// </summary>
        void setinputboxfocus_active()
        {
            try
            {
                Thread.Sleep(500);

                if (!IsActivated)
                {
                    return;
                }

                if (this.WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                IAsyncResult result = this.BeginInvoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(setinputboxfocus));
                this.EndInvoke(result);
            }
            catch
            {

            }
        }

        void setinputboxfocus()
        {
            try
            {
                ClientStaticDataClass.SetIMEInput(this.InputBox);
                // Before the input box finishes loading its Document is null, so only the IME
                // setting is applied in that case.
                if (this.InputBox.Document != null)
                {
                    this.InputBox.CysabexFocus();
                }
            }
            catch
            {

            }
        }

        #endregion

        /// <summary>
        /// Scrolls to the newest message after a resize unless the form is minimized. It then
        /// starts the same delayed focus attempt, which is itself skipped while minimized.
        /// </summary>
        private void MsgGroupForm_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (WindowState != FormWindowState.Minimized)
                {
                    this.ShowboxScrollToEnd();
                }

                new Thread(setinputboxfocus_active) { IsBackground = true }.Start();
            }
            catch
            {

            }
        }




        #region 窗口控制事件

        private void LoadUserConfig()
        {
            try
            {

                // Calls the menu click handlers directly with a null argument so the start-up
                // state goes through the same code as a user click.
                if (this.MGn._MsgGroupState)
                {
                    this.群组消息提示ToolStripMenuItem_Click(this.群组消息提示ToolStripMenuItem, null);
                }
                else
                {
                    this.禁用群组消息提示ToolStripMenuItem_Click(this.禁用群组消息提示ToolStripMenuItem, null);
                }

                // Ctrl+Enter sending is the default. A missing or non-boolean SendMsgKeys value
                // makes bool.Parse throw, the exception is caught, and true is kept.
                bool sendmsgkh = true;

                try
                {
                    sendmsgkh = bool.Parse(SystemConfig.GetConfig("SendMsgKeys"));
                }
                catch { }

                // The main menu and the send button's menu each have a copy of the two options.
                // Both copies get the same value, and Enter is always the opposite of Ctrl+Enter.
                this.ctrlEnter键发送ToolStripMenuItem1.Checked = sendmsgkh;
                this.ctrlEnter键发送ToolStripMenuItem2.Checked = sendmsgkh;
                this.enter键发送ToolStripMenuItem1.Checked = !sendmsgkh;
                this.enter键发送ToolStripMenuItem2.Checked = !sendmsgkh;

                try
                {
                    // If ImageAutoSize cannot be parsed, the menu item and both boxes keep their
                    // designer state.
                    this.图片自动缩放ToolStripMenuItem.Checked = bool.Parse(SystemConfig.GetConfig("ImageAutoSize"));
                    this.ShowBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
                    this.InputBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
                }
                catch
                {

                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Changes only the input box's body colour and font, from saved settings; missing or bad
        /// values leave the current look unchanged.
        /// </summary>
        private void LoadFontAndColor()
        {
            try
            {
                string color = SystemConfig.GetConfig("FontColor");
                if (color != "")
                {
                    // The colour is stored as a signed ARGB integer. For example, "-16777216" is
                    // 0xFF000000, which is opaque black.
                    InputBox.BodyColor = Color.FromArgb(int.Parse(color));
                }

                string font = SystemConfig.GetConfig("Font");
                string fontsize = SystemConfig.GetConfig("FontSize");
                string fontbody = SystemConfig.GetConfig("FontBold");
                string fontitalic = SystemConfig.GetConfig("FontItalic");
                // The font is applied only when all four settings are present. The flags are
                // combined into a style: FontBold "True", FontItalic "False" and FontSize "10.5"
                // give a 10.5 pt bold font. A parse failure is caught and the previous font is
                // kept.
                if (font != "" && fontsize != "" && fontbody != "" && fontitalic != "")
                {
                    bool _FontBody = bool.Parse(fontbody);
                    bool _FontItalic = bool.Parse(fontitalic);

                    if (_FontBody)
                    {
                        if (_FontItalic)
                        {
                            InputBox.BodyFont = new Font(font, float.Parse(fontsize), FontStyle.Bold | FontStyle.Italic);
                        }
                        else
                        {
                            InputBox.BodyFont = new Font(font, float.Parse(fontsize), FontStyle.Bold);
                        }
                    }
                    else if (_FontItalic)
                    {
                        InputBox.BodyFont = new Font(font, float.Parse(fontsize), FontStyle.Italic);
                    }
                    else
                    {
                        InputBox.BodyFont = new Font(font, float.Parse(fontsize));
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The new title is committed either when the box loses focus or when Enter is pressed.
        /// </summary>
        private void txtSetTitle_Leave(object sender, EventArgs e)
        {
            this.setformtitle_fun();
        }

        private void txtSetTitle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            this.setformtitle_fun();
        }

        /// <summary>
        /// Does nothing when the trimmed text is empty or equals the current caption.
        /// SetFormTitleText keeps the caption and the box equal, so a Leave that follows an Enter
        /// does not send the rename twice.
        /// </summary>
        private void setformtitle_fun()
        {
            if (this.txtSetTitle.Text.Trim() == this.Text || this.txtSetTitle.Text.Trim() == "")
            {
                return;
            }

            // The server rename comes first. On failure a system message (string 793 in a
            // non-default language) is shown in the view and the caption stays as it was.
            if (!ClientServerDataClass.ClientMsgGroupSetName(this._MsgGroupId, this.txtSetTitle.Text.Trim(), ClientStaticDataClass.UserNo))
            {
                string msg2 = "主题设置失败!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msg2 = CysabexSetLanguage.GetShowString(793);
                }

                ShowMsgToShowBox(msg2, BelreRio.SelnoRex_UserMsg_Type.系统消息);
                return;
            }

            // The caption changes as soon as the server accepts the rename, even if the notice
            // that follows fails.
            this.SetFormTitleText(this.txtSetTitle.Text.Trim());

            try
            {
                // The new title is posted to the group as message type 3 with a UTF-8 body. Its id
                // is the eight characters at positions 16 to 23 of a new GUID in its 32-digit hex
                // form.
                byte[] addmsg = Encoding.UTF8.GetBytes(this.txtSetTitle.Text.Trim());

                if (!ClientServerDataClass.ClientMsgGroupAddMsgTo(_MsgGroupId, Guid.NewGuid().ToString("N").Substring(16, 8), ClientStaticDataClass.UserNo, addmsg, 3))
                {

                    // If the post fails, the method returns without sending the header or logging
                    // anything.
                    return;
                }

                // UGMS header addressed to "MsgGroup" and carrying the group id and the sender's
                // number, sent through MT after the post succeeds.
                BelreRio.SelnoRex_Msg_Sturct sendhead = new BelreRio.SelnoRex_Msg_Sturct();
                sendhead.Id = _MsgGroupId;
                sendhead.DataHead = "UGMS";
                sendhead.ToUserNo = "MsgGroup";
                sendhead.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(sendhead);
            }
            catch (Exception ex)
            {
                // Exceptions from posting or sending are only logged; the rename itself has
                // already happened.
                ClientStaticDataClass.LogWrite("发送群组消息异常1:" + ex.ToString());
            }
        }

        /// <summary>
        /// Keeps the caption and the edit box identical, which lets setformtitle_fun detect an
        /// unchanged title.
        /// </summary>
        public void SetFormTitleText(string text)
        {
            try
            {
                this.Text = text;
                txtSetTitle.Text = text;
            }
            catch
            {

            }
        }

        #endregion

        #region 加载群用户列表

        /// <summary>
        /// Runs on LoadDataThread. The member tree is built from the cache before the server
        /// membership check. If that check fails, the UI thread shows a warning and closes the
        /// form, and group info, the member list and the upload right are not loaded.
        /// </summary>
        private void LoadData(object obj)
        {
            this.LoadUserListPro();

            if (!ClientServerDataClass.ClientMsgGroupIsGroupUser(this._MsgGroupId, ClientStaticDataClass.UserNo))
            {
                this.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(UserIsNotGroupUsers));
                return;
            }

            this.Invoke(new MainHome.MyVoid(LoadMsgGroupInfo));

            this.Invoke(new MainHome.MyVoid(this.LoadUserList));

            // Members may upload group documents only when the current user's role item "群发" is
            // true.
            doc_show.UserIsUploadFile = SelnoRex_UserRole_Class.GetRoleItemBoolValue("群发");
        }

        /// <summary>
        /// Called through Invoke, so the modal warning and Close run on the UI thread while the
        /// loader thread waits for them.
        /// </summary>
        private void UserIsNotGroupUsers()
        {
            string msg2 = "您已不是当前群组用户。";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                msg2 = CysabexSetLanguage.GetShowString(722);
            }

            CysabexStudioClass.Dialog.ShowMsgBox(msg2, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            this.Close();
            return;
        }

        /// <summary>
        /// The current user's group card name, taken by LoadUserListPro from the MsgGroupUserName
        /// column of the row that matches their number.
        /// </summary>
        public string _MsgGroupUserName;

        /// <summary>
        /// Returns the member's group card name, or UserTName when the card name is empty or the
        /// column is missing. If there is no matching row or the file cannot be read, the number
        /// passed in is returned unchanged.
        /// </summary>
        string GetUserName(string userno)
        {
            DataTable dt = new DataTable();
            try
            {
                dt.ReadXml(ClientStaticDataClass.GetUserFolder + "\\MsgGroup\\" + this._MsgGroupId + "\\MsgGroupUserList.xml");
                // Single quotes are doubled for the filter expression, so a number such as a'b
                // becomes UserNo ='a''b'. A null number matches as an empty string but is returned
                // as null.
                DataRow[] mar = dt.Select("UserNo ='" + (userno ?? "").Replace("'", "''") + "'");
                if (mar.Length != 0)
                {
                    string _msgUserName = "";
                    try
                    {
                        _msgUserName = mar[0]["MsgGroupUserName"].ToString();
                    }
                    catch { }

                    if (_msgUserName == "")
                    {
                        userno = mar[0]["UserTName"].ToString();
                    }
                    else
                    {
                        userno = _msgUserName;
                    }
                }

                dt.Dispose();
                return userno;
            }
            catch { }

            dt.Dispose();
            return userno;
        }

        /// <summary>
        /// Runs on the loader thread and builds every node first, then adds them all in one UI
        /// call. If the cache file is missing or unreadable, nothing is added and no error is
        /// shown.
        /// </summary>
        public void LoadUserListPro()
        {
            try
            {
                string userlistfile = ClientStaticDataClass.GetUserFolder + "\\MsgGroup\\" + _MsgGroupId + "\\MsgGroupUserList.xml";

                if (!File.Exists(userlistfile))
                {
                    return;
                }

                DataTable dt = new DataTable();
                try
                {
                    dt.ReadXml(userlistfile);
                }
                catch
                {
                    return;
                }

                // Every member's UserOnline is set to "3" before sorting, so online state does not
                // affect the order. The tie-breakers then apply: IsAdmin descending puts owners
                // (3) before administrators (2), then UserLevel, then UserTName.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["UserOnline"] = "3";
                }

                dt.DefaultView.Sort = "UserOnline,IsAdmin DESC,UserLevel,UserTName";

                Queue<TreeNode> qNode = new Queue<TreeNode>();
                #region 加载相关用户

                for (int i = 0; i < dt.DefaultView.Count; i++)
                {
                    int ol = 0;
                    try
                    {
                        // Parses the forced value "3"; if parsing fails, ol stays 0. The result is
                        // cast to UserOnlineState for the new node.
                        ol = int.Parse(dt.DefaultView[i]["UserOnline"].ToString());
                    }
                    catch { }

                    #region 排序
                    CysabexUserTreeNode _tre = this.MT.CreateNewUserTreeNode(dt.DefaultView[i]["UserNo"].ToString(), dt.DefaultView[i]["UserTName"].ToString(), (UserOnlineState)ol);
                    this.MT.SetUserIcon(_tre);

                    string _BusinessName = "";
                    try
                    {
                        _BusinessName = dt.DefaultView[i]["MsgGroupUserName"].ToString();
                    }
                    catch { }



                    // Only other members get the user context menu, so actions such as removing a
                    // member cannot target yourself. For yourself, the card name is recorded
                    // instead.
                    if (_tre.Name != ClientStaticDataClass.UserNo)
                    {
                        _tre.ContextMenuStrip = this.userdropmenu;
                    }
                    else
                    {
                        try
                        {
                            _MsgGroupUserName = dt.DefaultView[i]["MsgGroupUserName"].ToString();
                        }
                        catch { }
                    }

                    try
                    {
                        // If UserLevel is missing or not a number, the node keeps its existing
                        // level, and SetUserLevelShowColor colours it from that value.
                        _tre._UserLevel = int.Parse(dt.DefaultView[i]["UserLevel"].ToString());
                    }
                    catch
                    {

                    }
                    this.MT.SetUserLevelShowColor(_tre);

                    // ToolTipText holds the raw IsAdmin value; the switch and the MyNode check
                    // both read it. Role "2" shows the card name or real name with [☆], "3" with
                    // [★], and any other value shows the card name only when one is set.
                    _tre.ToolTipText = dt.DefaultView[i]["IsAdmin"].ToString();//管理员
                    switch (_tre.ToolTipText)
                    {
                        case "2":
                            if (_BusinessName.Trim() != "")
                            {
                                _tre.SetUserShowText(_BusinessName + " [☆]");
                            }
                            else
                            {
                                _tre.SetUserShowText(_tre._UserTName + " [☆]");
                            }


                            // Administrators and the owner get the document sub key when the row
                            // is the current user.
                            if (_tre.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";
                            }
                            break;
                        case "3"://群主
                            if (_BusinessName.Trim() != "")
                            {
                                _tre.SetUserShowText(_BusinessName + " [★]");
                            }
                            else
                            {
                                _tre.SetUserShowText(_tre._UserTName + " [★]");
                            }

                            if (_tre.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";

                                // Only the owner's own row enables title editing, so only owners
                                // can rename the group.
                                this.Invoke(new MethodInvoker(delegate { this.txtSetTitle.Enabled = true; }));
                            }
                            break;
                        default:
                            if (_BusinessName.Trim() != "")
                            {
                                _tre.SetUserShowText(_BusinessName);
                            }
                            break;
                    }

                    if (_tre.Name == ClientStaticDataClass.UserNo)
                    {
                        this.MyNode = _tre;
                        // The member-settings and card-settings menu items become visible for
                        // administrators and owners; they are never hidden here.
                        if (this.MyNode.ToolTipText == "2" || this.MyNode.ToolTipText == "3")
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                this.群组用户设置ToolStripMenuItem.Visible = true;
                                this.用户群组名片设置ToolStripMenuItem.Visible = true;
                            }));
                        }
                    }

                    qNode.Enqueue(_tre);
                    #endregion
                }

                dt.Dispose();
                TreeNode[] nodes = qNode.ToArray();

                // Invoke blocks the loader thread until the whole batch is added to
                // tree_GroupUserList on the UI thread.
                this.Invoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), this.tree_GroupUserList, nodes);


                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while building nodes is logged and the tree is left unfilled.
                ClientStaticDataClass.LogWrite("加载群组用户列表异常_1:" + ex.ToString());
            }
        }

        #endregion

        #region 窗体控件

        private System.ComponentModel.IContainer components;
        private BririTo.CysabexImagePanels cysabexImagePanels1;
        private BririTo.CysabexMainMeun menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 发送信息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 传送文件ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 传送文件夹ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem 查看聊天记录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 关闭ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 编辑ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 撤消ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 还原ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 剪切ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem 颜色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 功能GToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 屏幕截图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 隐藏当前窗口截图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enter键发送ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ctrlEnter键发送ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 窗口WToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 最大化ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 最小化ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 还原ToolStripMenuItem1;
        private BririTo.CysabexImagePanels panlLine;
        private BririTo.CysabexImageFlowLayoutPanel palToolBar;
        private System.Windows.Forms.Panel panl_Main;
        private BririTo.CysabexImagePanels cysabexImagePanels2;
        private System.Windows.Forms.Splitter splitter1;
        private BririTo.CysabexDropDownButton btn_Close;
        private BririTo.CysabexDropDownButton btn_Send_Msg;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.ToolStrip MsgToolBar;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton tool_FaceButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem 图片ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 屏幕截图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 隐藏当前窗口截图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private BririTo.CysabexImagePanels cysabexImagePanels3;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// ShowBox shows the conversation and InputBox is the editor; each raises
        /// DocumentCompleted, which drives the rest of the setup above.
        /// </summary>
        private BririTo.CysabexSuperBoxPro ShowBox;
        private BririTo.CysabexSuperBoxPro InputBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.FlowLayoutPanel panl_Right;
        private System.Windows.Forms.ContextMenuStrip menu_Send;
        private System.Windows.Forms.ToolStripMenuItem enter键发送ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ctrlEnter键发送ToolStripMenuItem2;
        private System.Windows.Forms.Panel panl_GroupInfo;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem 清屏ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem 查看聊天记录ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem 绘图板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toobalMsgTs;
        private System.Windows.Forms.ToolStripMenuItem 禁用群组消息提示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem 群组消息提示ToolStripMenuItem;
        private BririTo.CysabexImagePanels cysabexImagePanels4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox txt_GroupDetailInfo;
        private BririTo.CysabexImagePanels cysabexImagePanels5;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Member tree filled by LoadUserListPro; each node's Name is the member's number, which is
        /// matched against the current user.
        /// </summary>
        private System.Windows.Forms.TreeView tree_GroupUserList;
        private System.Windows.Forms.Label labUserCount;
        private System.Windows.Forms.Panel panel_FindUser;
        private System.Windows.Forms.ContextMenuStrip userdropmenu;
        private System.Windows.Forms.ToolStripMenuItem 聊天窗口ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem 从群中移除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
        private BririTo.CysabexImageFlatPanel btn_SerachUserS;
        private System.Windows.Forms.TextBox txtFindUser;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem 群组用户设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 群组名片设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看群资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private UserMsgShortShowControl panl_usermsg;
        /// <summary>
        /// Group document panel whose type, root, sub key and upload right are set in Load,
        /// LoadUserListPro and LoadData.
        /// </summary>
        private Document_Control doc_show;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 群文档ToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel PanelSendfile_Space;
        private BririTo.CysabexImageFlatPanel btn_Sendfile;
        private BririTo.CysabexImageFlatPanel btn_Document;
        private BririTo.CysabexImageFlatPanel btn_Config;
        private BririTo.CysabexImageFlatPanel btn_Exit;
        private System.Windows.Forms.ContextMenuStrip menu_sendFile;
        private System.Windows.Forms.ToolStripMenuItem 传文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 传送文件夹ToolStripMenuItem1;
        private BririTo.CysabexImageFlatPanel btn_ShowMsgDetail;
        private System.Windows.Forms.ToolStripMenuItem 设为联系人ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.Panel showRigthPanl_NextButton;
        private BririTo.CysabexImageFlatPanel btn_MySelectPanl_Up;
        private BririTo.CysabexImageFlatPanel btn_MySelectPanl_Down;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSetTitle;
        private System.Windows.Forms.ToolStripMenuItem 用户通知ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 用户群组名片设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem 图片自动缩放ToolStripMenuItem;
        private System.Windows.Forms.Panel pan_Top_Toolbar;
        private System.Windows.Forms.ContextMenuStrip menu_Msg;
        private System.Windows.Forms.ToolStripMenuItem 删除消息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 撤回消息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

        #endregion
    }
}
