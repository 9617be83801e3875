/*
 * Shows one page of online users in treeOnlineUserList and keeps the user's own online state in
 * step with the server. loadOnlineUserList_Fun runs on the thread pool: it reads the counts and a
 * 20-row page starting at onlineuser_show_index and builds the nodes there. It then clears the
 * list, fills it and re-enables scrolling on the UI thread; the paging buttons only move the index
 * and call it. SetOnlineThread_Fun loops forever, watching the connection age and the mouse,
 * switching between Online and Busy and calling SetOnline each cycle. The state menu handlers set
 * ClientStaticDataClass.UserOnline, sync both menu sets and call SetOnline, which pushes the state
 * to the server before updating local views.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Threading;
using BelreRio;

namespace SelnoRex
{
    partial class MainHome
    {
        #region==========在线用户==========

        /// <summary>
        /// Loads up to 20 online users starting at onlineuser_show_index. If the page comes back
        /// null or empty, the index steps back one page, e.g. 40 to 20, and never goes below 0.
        /// Paging past the end therefore lands on the last page at the next load.
        /// </summary>
        private void loadOnlineUserList_Fun(object obj)
        {
            try
            {
                //加载用户总数
                int onlinetotalcount = ClientServerDataClass.ClientGetOnlineUserListCount();
                int totalcount = ClientServerDataClass.ClientGetUserListCount();
                this.Invoke(new MethodInvoker(delegate { lab_onlineCount.Text = onlinetotalcount.ToString() + " / " + totalcount.ToString(); }));

                DataTable UserList = ClientServerDataClass.ClientGetOnlineUserList(onlineuser_show_index, 20);
                if (UserList == null)
                {
                    onlineuser_show_index -= 20;
                    if (onlineuser_show_index < 0) { onlineuser_show_index = 0; }
                    return;
                }
                // The list is cleared before the empty check, so an empty page leaves the tree
                // empty after the index has moved back. A null table, by contrast, leaves the old
                // page on screen.
                this.Invoke(new MyInvokeVoid(loadOnlineUserList_Clear));
                if (UserList.Rows.Count == 0)
                {
                    onlineuser_show_index -= 20;
                    if (onlineuser_show_index < 0) { onlineuser_show_index = 0; }
                    UserList.Dispose();
                    return;
                }
                Queue<CysabexUserTreeNode> ShowUserList = new Queue<CysabexUserTreeNode>();
                for (int i = 0; i < UserList.Rows.Count; i++)
                {
                    //如果隐藏领导
                    try
                    {
                        // When IsHideTopUser is on and the user's own level is 5, other users at
                        // level "1" or "2" are left out. The online count is lowered by one for
                        // each, so the label matches what is listed. Any exception here just skips
                        // the rule for that row.
                        if (ClientStaticDataClass.IsHideTopUser == true && ClientStaticDataClass.UserNode._UserLevel == 5 && UserList.Rows[i]["UserNo"].ToString() != ClientStaticDataClass.UserNo)
                        {
                            if (UserList.Rows[i]["UserLevel"].ToString() == "1" || UserList.Rows[i]["UserLevel"].ToString() == "2")
                            {
                                onlinetotalcount--; continue;
                            }
                        }
                    }
                    catch { }
                    // A missing or non-numeric UserOnline falls back to state 0.
                    int useronline = 0;
                    try
                    {
                        useronline = int.Parse(UserList.Rows[i]["UserOnline"].ToString());
                    }
                    catch { }
                    CysabexUserTreeNode curUtn = CreateNewUserTreeNode(UserList.Rows[i]["UserNo"].ToString(), UserList.Rows[i]["UserTName"].ToString(), (UserOnlineState)useronline);
                    ShowUserList.Enqueue(curUtn);

                    // Only other users get menu_online_User; the user's own node has no context
                    // menu.
                    if (curUtn._UserNo != ClientStaticDataClass.UserNo)
                    {
                        curUtn.ContextMenuStrip = menu_online_User;
                    }
                    //修正角色级别.
                    if (curUtn._UserLevel != int.Parse(UserList.Rows[i]["UserLevel"].ToString()))
                    {
                        curUtn._UserLevel = int.Parse(UserList.Rows[i]["UserLevel"].ToString());
                        SetUserLevelShowColor(curUtn);
                    }
                    curUtn._UserOnline = (UserOnlineState)useronline;

                    // Uses the same mapping as the company tree: Hide, None and unknown states
                    // show the offline icon, and SelectedImageKey is kept equal to ImageKey.
                    string imagekey = "下线";
                    switch (curUtn._UserOnline)
                    {
                        case UserOnlineState.None:
                            imagekey = "下线";
                            break;
                        case UserOnlineState.Online:
                            imagekey = "在线";
                            break;
                        case UserOnlineState.Busy:
                            imagekey = "正忙";
                            break;
                        case UserOnlineState.Hide:
                            imagekey = "下线";
                            break;
                        case UserOnlineState.Web:
                            imagekey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            imagekey = "手机";
                            break;
                        default:
                            imagekey = "下线";
                            break;
                    }
                    if (curUtn.ImageKey != imagekey)
                    {
                        curUtn.ImageKey = imagekey;
                        curUtn.SelectedImageKey = curUtn.ImageKey;
                    }

                }
                UserList.Dispose();
                // Rewrites the label with the online count after hidden users have been
                // subtracted.
                this.Invoke(new MethodInvoker(delegate { lab_onlineCount.Text = onlinetotalcount.ToString() + " / " + totalcount.ToString(); }));
                CysabexUserTreeNode[] ToShowList = new CysabexUserTreeNode[ShowUserList.Count];
                for (int i = 0; i < ToShowList.Length; i++)
                {
                    ToShowList[i] = ShowUserList.Dequeue();
                }
                // The queued nodes are copied into an array and added on treeCompanyList's thread
                // through MyTreeViewAddTreeNodes_Fun. EndInvoke waits for that, and only then does
                // loadOnlineUserList_Show turn scrolling back on.
                IAsyncResult iresult = treeCompanyList.BeginInvoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), new object[] { treeOnlineUserList, ToShowList });
                treeCompanyList.EndInvoke(iresult);
                this.Invoke(new MyInvokeVoid(loadOnlineUserList_Show));
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("加载在线人员异常:" + er.ToString());
            }
        }

        /// <summary>
        /// Every refresh and page change goes through here, so the server calls run on a pool
        /// thread and not on the UI thread.
        /// </summary>
        private void loadOnlineUserList()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(loadOnlineUserList_Fun));
            }
            catch { }
        }

        /// <summary>
        /// Scrolling is turned off before the clear; loadOnlineUserList_Show turns it back on after
        /// the new page has been added.
        /// </summary>
        private void loadOnlineUserList_Clear()
        {
            try
            {
                treeOnlineUserList.Scrollable = false;
                treeOnlineUserList.Nodes.Clear();
            }
            catch { }
        }

        private void loadOnlineUserList_Show()
        {
            try
            {
                treeOnlineUserList.Scrollable = true;
            }
            catch { }
        }
        #endregion

        #region==========在线用户菜单==========

        private void btn_refrashOnlineuser_MouseClick(object sender, MouseEventArgs e)
        {
            loadOnlineUserList();
        }

        /// <summary>
        /// Moves back one page of 20, not below 0, and reloads.
        /// </summary>
        private void btn_page_up_onlineuser_MouseClick(object sender, MouseEventArgs e)
        {
            onlineuser_show_index -= 20;
            if (onlineuser_show_index < 0) { onlineuser_show_index = 0; }
            loadOnlineUserList();
        }

        /// <summary>
        /// The index has no upper limit here; a page beyond the end is caught by
        /// loadOnlineUserList_Fun, which moves the index back.
        /// </summary>
        private void btn_page_next_onlineuser_MouseClick(object sender, MouseEventArgs e)
        {
            onlineuser_show_index += 20;
            loadOnlineUserList();
        }




        private void treeOnlineUserList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //若按下了鼠标左键 则开始拖放
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// A right click makes the node the selection, which the context-menu handlers below read
        /// through SelectedNode. Re-assigning SelectedImageKey keeps the status icon on the
        /// selected node.
        /// </summary>
        private void treeOnlineUserList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    treeOnlineUserList.SelectedNode = e.Node;
                }
                e.Node.SelectedImageKey = e.Node.ImageKey;
            }
            catch { }
        }

        /// <summary>
        /// Double-clicking the user's own node (Name equal to UserNo) opens the user's own info
        /// window; any other node opens its message window.
        /// </summary>
        private void treeOnlineUserList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) return;
                CysabexUserTreeNode Utn = e.Node as CysabexUserTreeNode;
                if (Utn == null) return;
                if (e.Node.Name == ClientStaticDataClass.UserNo)
                {
                    ShowUserInfoWindows(ClientStaticDataClass.UserNode);
                    return;
                }
                OpenUserMsgForm(Utn);
            }
            catch { }
        }

        /// <summary>
        /// Opens the info panel on hover only while UserNo is set and 显示用户形象面板ToolStripMenuItem is
        /// checked.
        /// </summary>
        private void treeOnlineUserList_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            try
            {
                if (ClientStaticDataClass.UserNo == null) return;
                if (显示用户形象面板ToolStripMenuItem.Checked == false) return;
                CysabexUserTreeNode Utn = e.Node as CysabexUserTreeNode;
                if (Utn == null) return;
                Utn.OpendUserShowInfoPanel(this);
            }
            catch { }
        }

        /// <summary>
        /// Hit-tests at a fixed x of Indent + VERTRES, so only the row under the pointer matters.
        /// When the node there changes, TreeFriendList_NodeMouseLeaves is raised for the node the
        /// pointer left. treeOnlineUserList_tempNode then remembers the new node, which may be
        /// null.
        /// </summary>
        private void treeOnlineUserList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                TreeNode tn = treeOnlineUserList.GetNodeAt(treeOnlineUserList.Indent + VERTRES, e.Y);
                if (treeOnlineUserList_tempNode != tn)
                {
                    if (treeOnlineUserList_tempNode != null)
                    {
                        TreeFriendList_NodeMouseLeaves(treeOnlineUserList, new TreeNodeMouseHoverEventArgs(treeOnlineUserList_tempNode));
                    }
                    treeOnlineUserList_tempNode = tn;
                }
            }
            catch { }
        }

        private void toolStripMenuItem41_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode Utn = treeOnlineUserList.SelectedNode as CysabexUserTreeNode;
                if (Utn == null) return;
                OpenUserMsgForm(Utn);
            }
            catch { }
        }

        private void toolStripMenuItem44_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode Utn = treeOnlineUserList.SelectedNode as CysabexUserTreeNode;
                if (Utn == null) return;
                AddToLinkMan(Utn);
            }
            catch { }
        }

        /// <summary>
        /// Name holds the user number, as the double-click handler compares it with UserNo. With no
        /// selection, the exception is swallowed.
        /// </summary>
        private void toolStripMenuItem45_Click(object sender, EventArgs e)
        {
            try
            {
                ShowUserInfoWindows(treeOnlineUserList.SelectedNode.Name);
            }
            catch { }
        }

        private void toolStripMenuItem46_Click(object sender, EventArgs e)
        {
            try
            {
                OpenShowMsgForm(treeOnlineUserList.SelectedNode as CysabexUserTreeNode);
            }
            catch { }
        }


        #endregion



        #region==========设置自己的在线状态==========




        /// <summary>
        /// 保持与服务器之间的连接,及自动切换在线状态
        /// </summary>
        void SetOnlineThread_Fun()
        {
            // Each outer cycle waits 1 s and skips while the server is offline. After more than 9
            // minutes since LastConnectedDateTime, the connection is handled as closed. Otherwise
            // the mouse is watched for up to 240 one-second ticks, and the cycle ends with
            // SetOnline, which reports the state again.
            try
            {
                while (true)
                {
                    Thread.Sleep(1000);
                    if (ClientStaticDataClass.ServerOnline == false) { continue; }
                    TimeSpan ts = DateTime.Now.Subtract(LastConnectedDateTime);
                    if (ts.TotalMinutes > 9)
                    {
                        STcpConn_OnConnectClose(null, new EventArgs());
                        continue;
                    }
                    // touMouse becomes true once the mouse moves. It also turns true at once while
                    // IsAutoReState is false or 上线ToolStripMenuItem1 is unchecked, so those cases
                    // never switch to Busy. Once it is true, the remaining ticks only wait.
                    Point mousePoint = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                    int Count = 240;
                    bool touMouse = false;
                    while (Count > 0)
                    {
                        Count--;
                        Thread.Sleep(1000);
                        if (IsAutoReState == false || 上线ToolStripMenuItem1.Checked == false)
                        {
                            touMouse = true;
                            continue;
                        }
                        if (touMouse == false)
                        {
                            if (mousePoint.X == Control.MousePosition.X)
                            {
                                if (mousePoint.Y == Control.MousePosition.Y)
                                {
                                    continue;
                                }
                            }
                            touMouse = true;
                            // Mouse movement while Busy restores Online and ends the wait early,
                            // so SetOnline reports it right away. Example: if the mouse moves
                            // during the 10th tick, Online is sent about 10 s into the cycle
                            // instead of after 240.
                            if (ClientStaticDataClass.UserOnline == UserOnlineState.Busy)
                            {
                                ClientStaticDataClass.UserOnline = UserOnlineState.Online;
                                break;
                            }
                        }
                    }
                    // A full 240 s without movement sets Busy. The menus are not updated, so
                    // 上线ToolStripMenuItem1 stays checked and the next cycle can still switch back.
                    if (touMouse == false)
                    {
                        ClientStaticDataClass.UserOnline = UserOnlineState.Busy;
                    }
                    SetOnline(false);
                }
            }
            catch (Exception er)
            {
                // A ThreadAbortException ends the loop without a log entry. Any other exception is
                // logged and also ends the loop, since there is no catch inside it.
                if (er is ThreadAbortException == false)
                {
                    ClientStaticDataClass.LogWrite("保持与服务器之间连接的线程异常:" + er.ToString());
                }
            }
        }


        /// <summary>
        /// The server update comes first. If ClientSetUserOnline returns false, only a log entry is
        /// written: the icon, the user's own node, the USOL message and the stored state are all
        /// left alone. Otherwise these follow in that order.
        /// </summary>
        void SetOnline(bool IsNewConnect)
        {
            try
            {
                if (ClientStaticDataClass.ServerOnline == false) { return; }
                if (ClientServerDataClass.ClientSetUserOnline(ClientStaticDataClass.UserNo, ((int)ClientStaticDataClass.UserOnline).ToString(), STcpConn.TcpClientToServer.ID) == false)
                {
                    ClientStaticDataClass.LogWrite("设置在线状态失败!"); return;
                }
                SetMainMdiIconByUserOnline();
                SetUserOnlineState_FunPro(ClientStaticDataClass.UserNode, ClientStaticDataClass.UserOnline);
                SetOnline_Fun();
                ClientServerDataClass.ClientGetWorkGroupUserList_SetUserOnline(ClientStaticDataClass.UserNo, (int)ClientStaticDataClass.UserOnline);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("设置在线状态:" + er.ToString());
            }

        }

        void SetOnline_Fun()
        {
            try
            {
                // The message carries head "USOL" and the state's integer value as UTF-8 decimal
                // text; a state with value 2 would be sent as the one-byte text "2".
                SelnoRex_Msg_Sturct mstruct = new SelnoRex_Msg_Sturct();
                mstruct.DataHead = "USOL";
                mstruct.Detail = Encoding.UTF8.GetBytes(((int)ClientStaticDataClass.UserOnline).ToString());
                mstruct.UserNo = ClientStaticDataClass.UserNo;
                SendDataToServer(mstruct);
            }
            catch
            {
                ClientStaticDataClass.LogWrite("设置在线状态，通知服务器失败!");
            }
        }

        private void btn_userState_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Drops the menu down directly below btn_userState.
            UserStateMenuStrip.Show(btn_userState, 0, btn_userState.Height);
        }

        private void btn_Retalk_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The menu is shown only after UserNode is set and only for the left button.
                if (ClientStaticDataClass.UserNode == null) return;

                if (e.Button != MouseButtons.Left) return;
                AutoReTalkMenu.Show(btn_Retalk, new Point(0, btn_Retalk.Height));
            }
            catch { }
        }

        private void 上线ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ClientStaticDataClass.UserOnline = UserOnlineState.Online;
            SetOnline_Menu_Fun();
            SetOnline(true);
        }

        private void 正忙ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ClientStaticDataClass.UserOnline = UserOnlineState.Busy;
            SetOnline_Menu_Fun();
            SetOnline(true);
        }

        private void 隐身ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // When the role item 禁止隐身 is true, choosing hidden sets Online instead.
            if (SelnoRex_UserRole_Class.GetRoleItemBoolValue("禁止隐身") == true)
            {
                ClientStaticDataClass.UserOnline = UserOnlineState.Online;
            }
            else
            {
                ClientStaticDataClass.UserOnline = UserOnlineState.Hide;
            }
            SetOnline_Menu_Fun();
            SetOnline(true);
        }

        /// <summary>
        /// Both parallel menu sets (…1 and …2) are unchecked, then the entry matching UserOnline is
        /// checked in both and its image is copied to btn_userState. Web, Mobile and None leave
        /// everything unchecked and the button image unchanged.
        /// </summary>
        private void SetOnline_Menu_Fun()
        {
            try
            {
                上线ToolStripMenuItem1.Checked = false;
                正忙ToolStripMenuItem1.Checked = false;
                隐身ToolStripMenuItem1.Checked = false;
                上线ToolStripMenuItem2.Checked = false;
                正忙ToolStripMenuItem2.Checked = false;
                隐身ToolStripMenuItem2.Checked = false;
                switch (ClientStaticDataClass.UserOnline)
                {
                    case UserOnlineState.Online:
                        上线ToolStripMenuItem1.Checked = true;
                        上线ToolStripMenuItem2.Checked = true;
                        btn_userState.BackgroundImage = 上线ToolStripMenuItem1.Image;
                        break;
                    case UserOnlineState.Busy:
                        正忙ToolStripMenuItem1.Checked = true;
                        正忙ToolStripMenuItem2.Checked = true;
                        btn_userState.BackgroundImage = 正忙ToolStripMenuItem1.Image;
                        break;
                    case UserOnlineState.Hide:
                        隐身ToolStripMenuItem1.Checked = true;
                        隐身ToolStripMenuItem2.Checked = true;
                        btn_userState.BackgroundImage = 隐身ToolStripMenuItem1.Image;
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }


        /// <summary>
        /// Before login the click only brings _UserLoginFrom forward; setting TopMost to true and
        /// then false raises it without leaving it always on top. After login the handler is
        /// detached while ShowFormOrShowMsg runs, so further clicks are not handled meanwhile, and
        /// it is attached again afterwards.
        /// </summary>
        private void MainMdiIcon_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) return;//收否为鼠标左键？
                if (IsLogin == false)
                {
                    _UserLoginFrom.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    _UserLoginFrom.TopMost = true;
                    _UserLoginFrom.TopLevel = true;
                    _UserLoginFrom.TopMost = false;
                    return;
                }
                if (ClientStaticDataClass.UserNo == null) return;
                MainMdiIcon.MouseClick -= new MouseEventHandler(MainMdiIcon_MouseClick);
                ShowFormOrShowMsg();
                MainMdiIcon.MouseClick += new MouseEventHandler(MainMdiIcon_MouseClick);
            }
            catch { }
        }

        #endregion



    }
}
