/*
 * Handles the chat side of the main window: reconnecting after the server link drops, opening
 * private chat and profile windows, the friend-tree and company-tree context menus, hover profile
 * panels, the find-user form, and incoming chat, recall, typing and file-transfer notices. Each
 * incoming handler takes a SelnoRex_Msg_Sturct and finds the sender's tree node with FindTreeNode.
 * Unknown senders are usually added with MyOtherUserAdd and blacklisted ones are dropped. The
 * handlers then hand the data to the node or its _UserMsg_Form. Shared state includes
 * ClientStaticDataClass.ServerOnline, IsLoginCallback, _LastShowUserTreeNode,
 * treeCompanyList_tempNode, TempFindUserForm and lockrecvfile. Once reconnected, pending server
 * data loads in a fixed order: files, then friend commands and voice messages on background
 * threads, then chat messages, then group messages.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Drawing;
using BelreRio;
using ObvoNo;

using File = System.IO.File;
using Path = System.IO.Path;
using Directory = System.IO.Directory;

using System.Drawing.Imaging;
using CysabexStudioClass;
using System.IO;
namespace SelnoRex
{
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        #region 连接服务器监视
        /// <summary>
        /// 断线重连
        /// </summary>
        private void ReConnectToServer()
        {
            // Sleeps throughout, for seconds at a time, so calling this on the UI thread would
            // freeze the window until the server answers.
            try
            {
                // Each round makes up to five connection attempts, and rounds repeat until
                // ServerOnline turns true. The only other way out is an exception. A round against
                // an unreachable server takes at least 5 × 2 s = 10 s plus the random delay.
                while (!ClientStaticDataClass.ServerOnline)
                {
                    // The round starts after a random wait from GetRandomNum(true), so rounds do
                    // not begin at a fixed rhythm.
                    Thread.Sleep(ClientStaticDataClass.GetRandomNum(true));
                    reconnectflashicon();
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(2000);
                        // A cheap reachability probe of ServerIp runs before any TCP connect is
                        // tried.
                        if (ClientServerDataClass.TestConnectServer(ClientStaticDataClass.ServerIp, false))
                        {
                            // A null reply means the server cannot yet resolve this user. The
                            // attempt waits another 2 s and is counted as one of the five.
                            string dt = ClientServerDataClass.ClientGetUserNo(ClientStaticDataClass.UserNo);
                            if (dt == null)
                            {
                                Thread.Sleep(2000);
                                continue;
                            }

                            // After connecting, the user info is sent, and IsLoginCallback is
                            // expected to be set by the login reply handled elsewhere.
                            if (STcpConn.Connect())
                            {
                                STcpConn.SendUserInfo();
                                // Polls once a second. sec goes 1..10 with a sleep each time and
                                // breaks when it reaches 11, so the wait for the login reply is at
                                // most about 10 s.
                                int sec = 0;
                                while (!IsLoginCallback)
                                {
                                    sec++;
                                    if (sec > 10)
                                    {
                                        break;
                                    }
                                    Thread.Sleep(1000);
                                }
                                // Only a confirmed login marks the client online. The break leaves
                                // the five-attempt loop, and the outer while then ends because
                                // ServerOnline is now true.
                                if (IsLoginCallback)
                                {
                                    ClientStaticDataClass.ServerOnline = true;
                                    panl_plugins._Set_Plus_User_OutLine(ClientStaticDataClass.ServerOnline);
                                    LastConnectedDateTime = DateTime.Now;
                                    SetOnline(true);
                                    break;
                                }
                            }
                        }
                    }

                    // Stops the flashing begun by reconnectflashicon. A failed round leaves the
                    // offline icon in place before the next round starts.
                    FlashMdiIcon_Stop();
                    if (ClientStaticDataClass.ServerOnline)
                    {
                        SetMainMdiIcon(CysabexMsgTypes.Msg_Normal);
                    }
                    else
                    {
                        SetMainMdiIcon(CysabexMsgTypes.Msg_Outline);
                    }
                }

                // Reload order after reconnecting: the pending file list runs synchronously first,
                // friend-add commands and voice messages start on background threads, then offline
                // chat messages, then group messages. The short sleeps space out these server
                // requests.
                Thread.Sleep(200);
                LoadUserRecvFileFromServer();
                Thread.Sleep(200);
                new Thread(new ThreadStart(LoadCmdAddFriend)) { IsBackground = true }.Start();
                new Thread(new ThreadStart(LoadRecordSound)) { IsBackground = true }.Start();

                Thread.Sleep(1000);
                LoadServerUserMsg();
                Thread.Sleep(1000);
                LoadMsgGroupMsg();
            }
            catch (Exception ex)
            {
                // Any exception ends reconnection for good, because this method has no retry
                // outside the loop.
                ClientStaticDataClass.LogWrite("断线重连异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 打开用户聊天窗口
        /// </summary>
        /// <param name="stn"></param>
        public void OpenUserMsgForm(CysabexUserTreeNode stn)
        {
            // Opens the chat window on the node that lives in the friend tree, found by user
            // number with type 1, which is not necessarily the node passed in. If the user is not
            // in the tree and the client is offline, nothing opens. Otherwise a new other-user
            // node is built from the passed node's text and online state.
            try
            {
                if (stn == null)
                {
                    return;
                }

                if (this.InvokeRequired)
                {
                    // BeginInvoke followed at once by EndInvoke makes a worker-thread caller wait
                    // until the UI thread has opened the window.
                    IAsyncResult result = BeginInvoke(new MyTreeNodeFun(OpenUserMsgForm), new object[] { stn });
                    EndInvoke(result);
                    return;
                }

                CysabexUserTreeNode temp_stn = FindTreeNode(stn._UserNo, 1);
                if (temp_stn == null)
                {
                    if (!ClientStaticDataClass.ServerOnline)
                    {
                        return;
                    }

                    temp_stn = MyOtherUserAdd(stn._UserNo, stn.Text, (int)stn._UserOnline);
                }

                temp_stn.OpenUserMsg_Form(this);
                temp_stn.SetFormIcon(UsFaceList.Images[temp_stn.ImageKey]);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("打开私聊窗口异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开用户聊天窗口
        /// </summary>
        /// <param name="stn"></param>
        public void OpenUserMsgFormHide(CysabexUserTreeNode stn)
        {
            // Differs from OpenUserMsgForm only in calling OpenUserMsg_Form_Hide. The file-notice
            // handlers below call it before they use stn._UserMsg_Form.
            try
            {
                if (stn == null)
                {
                    return;
                }

                if (this.InvokeRequired)
                {
                    IAsyncResult result = BeginInvoke(new MyTreeNodeFun(OpenUserMsgFormHide), new object[] { stn });
                    EndInvoke(result);
                    return;
                }

                CysabexUserTreeNode temp_stn = FindTreeNode(stn._UserNo, 1);
                if (temp_stn == null)
                {
                    if (!ClientStaticDataClass.ServerOnline)
                    {
                        return;
                    }

                    temp_stn = MyOtherUserAdd(stn._UserNo, stn.Text, (int)stn._UserOnline);
                }

                temp_stn.OpenUserMsg_Form_Hide(this);
                temp_stn.SetFormIcon(UsFaceList.Images[temp_stn.ImageKey]);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("打开私聊窗口异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开用户聊天窗口
        /// </summary>
        /// <param name="userNo"></param>
        public CysabexUserTreeNode OpenUserMsgForm(string userNo)
        {
            // Resolves a user number to a node and opens its chat. A user already in the tree
            // opens directly. Otherwise ClientGetMyInfo must return at least one row before the
            // user is added as an other user. Returns the node, or null when the server has no
            // record, the add fails or an exception is logged. Unlike the node overload, this path
            // does not check ServerOnline first.
            try
            {
                CysabexUserTreeNode stn = FindTreeNode(userNo, 1);
                if (stn != null)
                {
                    OpenUserMsgForm(stn);
                    return stn;
                }

                DataTable dt = ClientServerDataClass.ClientGetMyInfo(userNo);
                if (dt == null)
                {
                    return null;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return null;
                }
                dt.Dispose();
                stn = MyOtherUserAdd(userNo);
                if (stn == null)
                {
                    return null;
                }
                OpenUserMsgForm(stn);
                return stn;
            }
            catch (Exception ey)
            {
                ClientStaticDataClass.LogWrite("打开私聊窗口异常1:" + ey.ToString());
            }
            return null;
        }

        /// <summary>
        /// Shows the extension submenu only when it has items, and tags each item with the selected
        /// node so its click handler knows the target. "Set as contact" shows only for nodes
        /// directly under the blacklist or other-link groups. With no selected node, the exception
        /// is swallowed and visibility keeps its previous state.
        /// </summary>
        private void UserDorpdownMenu_Opened(object sender, EventArgs e)
        {
            try
            {
                if (扩展ToolStripMenuItem.DropDownItems.Count > 0)
                {
                    扩展ToolStripMenuItem.Visible = true;
                    for (int i = 0; i < 扩展ToolStripMenuItem.DropDownItems.Count; i++)
                    {
                        扩展ToolStripMenuItem.DropDownItems[i].Tag = TreeFriendList.SelectedNode;
                    }
                }
                else
                {
                    扩展ToolStripMenuItem.Visible = false;
                }
                if (TreeFriendList.SelectedNode.Parent == MyBlackUser || TreeFriendList.SelectedNode.Parent == MyOtherLinkUser)
                {
                    设置为联系人ToolStripMenuItem11.Visible = true;
                }
                else
                {
                    设置为联系人ToolStripMenuItem11.Visible = false;
                }
            }
            catch
            {

            }
        }
        #endregion

        #region 显示主窗口


        /// <summary>
        /// A left click on the own name opens the own profile, and only while online.
        /// </summary>
        private void LabUserName_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (!ClientStaticDataClass.ServerOnline)
            {
                return;
            }

            ShowUserInfoWindows(ClientStaticDataClass.UserNode);
        }

        /// <summary>
        /// Crossing onto the name label clears any hover border left on the detail label.
        /// </summary>
        private void LabUserName_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                LabUserDetail.BorderStyle = BorderStyle.None;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the signature editor modally. On OK the label text is recomputed, because the
        /// remark may have changed. The form is disposed either way.
        /// </summary>
        private void LabUserDetail_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }

                UserDetailForm ndf = new UserDetailForm();
                ndf.MT = this;
                ndf.Text = LabUserName.Text;
                ndf.Icon = CysabexImageClass.ImageToIcon(UsFaceList.Images[ClientStaticDataClass.UserNode.ImageKey]);

                if (ndf.ShowDialog() == DialogResult.OK)
                {
                    ShowUserDetail_Fun();
                }
                ndf.Dispose();
            }
            catch
            {
            }
        }

        private void LabUserDetail_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Coordinates are relative to the label. Zero or negative values, or values past
                // this form's size, clear the border; anything else draws a single-line border.
                if (e.X <= 0 || e.Y <= 0 || e.X >= this.Width || e.Y >= this.Height)
                {
                    if (LabUserDetail.BorderStyle != BorderStyle.None)
                    {
                        LabUserDetail.BorderStyle = BorderStyle.None;
                    }
                }
                else
                {
                    LabUserDetail.BorderStyle = BorderStyle.FixedSingle;
                }
            }
            catch
            {
            }
        }

        private void LabUserDetail_SizeChanged(object sender, EventArgs e)
        {
            ShowUserDetail_Fun();
        }

        /// <summary>
        /// Fits the user's remark into the label. The number of characters that fit is estimated as
        /// label width divided by 90% of the first character's measured width. Example: width 180
        /// and a first char of 12 px give 12 × 0.9 = 10.8, cast to 10, so n = 18. A 25-char remark
        /// shows its first 18 chars plus "…", and a 17-char remark shows whole.
        /// </summary>
        private void ShowUserDetail_Fun()
        {
            try
            {
                if (ClientStaticDataClass.UserNode == null)
                {
                    return;
                }
                // A null remark leaves the label untouched, while an empty one clears it.
                if (ClientStaticDataClass.UserNode.RemarkText == null)
                {
                    return;
                }
                if (ClientStaticDataClass.UserNode.RemarkText.Length == 0)
                {
                    LabUserDetail.Text = "";
                    return;
                }

                SolidBrush b = new SolidBrush(LabUserDetail.ForeColor);
                Graphics g = Graphics.FromHwnd(LabUserDetail.Handle);
                SizeF FontSize = g.MeasureString(ClientStaticDataClass.UserNode.RemarkText, LabUserDetail.Font);
                SizeF charFontSize = g.MeasureString(ClientStaticDataClass.UserNode.RemarkText.Substring(0, 1), LabUserDetail.Font);
                g.Dispose();
                b.Dispose();
                // When 90% of the char width truncates to 0, this division throws and the catch
                // leaves the label text unchanged.
                int n = LabUserDetail.Width / (int)((float)charFontSize.Width * 0.9);
                string showtext = null;
                // Strict less-than: a remark exactly n chars long still gets "…" appended after
                // all n chars.
                if (ClientStaticDataClass.UserNode.RemarkText.Length < n)
                {
                    showtext = ClientStaticDataClass.UserNode.RemarkText;
                }
                else
                {
                    showtext = ClientStaticDataClass.UserNode.RemarkText.Substring(0, n) + "…";
                }
                LabUserDetail.Text = showtext;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaving the label always clears the hover border, covering the case where MouseMove did
        /// not fire at the edge.
        /// </summary>
        private void LabUserDetail_MouseLeave(object sender, EventArgs e)
        {
            if (LabUserDetail.BorderStyle != BorderStyle.None)
            {
                LabUserDetail.BorderStyle = BorderStyle.None;
            }
        }
        #endregion


        #region 测试ToolStripMenuItem_Click
        /// <summary>
        /// Viewing a profile needs both a selected node and a live server connection.
        /// </summary>
        private void 查看资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TreeFriendList.SelectedNode == null)
            {
                return;
            }

            if (!ClientStaticDataClass.ServerOnline)
            {
                return;
            }
            
            ShowUserInfoWindows(TreeFriendList.SelectedNode as CysabexUserTreeNode);
        }
        /// <summary>
        /// Chat history opens only for user-type nodes, not group or folder nodes.
        /// </summary>
        private void 查看聊天记录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
            if (stn == null || stn._TreeType != (int)ClientStaticDataClass.TreeTypes.UserNode)
            {
                return;
            }
            OpenShowMsgForm(stn);
        }
        /// <summary>
        /// Shows the default prompt, or string 225 from the language table when a non-default
        /// language is selected. On Yes, the node moves to the blacklist group through the same
        /// routine a drag-and-drop uses.
        /// </summary>
        private void 加入黑名单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }

                string tips = "是否将当前用户设置为黑名单？";
                if ((int)CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    tips = CysabexSetLanguage.GetShowString(225);
                }
                if (Dialog.ShowMsgBox(tips, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                dragdrop_UserToFriendGroup(stn, MyBlackUser);

            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("将用户设置为黑名单:" + ex.ToString());
            }
        }

        /// <summary>
        /// Opens a chat only for user-type nodes. Exceptions are swallowed without logging.
        /// </summary>
        private void 聊天窗口ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }
                if (stn._TreeType != (int)ClientStaticDataClass.TreeTypes.UserNode)
                {
                    return;
                }
                OpenUserMsgForm(stn);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user pick several files and passes all chosen paths to SendFileToUser in one
        /// call. The dialog is disposed on both the cancel and the send path.
        /// </summary>
        private void 传送文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
            if (stn == null)
            {
                return;
            }

            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "*.*|*.*";
            fd.Multiselect = true;
            if (fd.ShowDialog() != DialogResult.OK)
            {
                fd.Dispose();
                return;
            }

            SendFileToUser(stn, fd.FileNames);
            fd.Dispose();
        }

        /// <summary>
        /// A folder is sent through the same SendFileToUser entry, as a one-element path array.
        /// </summary>
        private void 传送文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
            if (stn == null)
            {
                return;
            }

            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() != DialogResult.OK)
            {
                fd.Dispose();
                return;
            }

            SendFileToUser(stn, new string[] { fd.SelectedPath });
            fd.Dispose();
        }

        /// <summary>
        /// Opens the voice-message form for the selected node without checking the node type.
        /// </summary>
        private void 发送留言ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
            if (stn == null)
            {
                return;
            }
            OpenSendRecordSoundForm(stn);
        }

        /// <summary>
        /// Opens a non-modal add-contact form. Its Name carries the target user number and its
        /// title reads "&lt;label&gt;: &lt;name&gt;(&lt;number&gt;)". The label is the default text
        /// or language string 56.
        /// </summary>
        private void 设置为联系人ToolStripMenuItem11_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }



                AddUserToFriend atf = new AddUserToFriend();

                atf.MT = this;

                string tips = "添加联系人";
                if ((int)CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    tips = CysabexSetLanguage.GetShowString(56);
                }
                tips += ": ";

                atf.Text = tips + stn.Text + "(" + stn._UserNo + ")";
                atf.Name = stn._UserNo;
                atf.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Company-tree menu: adds the selected colleague to the contacts through AddToLinkMan.
        /// </summary>
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode stn = treeCompanyList.SelectedNode as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }

                AddToLinkMan(stn);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Goes through the string overload, so a colleague who is also in the friend tree gets
        /// that node's profile window.
        /// </summary>
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = treeCompanyList.SelectedNode as CysabexUserTreeNode;
            if (stn == null)
            {
                return;
            }
            ShowUserInfoWindows(stn._UserNo);
        }

        /// <summary>
        /// Opens history for the selected company node. Unlike the friend-tree item, it does no
        /// node-type check.
        /// </summary>
        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            CysabexUserTreeNode stn = treeCompanyList.SelectedNode as CysabexUserTreeNode;
            if (stn == null)
            {
                return;
            }
            OpenShowMsgForm(stn);
        }
        #endregion

        #region 显示用户详细
        /// <summary>
        /// 显示用户资料窗口
        /// </summary>
        /// <param name="userno"></param>
        public void ShowUserInfoWindows(string userno)
        {
            // If the user is in the friend tree, the node's own profile window opens. Otherwise a
            // standalone shortcut form is created with Name set to the user number, and each call
            // creates a new one.
            try
            {
                CysabexUserTreeNode stn = FindTreeNode(userno, 1);
                if (stn != null)
                {
                    ShowUserInfoWindows(stn);
                    return;
                }

                UserInfoForm_Shortcut sf = new UserInfoForm_Shortcut();


                string tipshowword = "用户资料";
                if ((int)CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    tipshowword = CysabexSetLanguage.GetShowString(481);
                }

                sf.Text = tipshowword;
                sf.MT = this;
                sf.Name = userno;
                sf.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 显示用户资料窗口
        /// </summary>
        /// <param name="stn"></param>
        public void ShowUserInfoWindows(CysabexUserTreeNode stn)
        {
            // Index 0 is passed as the default value of OpenUserInfo_Form's index argument.
            ShowUserInfoWindows(stn, 0);
        }

        /// <summary>
        /// 显示用户资料窗口
        /// </summary>
        /// <param name="stn"></param>
        public void ShowUserInfoWindows(CysabexUserTreeNode stn, int index)
        {
            // A null node is ignored. index is forwarded to OpenUserInfo_Form unchanged, and the
            // window icon comes from the face list by the node's ImageKey.
            try
            {
                if (stn == null)
                {
                    return;
                }
                stn.OpenUserInfo_Form(this, index);
                stn.SetFormIcon(UsFaceList.Images[stn.ImageKey]);
            }
            catch
            {
            }
        }


        #endregion

        #region 显示用户详细内容/隐藏
        private void TreeFriendList_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // Hover panels appear only after login, when UserNo is set, and only while the "show
            // user image panel" menu option is checked.
            try
            {
                if (ClientStaticDataClass.UserNo == null)
                {
                    return;
                }

                if (!显示用户形象面板ToolStripMenuItem.Checked)
                {
                    return;
                }
                CysabexUserTreeNode stn = e.Node as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }
                if (stn._TreeType != (int)ClientStaticDataClass.TreeTypes.UserNode)
                {
                    return;
                }

                // Closes the panel last opened through _LastShowUserTreeNode before opening the
                // new one. That field tracks one panel at a time.
                if (_LastShowUserTreeNode != null)
                {
                    _LastShowUserTreeNode.CloseUserShowInfoPanel();
                }

                _LastShowUserTreeNode = stn;

                stn.OpendUserShowInfoPanel(this);
            }
            catch
            {
            }
        }

        private void treeCompanyList_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // Same logic as the friend-tree hover and shares _LastShowUserTreeNode, so hovering in
            // one tree closes a panel opened from the other.
            try
            {
                if (ClientStaticDataClass.UserNo == null)
                {
                    return;
                }

                if (!显示用户形象面板ToolStripMenuItem.Checked)
                {
                    return;
                }
                CysabexUserTreeNode stn = e.Node as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }
                if (stn._TreeType != (int)ClientStaticDataClass.TreeTypes.UserNode)
                {
                    return;
                }

                if (_LastShowUserTreeNode != null)
                {
                    _LastShowUserTreeNode.CloseUserShowInfoPanel();
                }

                _LastShowUserTreeNode = stn;

                stn.OpendUserShowInfoPanel(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Used by both trees. It closes the panel of the node that was left, without checking the
        /// menu option and without clearing _LastShowUserTreeNode.
        /// </summary>
        private void TreeFriendList_NodeMouseLeaves(object sender, TreeNodeMouseHoverEventArgs e)
        {
            try
            {

                if (ClientStaticDataClass.UserNo == null)
                {
                    return;
                }

                CysabexUserTreeNode stn = e.Node as CysabexUserTreeNode;
                if (stn == null)
                {
                    return;
                }
                if (stn._TreeType != (int)ClientStaticDataClass.TreeTypes.UserNode)
                {
                    return;
                }

                stn.CloseUserShowInfoPanel();

            }
            catch
            {
            }
        }
        /// <summary>
        /// WinForms TreeView has no node-leave event, so the node under the pointer is tracked
        /// here. The hit test uses a fixed x of Indent + VERTRES, so only e.Y picks the row. When
        /// the row changes, the leave handler runs for the previous node, which is kept in
        /// treeCompanyList_tempNode. tmp is null below the last row.
        /// </summary>
        private void treeCompanyList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                TreeNode tmp = treeCompanyList.GetNodeAt(treeCompanyList.Indent + VERTRES, e.Y);
                if (treeCompanyList_tempNode != tmp)
                {
                    if (treeCompanyList_tempNode != null)
                    {
                        TreeFriendList_NodeMouseLeaves(treeCompanyList, new TreeNodeMouseHoverEventArgs(treeCompanyList_tempNode));
                    }
                    treeCompanyList_tempNode = tmp;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 查找用户
        private void btn_SerachUser_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                // The dropdown variant of the search button shows its menu just under the button.
                // Any other button sharing this handler opens the find-friend form directly.
                if (sender == btn_SerachUserS)
                {
                    contextMenu_Serach.Show(btn_SerachUserS, 0, btn_SerachUserS.Height);
                }
                else
                {
                    ShowFindFriendFun();
                }
            }
            catch
            {
            }
        }



        private void 添加联系人ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFindFriendFun();
        }

        /// <summary>
        /// Keeps at most one find-user form. A new one is made when the field is null or the old
        /// form was disposed. Activate then brings an existing form to the front.
        /// </summary>
        public void ShowFindFriendFun()
        {
            try
            {
                if (TempFindUserForm == null)
                {
                    TempFindUserForm = new FindUserForm();
                    TempFindUserForm.MT = this;
                    TempFindUserForm.Show();
                }
                if (TempFindUserForm.IsDisposed)
                {
                    TempFindUserForm = new FindUserForm();
                    TempFindUserForm.MT = this;
                    TempFindUserForm.Show();
                }
                TempFindUserForm.Activate();
            }
            catch
            {
            }
        }

        private void drpSearchUserNo_Enter(object sender, EventArgs e)
        {
            try
            {
                // Switches the input method for the search box when it gets focus.
                ClientStaticDataClass.SetIMEInput(sender);
            }
            catch
            {
            }
        }
        #endregion




        #region 加载服务器聊天消息
        /// <summary>
        /// 加载服务器聊天消息
        /// </summary>
        private void LoadServerUserMsg()
        {
            // Pulls the chat messages stored on the server for this user. IDs come from one
            // request, and each body is downloaded and deserialized separately. Items that do not
            // deserialize to SelnoRex_Msg_Sturct are skipped. Failures are logged per item, so one
            // bad message does not stop the rest. These messages go through UserRecvMsg without
            // the auto-reply that online messages get.
            try
            {
                string[] msgids = ClientServerDataClass.ClientGetMsgIdList(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass);
                if (msgids == null)
                {
                    return;
                }

                foreach (string id in msgids)
                {
                    try
                    {
                        byte[] buf = ClientServerDataClass.ClientGetMsgDetail(ClientStaticDataClass.UserNo, id);
                        object obj = SelnoRex_Standard_Class.BytesToObject(buf);
                        if (!(obj is SelnoRex_Msg_Sturct))
                        {
                            continue;
                        }
                        SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                        string showtext;
                        UserRecvMsg(sns, out showtext);
                    }
                    catch (Exception ee)
                    {
                        ClientStaticDataClass.LogWrite("下载服务器聊天消息失败:" + ee.ToString());
                    }
                    // Pauses VERTRES ms between messages so the downloads are spaced out.
                    Thread.Sleep(VERTRES);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取服务器端用户聊天记录异常:" + ex.ToString());
            }
        }
        #endregion

        #region 接收用户聊天消息
        /// <summary>
        /// 接收用户聊天消息，作为线程方式启动的 消息
        /// </summary>
        /// <param name="obj">接收到的消息</param>
        private void UserRecvMsg_Online(object obj)
        {
            try
            {
                // obj must be a SelnoRex_Msg_Sturct. Anything else throws InvalidCastException,
                // which is logged.
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;

                string showtext;

                UserRecvMsg(sns, out showtext);

                // showtext is still null when UserRecvMsg dropped the message, for example a
                // blacklisted sender or an unreadable body, and is passed to AutoReTalk_Fun as is.
                AutoReTalk_Fun(showtext, sns);

            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("在线接收消息异常:" + ex.ToString());
            }
        }


 public void UserRecvMsg_DoBack(object obj)
        {
            // Handles a recall. The local copy is deleted by Id first, even when the sender is not
            // in the tree. Only then does the node remove the message from its view.
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;

                ClientUserDataBaseClass.UserMsgDelete(sns.Id);

                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    return;
                }

                stn.UserDoBackMsg(sns.Id);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("撤回消息异常:" + ex.ToString());
            }
        }
        public void UserMsgCallBack(object obj)
        {
            // Forwards the callback only when the sender's chat form exists, is not disposed and
            // IsOpended is true. Otherwise it is dropped silently.
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    return;
                }
                if (stn._UserMsg_Form!=null && !stn._UserMsg_Form.IsDisposed && stn._UserMsg_Form.IsOpended)
                {
                    stn._UserMsg_Form.DoCallBackMsg(sns.Id);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 收到用户的聊天消息
        /// </summary>
        /// <param name="sns">聊天消息结构</param>
        /// <param name="msgtxt">返回接收的消息内容</param>
        public void UserRecvMsg(SelnoRex_Msg_Sturct sns, out string msgtxt)
        {
            // msgtxt stays null on every early return. The outer Detail must deserialize to
            // SelnoRex_UserMsg_Sturct. Unknown senders are added as other users, and only senders
            // already in the tree are checked against the blacklist. The message is saved locally
            // before dispatch, so shared-data requests are stored too.
            msgtxt = null;
            try
            {
                object obj = SelnoRex_Standard_Class.BytesToObject(sns.Detail);
                if (!(obj is SelnoRex_UserMsg_Sturct))
                {
                    ClientStaticDataClass.LogWrite("收到无法解析的错误消息!");
                    return;
                }
                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    stn = MyOtherUserAdd(sns.UserNo);
                    if (stn == null)
                    {
                        return;
                    }
                }
                else
                {
                    //如果该用户是黑名单用户
                    if (UserIsBlackUser(stn))
                    {
                        return;
                    }

                }

                LastLinkUserAddNode(stn, 0);
                SelnoRex_UserMsg_Sturct smss = (SelnoRex_UserMsg_Sturct)obj;
                SelnoRex_UserMsg_Sturct temp_smss = ClientStaticDataClass.CheckUserMsg(smss);
                // Returns the Detail of smss as received, not the copy returned by CheckUserMsg.
                msgtxt = smss.Detail;

                UserMsgSaveToLocal(temp_smss.ID, stn._UserNo, ClientStaticDataClass.UserNo, temp_smss.Detail, temp_smss.MsgDateTime, ClientUserDataBaseClass.UserMsgType.Msg,0);

                //如果是共享请求，处理
                if (temp_smss.OtherData != null)
                {
                    UserRecvCheckMsg(stn, temp_smss);
                    return;
                }

                int ret = stn.UserRecvMsg(temp_smss);

                // The sound plays for results 0 and 1 only, and only while the menu option is
                // checked.
                if (有消息时播放声音ToolStripMenuItem.Checked && ret != -1)
                {
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.MsgNormal);
                }

                // -1 means the node ignored the message. 0 means its chat window is already open.
                // 1 raises the popup with the sender's icon.
                switch (ret)
                {
                    case -1://不处理
                    case 0://已打开窗口
                        break;
                    case 1://需要显示提示窗口
                        Image ico = GetUserIcon(stn._UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);

                        ShowMsgRsWindows(stn, ico, (int)ClientStaticDataClass.MsgShowWindowTypes.NormalMsg);
                        break;

                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("收到用户消息，处理时产生异常:" + ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 显示用户消息，自己发送的
        /// </summary>
        /// <param name="sns"></param>
        public void UserShowMsg(SelnoRex_Msg_Sturct sns)
        {
            // Follows UserRecvMsg step by step for a message this user sent: same node resolution,
            // blacklist check, recent-contact update and local save. It plays no sound, shows no
            // popup, ignores the node's return value and returns no text.
            try
            {
                object obj = SelnoRex_Standard_Class.BytesToObject(sns.Detail);
                if (!(obj is SelnoRex_UserMsg_Sturct))
                {
                    ClientStaticDataClass.LogWrite("收到无法解析的错误消息!");
                    return;
                }
                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    stn = MyOtherUserAdd(sns.UserNo);
                    if (stn == null)
                    {
                        return;
                    }
                }
                else
                {
                    //如果该用户是黑名单用户
                    if (UserIsBlackUser(stn))
                    {
                        return;
                    }
                }
                LastLinkUserAddNode(stn, 0);
                SelnoRex_UserMsg_Sturct smss = (SelnoRex_UserMsg_Sturct)obj;
                SelnoRex_UserMsg_Sturct temp_smss = ClientStaticDataClass.CheckUserMsg(smss);

                //保存到本地
                UserMsgSaveToLocal(temp_smss.ID, stn._UserNo, ClientStaticDataClass.UserNo, temp_smss.Detail, temp_smss.MsgDateTime, ClientUserDataBaseClass.UserMsgType.Msg,0);
                
                //如果是共享请求，处理
                if (temp_smss.OtherData != null)
                {
                    UserRecvCheckMsg(stn, temp_smss);
                    return;
                }

                stn.UserRecvMsg(temp_smss);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("收到用户消息，处理时产生异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 显示用户共享数据
        /// </summary>
        /// <param name="stn">树节点</param>
        /// <param name="smss">用户消息</param>
        public void UserRecvCheckMsg(CysabexUserTreeNode stn, SelnoRex_UserMsg_Sturct smss)
        {
            // Plays the file sound and forces the visible chat window open, because the request is
            // shown inside that form. If the form is still null, the exception is swallowed.
            try
            {
                ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.RecvFile);
                OpenUserMsgForm(stn);
                stn._UserMsg_Form.RecvCheckMsg(smss);
            }
            catch
            {
            }
        }

        #region 显示输入状态
        private void UserRecvInputing(object obj)
        {
            // Typing notices reach only known, non-blacklisted senders whose chat form exists and
            // is not disposed. Unknown senders are not added, and IsOpended is not checked.
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    return;
                }

                #region 如果该用户是黑名单用户
                if (UserIsBlackUser(stn))
                {
                    return;
                }

                #endregion

                if (stn._UserMsg_Form == null)
                {
                    return;
                }
                if (stn._UserMsg_Form.IsDisposed)
                {
                    return;
                }
                stn._UserMsg_Form.SetInputInfos();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("显示用户输入状态产生异常:" + ex.ToString());
            }
        }
        #endregion

        #region 接收用户文件

        /// <summary>
        /// 开始启动从服务器中下载用户接收文件
        /// </summary>
        private void LoadUserRecvFileFromServer()
        {
            // Reads the pending transfer list from the server and replays each row as a live
            // notice. SendType picks the handler, and other types are skipped. A parse failure on
            // a row is logged and processing moves to the next row, with 200 ms between rows.
            try
            {
                DataTable readInbox =
                    ClientServerDataClass.ClientUserSendFileGetList(ClientStaticDataClass.UserNo);

                if (readInbox == null)
                {
                    return;
                }

                for (int i = 0; i < readInbox.Rows.Count; i++)
                {
                    try
                    {
                        switch (int.Parse(readInbox.Rows[i]["SendType"].ToString()))
                        {
                            case (int)CysabexSendFileTypes.UserToUser:
                                this.UserRecvFile_Fun_ToDo(readInbox.Rows[i]["FromUserNo"].ToString(), readInbox.Rows[i]["SendFileId"].ToString(), 
                                    readInbox.Rows[i]["ShowText"].ToString(), int.Parse(readInbox.Rows[i]["SendIsFile"].ToString()),
                                        int.Parse(readInbox.Rows[i]["SendFileCount"].ToString()));
                                break;
                            case (int)CysabexSendFileTypes.UserToRoom:
                                // ShowText holds two lines for a group file. Example:
                                // "c1\nreport.doc" gives cmdid "c1" and showtext "report.doc". A
                                // ShowText without a newline makes temp[1] throw, and only that
                                // row is logged.
                                string[] temp = readInbox.Rows[i]["ShowText"].ToString().Split('\n');
                                this.UserRecvGroupFile_Fun_ToDo(readInbox.Rows[i]["SendFileId"].ToString(), readInbox.Rows[i]["FromUserNo"].ToString(), temp[0],temp[1]);
                                break;

                        }
                        
                    }
                    catch (Exception ee)
                    {
                        ClientStaticDataClass.LogWrite("处理用户接收文件记录出错:" + ee.ToString());
                    }
                    Thread.Sleep(200);
                }
                readInbox.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从服务器下载用户接收文件列表出错:" + ex.ToString());
            }
        }

        /// <summary>
        /// 进行文件接收提醒
        /// </summary>
        /// <param name="obj">聊天消息结构</param>
        private void UserRecvFile_Fun(object obj)
        {
            try
            {
                 // Detail is UTF-8 text with tab-separated fields: display text, file-or-folder
                 // type and file count. Example: "a.txt\t1\t3" gives showtext "a.txt", isFile 1
                 // and FileCount 3. Fewer than three fields, or a non-numeric field, throws and is
                 // logged.
                 SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                 string[] temp = Encoding.UTF8.GetString(sns.Detail).Split('\t');
                 UserRecvFile_Fun_ToDo(sns.UserNo, sns.Id, temp[0],int.Parse(temp[1]),int.Parse(temp[2]));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("收到文件接收提醒，产生异常:" + ex.ToString());
            }
        }
        private void UserUndoSendFile_Fun(object obj)
        {
            // Tells the open chat form that the sender cancelled a transfer with this Id. With no
            // open form, the notice is dropped.
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;

                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    return;
                }
                if (stn._UserMsg_Form != null && !stn._UserMsg_Form.IsDisposed && stn._UserMsg_Form.IsOpended)
                {
                    stn._UserMsg_Form.UserDoUndoSendFile(sns.Id);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("收到文件接收提醒，产生异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 在线发送文件（UOSF，OtherData）：11 对方发来文件，12 对方取消接收，13 对方已直接连接，
        /// 17 对方经中转服务器连接（Detail 为中转地址），14 对方无法连接
        /// </summary>
        private void UserOnlineSendFile_Fun(object obj)
        {
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                // detail stays null when Detail is null. Case 11 then fails in Split, and the
                // exception is logged.
                string detail = sns.Detail == null ? null : Encoding.UTF8.GetString(sns.Detail);
                // DoCmd_OpenForm resolves the sender and opens the chat form. A null result ends
                // handling.
                CysabexUserTreeNode stn = DoCmd_OpenForm(sns.UserNo);
                if (stn == null)
                {
                    return;
                }
                MsgForm f = stn._UserMsg_Form;
                // Cases 11 and 12 run on the UI thread through Invoke and wait for it to finish.
                // Cases 13, 14 and 17 call the form directly on the current thread, and 14 and 17
                // share the same handler. Any other OtherData value is ignored.
                switch (Convert.ToInt32(sns.OtherData))
                {
                    case 11:
                        Invoke(new MyVoid(delegate { f.RecvFile_Online(sns.Id, detail.Split('\t')); }));
                        break;
                    case 12:
                        Invoke(new MyVoidStringFun(f.SendOnlineFile_Cancel), sns.Id);
                        break;
                    case 13:
                        f.SendOnlineFile_Accept(sns.Id, detail);
                        break;
                    case 14:
                    case 17:
                        f.SendOnlineFile_Tcp(sns.Id, detail);
                        break;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("在线发送文件指令异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 用户接收文件，提醒 主程序
        /// </summary>
        /// <param name="userno"></param>
        /// <param name="cmdid"></param>
        /// <param name="showtext"></param>
        /// <param name="isFile"></param>
        /// <param name="FileCount"></param>
        private void UserRecvFile_Fun_ToDo(string userno,string cmdid,string showtext,int isFile,int FileCount)
        {
            // Resolves and filters the sender the same way UserRecvMsg does, adds them to recent
            // contacts, and opens the chat form in its hidden variant so stn._UserMsg_Form exists
            // before RecvFile is called.
            try
            {
                CysabexUserTreeNode stn = FindTreeNode(userno, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    stn = MyOtherUserAdd(userno);
                    if (stn == null)
                    {
                        return;
                    }
                  
                }
                else
                {
                    //如果该用户是黑名单用户
                    if (UserIsBlackUser(stn))
                    {
                        return;
                    }
                }
                LastLinkUserAddNode(stn, 0);

                OpenUserMsgFormHide(stn);

                // The flag is true only when isFile equals the Folder value. Every other type
                // counts as plain files.
                bool temRecvfile=true;
                if (isFile!=(int)CysabexSendFileType.Folder)
                {
                    temRecvfile=false;
                }
                // lockrecvfile serializes notices arriving on different threads, such as the
                // startup list and a live notice. Each RecvFile, flash, sound and popup sequence
                // then finishes before the next begins. Invoke blocks until the UI thread has run
                // RecvFile.
                lock (lockrecvfile)
                {
                    this.Invoke(new MsgForm.MyVoidRecvFileFun(stn._UserMsg_Form.RecvFile), new object[] { cmdid, showtext, temRecvfile, FileCount });



                    ClientStaticDataClass.FlashWindow(stn._UserMsg_Form.Handle, true);
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.RecvFile);



                    Image ico = GetUserIcon(stn._UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);

                    ShowMsgRsWindows(stn, ico, (int)ClientStaticDataClass.MsgShowWindowTypes.FileMsg);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("进行文件接收提醒产生异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 用户接收群文件，提醒 主程序
        /// </summary>
        /// <param name="id"></param>
        /// <param name="userno"></param>
        /// <param name="cmdid"></param>
        /// <param name="showtext"></param>
        private void UserRecvGroupFile_Fun_ToDo(string id, string userno, string cmdid, string showtext)
        {
            // id is the transfer's SendFileId and userno its sender. The sender is resolved and
            // filtered as in the private-file path. Unlike that path, it takes no lock and calls
            // RecvGrouFile directly on the current thread instead of through Invoke.
            try
            {
                CysabexUserTreeNode stn = FindTreeNode(userno, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn == null)
                {
                    stn = MyOtherUserAdd(userno);
                    if (stn == null)
                    {
                        return;
                    }

                }
                else
                {
                    //如果该用户是黑名单用户
                    if (UserIsBlackUser(stn))
                    {
                        return;
                    }
                }
                LastLinkUserAddNode(stn, 0);

                OpenUserMsgFormHide(stn);

               

                stn._UserMsg_Form.RecvGrouFile(id, cmdid, showtext);



                // After the form has the notice, its window flashes, the file sound plays and a
                // file-type popup appears with the sender's icon.
                ClientStaticDataClass.FlashWindow(stn._UserMsg_Form.Handle, true);
                ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.RecvFile);



                Image ico = GetUserIcon(stn._UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);

                ShowMsgRsWindows(stn, ico, (int)ClientStaticDataClass.MsgShowWindowTypes.FileMsg);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("进行文件接收提醒产生异常:" + ex.ToString());
            }
        }


        #endregion
    }
}
