/*
 * Handles the contact tree and the recent-contacts tree of the main window. A drop on the contact
 * tree either sends Explorer files to a user node, or moves a group node or user node into another
 * group. Every move goes to the server through ClientServerDataClass first, and the tree changes
 * only when that call returns true. Pending contact requests are fetched from the server, turned
 * into message structs and shown as system-message nodes; an accepted request moves the user into
 * the group the server records. The recent list is read from and written to the local database, is
 * kept most-recent-first, and opens chats on double-click or from its menu.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ObvoNo;
using JalleVik;
using BelreRio;
using CysabexStudioClass;
namespace SelnoRex
{
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        /// <summary>
        /// Routes a drop on the contact tree; _TreeType 0 marks group nodes and 1 marks user nodes
        /// here. The three fixed groups MyFriend, MyBlackUser and MyOtherLinkUser are matched by
        /// Name and can never be dragged, and MyOtherLinkUser never accepts a drop. Any exception
        /// is only logged, so a failed drop leaves the tree as it was unless a server call had
        /// already succeeded.
        /// </summary>
        private void TreeFriendList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                var obj = e.Data.GetData(DataFormats.FileDrop) as string[];
                // File drops are checked before node drags. Only a user node other than the
                // signed-in user receives the files; a drop on a group, on empty space or on
                // oneself does nothing.
                if (obj != null)//来自资源管理器的拖放
                {
                    // e.X and e.Y are screen coordinates, so they are converted to tree client
                    // coordinates before hit-testing.
                    System.Drawing.Point point = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                    CysabexUserTreeNode getnode = this.TreeFriendList.GetNodeAt(point) as CysabexUserTreeNode;
                    if (getnode == null)
                        return;
                    if (getnode._TreeType != 1)
                        return;
                    if (getnode._UserNo == ClientStaticDataClass.UserNo)
                        return;
                    SendFileToUser(getnode, obj);
                    return;
                }


                // Node drags carry the node under its full type name as the data format; anything
                // else, such as dragged text, gives null and is ignored.
                var moveNode = e.Data.GetData("SelnoRex.CysabexUserTreeNode") as CysabexUserTreeNode;
                if (moveNode == null)
                {
                    return;
                }
                if (moveNode.Name == MyFriend.Name || moveNode.Name == MyBlackUser.Name || moveNode.Name == MyOtherLinkUser.Name)
                {
                    return;
                }
                // The signed-in user's own entry may not be moved between groups.
                if (moveNode._TreeType == 1 && moveNode._UserNo == ClientStaticDataClass.UserNo)
                {
                    return;
                }
                System.Drawing.Point pt = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                CysabexUserTreeNode targeNode = this.TreeFriendList.GetNodeAt(pt) as CysabexUserTreeNode;
                // Dropping on empty space only has an effect for a group, which then becomes a
                // top-level group; a user dropped there stays where it was.
                if (targeNode == null)
                {
                    if (moveNode._TreeType == 0)
                        dragdrop_FriendGroup(moveNode);    
                    return;
                }
                if (targeNode.Name == MyOtherLinkUser.Name)
                {
                    return;
                }
                switch (moveNode._TreeType)
                {
                    case 0://分组
                        // Dropping a group onto a user means dropping it onto that user's group; a
                        // user at top level has no parent group, so the drop is abandoned.
                        if (targeNode._TreeType != 0)
                        {
                            targeNode = targeNode.Parent as CysabexUserTreeNode;
                            if (targeNode == null)
                                return;
                        }
                        // Groups may not be placed under the blacklist group.
                        if (targeNode.Name == MyBlackUser.Name)
                        {
                            return;
                        }
                        dragdrop_FriendGroup(moveNode, targeNode); 
                        break;
                    case 1:
                        if (targeNode._TreeType != 0)
                        {
                            targeNode = targeNode.Parent as CysabexUserTreeNode;
                            if (targeNode == null || targeNode.Name == MyOtherLinkUser.Name)
                                return;
                        }
                        try
                        {
                            // The source group is expanded when it is the blacklist or
                            // other-contacts group; any error here is ignored and does not stop
                            // the move.
                            if (moveNode.Parent == MyBlackUser || moveNode.Parent == MyOtherLinkUser)
                            {
                                moveNode.Parent.Expand();
                            }
                        }
                        catch
                        {
                        }
                        dragdrop_UserToFriendGroup(moveNode, targeNode);
                        break;
                    // Type 2 nodes are not moved by dragging.
                    case 2:
                        break;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("联系人列表拖放:" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves group moveNode under group targeNode. Dropping a group on itself or on its current
        /// parent is a no-op. The server gets the group id, the new parent id, the name (_TempText)
        /// and the sort order, and only on success is the node moved. Example: group A under B
        /// dropped on C is removed from B and added to C, then B is recounted and
        /// RefreshFriendGroupList runs with C's Name.
        /// </summary>
        void dragdrop_FriendGroup(CysabexUserTreeNode moveNode,CysabexUserTreeNode targeNode)
        {
            try
            {
                try
                {
                    if (moveNode == targeNode || moveNode.Parent == targeNode)//分组无需进行拖动
                    {
                        return;
                    }
                    // Walks up from the target; reaching moveNode means the target lies inside the
                    // group being moved, which would turn the tree into a cycle.
                    for (System.Windows.Forms.TreeNode parentNode = targeNode.Parent; parentNode != null; parentNode = parentNode.Parent)
                    {
                        //判断是否是当前选中的父级
                        if (parentNode == moveNode)
                            return;
                    }
                    if (targeNode.Name == MyBlackUser.Name || targeNode.Name == MyOtherLinkUser.Name)
                    {
                        return;
                    }
                }
                catch
                {
                    // Any error during these checks cancels the move.
                    return;
                }
                string optype = ClientStaticDataClass.UserNo;

                if (!ClientServerDataClass.ClientUserFriendGroupModify(optype, moveNode.Name, targeNode.Name, moveNode._TempText, moveNode._GroupSort.ToString()))
                {
                    return;
                }
                // The old parent must be read before Remove, since Remove clears Parent; it is
                // then recounted without the moved group.
                var movesqtn = moveNode.Parent as CysabexUserTreeNode;
                //父节点数量减1
                //增加新节点到目标父节点中
                moveNode.Remove();
                targeNode.Nodes.Add(moveNode);
                if (movesqtn != null)
                    SetFriendNumCount(movesqtn);
                RefreshFriendGroupList(targeNode.Name);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("执行分组拖放:" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves a group to the top level of the tree. A group with no parent is already there and
        /// is left alone. The string "1" is passed both to the server as the new parent id and to
        /// RefreshFriendGroupList, so both use the same top-level id.
        /// </summary>
        void dragdrop_FriendGroup(CysabexUserTreeNode moveNode)
        {
            try
            {
                if (moveNode.Parent == null)
                {
                    return;
                }
                string optype = ClientStaticDataClass.UserNo;
                // The server is told first; if it returns false, the tree is left unchanged.
                if (!ClientServerDataClass.ClientUserFriendGroupModify(optype, moveNode.Name, "1", moveNode._TempText, moveNode._GroupSort.ToString()))
                {
                    return;
                }
                var movesqtn = moveNode.Parent as CysabexUserTreeNode;
                //父节点数量减1
                //增加新节点到目标父节点中
                moveNode.Remove();
                // Added to the tree's root collection rather than to any group node.
                TreeFriendList.Nodes.Add(moveNode);
                if (movesqtn != null)
                    SetFriendNumCount(movesqtn);
                RefreshFriendGroupList("1");
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("执行分组拖放:" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves a user node into another group; dropping it into the group it already sits in does
        /// nothing. A user coming from the other-contacts or blacklist group and dropped anywhere
        /// except the blacklist is not moved. Instead an add-contact window opens, titled with the
        /// user's name and number, with its Name set to the user number. A move into the blacklist,
        /// or between ordinary groups, goes straight to ClientModifyUserFriendGroup.
        /// </summary>
        void dragdrop_UserToFriendGroup(CysabexUserTreeNode moveNode, CysabexUserTreeNode targeNode)
        {
            try
            {
                try
                {
                    if (moveNode.Parent.Name == targeNode.Name)
                    {
                        return;
                    }
                    if (targeNode.Name != MyBlackUser.Name)
                    {
                        if (moveNode.Parent.Name == MyOtherLinkUser.Name || moveNode.Parent.Name == MyBlackUser.Name)
                        {
                            AddUserToFriend atf = new AddUserToFriend();
                            atf.MT = this;
                            string addfriend_str = "添加联系人";
                            // Uses the built-in Simplified Chinese text when that language is
                            // selected and the localized string from CysabexSetLanguage
                            // otherwise; all message text in this file follows the same pattern.
                            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                            {
                                addfriend_str = CysabexSetLanguage.GetShowString(56);
                            }
                            addfriend_str = addfriend_str + ": ";
                            atf.Text = addfriend_str + moveNode.Text + "(" + moveNode._UserNo + ")";
                            atf.Name = moveNode._UserNo;
                            atf.Show();
                            return;
                        }
                    }
                }
                catch
                {
                }
                // An exception while checking, for example a node with no parent, is swallowed and
                // the move still goes to the server.
                if (!ClientServerDataClass.ClientModifyUserFriendGroup(ClientStaticDataClass.UserNo, moveNode._UserNo, targeNode.Name))
                {
                    return;
                }
                // Parent is captured before Remove clears it. Both groups are then recounted and
                // the target is expanded so the moved user shows.
                var movesqtn = moveNode.Parent as CysabexUserTreeNode;
                //父节点数量减1
                //增加新节点到目标父节点中
                moveNode.Remove();
                targeNode.Nodes.Add(moveNode);
                if (movesqtn != null)
                    SetFriendNumCount(movesqtn);
                SetFriendNumCount(targeNode);
                targeNode.Expand();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("把用户放到其它分组:" + ex.ToString());
            }
        }

        private void 添加联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FriendGroupAdd();
        }

        /// <summary>
        /// Opens the group editor modally with only MT set, which is the add case; the edit handler
        /// below fills _Gtn, _GroupId, _GroupName, _PGroupId and _PSort as well.
        /// </summary>
        void FriendGroupAdd()
        {
            FriendGroupAddForm fgaf = new FriendGroupAddForm();
            fgaf.MT = this;
            fgaf.ShowDialog();

        }

        /// <summary>
        /// Opens the same FriendGroupAddForm modally for the selected group, filled with its node,
        /// id, name, parent id and sort order. The fixed groups cannot be edited, and a top-level
        /// group passes a null parent id. If the selected node is not a CysabexUserTreeNode, gtn
        /// is null and the resulting exception is swallowed, so nothing opens.
        /// </summary>
        private void 修改联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (TreeFriendList.SelectedNode == null)
                {
                    return;
                }
                if (TreeFriendList.SelectedNode.Name == MyFriend.Name || TreeFriendList.SelectedNode.Name == MyBlackUser.Name || TreeFriendList.SelectedNode.Name == MyOtherLinkUser.Name)
                {
                    return;
                }
                string pgid = null;
                if (TreeFriendList.SelectedNode.Parent != null)
                {
                    pgid = TreeFriendList.SelectedNode.Parent.Name;
                }
                var gtn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                string rname = gtn._TempText;
                FriendGroupAddForm fgaf = new FriendGroupAddForm();
                fgaf.MT = this;
                fgaf._Gtn = gtn;
                fgaf._GroupId = gtn.Name;
                fgaf._GroupName = rname;
                fgaf._PGroupId = pgid;
                fgaf._PSort = gtn._GroupSort;
                fgaf.ShowDialog();
            }
            catch
            {
            }
        }

        private void 删除联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteFriendgroup();
        }

        /// <summary>
        /// Deletes the selected group after the user confirms, and the fixed groups are refused. A
        /// group that holds subgroups or users only gets a warning first; the yes/no confirmation
        /// still follows and can delete it. The node leaves the tree only when
        /// ClientUserFriendGroupDelete returns true; otherwise a failure message is shown.
        /// </summary>
        void deleteFriendgroup()
        {
            if (TreeFriendList.SelectedNode == null)
            {
                return;
            }
            if (TreeFriendList.SelectedNode.Name == MyFriend.Name || TreeFriendList.SelectedNode.Name == MyBlackUser.Name || TreeFriendList.SelectedNode.Name == MyOtherLinkUser.Name)
            {
                return;
            }
            string had_friend_group = "当前分组下存在子分组或用户，请谨慎操作！";
            string confirm_del_friend_group = "是否删除当前选中的分组？";
            string confirm_fail = "删除失败!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                had_friend_group = CysabexSetLanguage.GetShowString(49);
                confirm_del_friend_group = CysabexSetLanguage.GetShowString(526);
                confirm_fail = CysabexSetLanguage.GetShowString(196);
            }
            if (TreeFriendList.SelectedNode.Nodes.Count > 0)
            {
                Dialog.ShowMsgBox(had_friend_group, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (Dialog.ShowMsgBox(confirm_del_friend_group, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string optype = ClientStaticDataClass.UserNo;
            if (ClientServerDataClass.ClientUserFriendGroupDelete(optype, TreeFriendList.SelectedNode.Name))
            {
                TreeFriendList.SelectedNode.Remove();
                return;
            }
            Dialog.ShowMsgBox(confirm_fail, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Replays pending contact requests from the server: first those this user sent (true),
        /// then those sent to this user (false). Each row becomes a SelnoRex_Msg_Sturct and goes to
        /// the same handlers used for live requests. A 500 ms pause follows each row, so three rows
        /// take at least 1.5 s, and a bad row is logged and skipped. The method ends by aborting
        /// the current thread, so it must run on a worker thread of its own, never on the UI
        /// thread.
        /// </summary>
        void LoadCmdAddFriend()
        {
            try
            {
                DataTable getmyFromcmd = ClientServerDataClass.ClientUserFriendGetRequest(ClientStaticDataClass.UserNo, true);
                DataTable getmyTocmd = null;
                if (getmyFromcmd != null)//获取自己发出的好友请求
                {
                    for (int i = 0; i < getmyFromcmd.Rows.Count; i++)
                    {
                        try
                        {
                            SelnoRex_Msg_Sturct xin = new SelnoRex_Msg_Sturct();
                            xin.Id = getmyFromcmd.Rows[i]["Cid"].ToString();
                            xin.DataHead = "UAAD";
                            // For sent requests the row's CState travels as UTF-8 bytes in Detail,
                            // and CmdAddAcceptFriend reads "1" there as accepted.
                            xin.Detail = System.Text.Encoding.UTF8.GetBytes(getmyFromcmd.Rows[i]["CState"].ToString());
                            // UserNo and ToUserNo are swapped so the message reads as coming from
                            // the other user, like an answer to this user's request.
                            xin.UserNo = getmyFromcmd.Rows[i]["ToUserNo"].ToString();
                            xin.ToUserNo = getmyFromcmd.Rows[i]["UserNo"].ToString();
                            CmdAddAcceptFriend(xin);
                            Thread.Sleep(500);
                        }
                        catch (Exception ex)
                        {
                            ClientStaticDataClass.LogWrite("错误的好友请求信息:" + ex.ToString());
                        }
                    }
                    getmyFromcmd.Dispose();
                }
                getmyTocmd = ClientServerDataClass.ClientUserFriendGetRequest(ClientStaticDataClass.UserNo, false);
                if (getmyTocmd != null)//获取发送给自己的
                {
                    for (int i = 0; i < getmyTocmd.Rows.Count; i++)
                    {
                        try
                        {
                            SelnoRex_Msg_Sturct xin = new SelnoRex_Msg_Sturct();
                            xin.Id = getmyTocmd.Rows[i]["Cid"].ToString();
                            // Received requests keep the row's direction and carry no Detail.
                            xin.DataHead = "UADD";
                            xin.UserNo = getmyTocmd.Rows[i]["UserNo"].ToString();
                            xin.ToUserNo = getmyTocmd.Rows[i]["ToUserNo"].ToString();
                            CmdAddSetFriend(xin);
                            Thread.Sleep(500);
                        }
                        catch (Exception ex)
                        {
                            ClientStaticDataClass.LogWrite("错误的好友请求信息_1:" + ex.ToString());
                        }
                    }
                    getmyTocmd.Dispose();
                }

            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载发送的和收到的好友申请异常:" + ex.ToString());
            }
            try
            {
                // Thread.Abort raises ThreadAbortException, which the runtime raises again at the
                // end of the empty catch, so the thread still ends.
                Thread.CurrentThread.Abort();
            }
            catch { }
        }

        /// <summary>
        /// Shows a received contact request as a system-message node, and drops requests from a
        /// blacklisted user silently. The node gets _TreeType 4, the request Id as Name and the
        /// whole message in _OtherData1, and is shown through ShowMsgRsWindows with 3. The sound
        /// plays only when the sound menu item is checked.
        /// </summary>
        private void CmdAddSetFriend(object data)
        {
            try
            {
                var smss = (SelnoRex_Msg_Sturct)data;
                if (UserIsBlackUser(smss.UserNo))//此用户已经被拉到黑名单
                {
                    return;
                }
                CysabexUserTreeNode tn = new CysabexUserTreeNode();
                tn.Name = smss.Id;
                tn._TreeType = 4;
                string set_friend_str = "请求设为联系人";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    set_friend_str = CysabexSetLanguage.GetShowString(168);
                }
                tn.Text = set_friend_str;
                tn._OtherData1 = smss;
                ShowMsgRsWindows(tn, JalleVik_Class.GetImage_SystemMsg, 3);
                if (有消息时播放声音ToolStripMenuItem.Checked)
                {
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.SystemMsg);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("接收设为联系人请求部分:" + ex.ToString());
            }
        }
        /// <summary>
        /// Shows the answer to a request this user sent. If Detail decodes to "1", the request was
        /// accepted: the user's node, looked up with type 1, is removed from its current group and
        /// that group is recounted. CmdAddAcceptFriend_RefreshGroup then places the node in the
        /// group the server recorded. Any other value is shown as a refusal and changes nothing.
        /// Both cases are shown with 4 and then UserToFriendFinish marks the request finished on
        /// the server.
        /// </summary>
        private void CmdAddAcceptFriend(object obj)
        {
            try
            {
                var smss = (SelnoRex_Msg_Sturct)obj;
                string typestr = Encoding.UTF8.GetString(smss.Detail);
                CysabexUserTreeNode tn = new CysabexUserTreeNode();
                tn.Name = smss.Id;
                tn._TreeType = 4;
                if (typestr == "1")
                {
                    string accept_str = "同意设为联系人";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        accept_str = CysabexSetLanguage.GetShowString(216);
                    }
                    tn.Text = accept_str;
                    var usertn = FindTreeNode(smss.UserNo, 1);//移除相关节点
                    if (usertn != null)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            CysabexUserTreeNode ogtn = usertn.Parent as CysabexUserTreeNode;
                            usertn.Remove();
                            if (ogtn != null)
                            {
                                SetFriendNumCount(ogtn);
                            }
                        });
                    }
                    // usertn is null here when the user had no node; the group's user list is
                    // still refreshed.
                    CmdAddAcceptFriend_RefreshGroup(smss.Id, usertn);
                }
                else
                {
                    string accept_str = "拒绝设为联系人";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        accept_str = CysabexSetLanguage.GetShowString(220);
                    }
                    tn.Text = accept_str;
                }
                tn._OtherData1 = smss;
                ShowMsgRsWindows(tn, JalleVik_Class.GetImage_SystemMsg, 4);
                if (有消息时播放声音ToolStripMenuItem.Checked)
                {
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.SystemMsg);
                }
                UserToFriendFinish(smss.Id);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("接收设为联系人请求部分:" + ex.ToString());
            }
        }
        /// <summary>
        /// Reads the request row for id and this user and takes CFriendGroupId from its first row.
        /// A null or empty result throws and is swallowed, so nothing is refreshed. The removed
        /// node is added to that group through Invoke on the UI thread, because LoadCmdAddFriend
        /// calls this from a worker thread. The group is then recounted and its user list
        /// refreshed.
        /// </summary>
        private void CmdAddAcceptFriend_RefreshGroup(string id,CysabexUserTreeNode ostn)
        {
            DataTable getddatatable = null;
            try
            {
                getddatatable = ClientServerDataClass.ClientUserFriendGetRequest(id,ClientStaticDataClass.UserNo);
                string gid = getddatatable.Rows[0]["CFriendGroupId"].ToString();
                if (ostn != null)
                {
                    var tn = FindTreeNode(gid, 0);
                    if (tn != null)
                    {
                        this.Invoke(new MyTreeNodeAddTreeNode(MyTreeViewAddTreeNode_Fun), tn, ostn);
                        SetFriendNumCount(tn);
                    }
                }
                RefreshFriendGroupUserList(gid);
                getddatatable.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Marks the request finished on the server; any error is ignored.
        /// </summary>
        public void UserToFriendFinish(string id)
        {
            try
            {
                ClientServerDataClass.ClientUserFriendSetRequestFinish(id);
            }
            catch { }
        }

        /// <summary>
        /// Opens the non-modal add-contact window for a user, titled with the prefix, the node text
        /// and the user number in parentheses. The window's Name carries the user number.
        /// </summary>
        public void AddToLinkMan(CysabexUserTreeNode stn)
        {
            try
            {
                AddUserToFriend atf = new AddUserToFriend();
                atf.MT = this;
                string addfriend_str = "添加联系人";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    addfriend_str = CysabexSetLanguage.GetShowString(56);
                }
                addfriend_str = addfriend_str + ": ";
                atf.Text = addfriend_str + stn.Text + "(" + stn._UserNo + ")";
                atf.Name = stn._UserNo;
                atf.Show();
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the recent list from the local database. Each row's LinkUserNo is the node key.
        /// A node not yet in treeLastLinkList is created and added through BeginInvoke followed at
        /// once by EndInvoke, which waits until the UI thread has added it. LinkType then decides
        /// how the node is filled, matching the types values that LastLinkUserAddNode stores: 0 for
        /// a person, 1 and 2 for a chat group.
        /// </summary>
        public void LastLinkUserLoadList()//从数据库加载最近好友联系人
        {
            try
            {
                var getdt = ClientUserDataBaseClass.LastLinkUserGetList();
                if (getdt == null)
                {
                    return;
                }
                for (int i = 0; i < getdt.Rows.Count; i++)
                {
                    string uno = getdt.Rows[i]["LinkUserNo"].ToString();
                    // Nodes[key] finds a root node by its Name, so each user number or group id
                    // appears at most once.
                    CysabexUserTreeNode tn = treeLastLinkList.Nodes[uno] as CysabexUserTreeNode;
                    if (tn == null)
                    {
                        tn = CreateNewUserTreeNode(uno, uno, UserOnlineState.None, 2);
                        var returnStatus = this.BeginInvoke(new MyTreeViewAddTreeNode(MyTreeViewAddTreeNode_Fun), treeLastLinkList, tn);
                        this.EndInvoke(returnStatus);
                    }
                    var addtn = (CysabexUserTreeNode)null;
                    switch (getdt.Rows[i]["LinkType"].ToString())
                    {
                        case "0":
                            // A person copies level, presence, icons and name from the contact
                            // tree node. If the user is no longer in the contact tree, only the
                            // name is read with GetUserName and the icon stays as created.
                            addtn = FindTreeNode(uno, 1);
                            if (addtn != null)
                            {
                                tn._UserLevel = addtn._UserLevel;
                                tn._UserOnline = addtn._UserOnline;
                                tn.ImageKey = addtn.ImageKey;
                                tn.SelectedImageKey = addtn.SelectedImageKey;
                                tn.Text = addtn.Text;
                                tn._UserTName = addtn._UserTName;
                                SetUserLevelShowColor(tn);
                            }
                            else//找不到当前节点，需要从数据库重读
                            {
                                string getname = ClientStaticDataClass.GetUserName(uno);
                                tn.Text = getname;
                                tn._UserTName = getname;
                            }
                            // The signed-in user's own entry gets no context menu.
                            if (tn._UserNo != ClientStaticDataClass.UserNo)
                            {
                                tn.ContextMenuStrip = menu_last_user;
                            }
                            break;
                        case "1":
                            // A chat group that msgGroupControl no longer knows is removed from
                            // the recent list again and skipped.
                            CysabexMsgGroupTreeNode smgn = msgGroupControl.GetMsgGroup(uno);
                            if (smgn == null)
                            {
                                tn.Remove();
                                continue;
                            }
                            addtn = smgn._ShowMiniStn;
                            tn.Text = addtn.Text;
                            // Type 3 marks chat-group entries, which the double-click and menu
                            // handlers open through msgGroupControl.
                            tn._TreeType = 3;
                            tn.ContextMenuStrip = menu_last_user;
                            tn.ImageKey = addtn.ImageKey;
                            tn.SelectedImageKey = addtn.ImageKey;
                            tn.ForeColor = addtn.ForeColor;
                            break;
                        case "2":
                            CysabexMsgGroupTreeNode smcgn = msgGroupControl.GetMsgGroup(uno);
                            if (smcgn == null)
                            {
                                tn.Remove();
                                continue;
                            }
                            addtn = smcgn._ShowMiniStn;
                            tn.Text = addtn.Text;
                            tn._TreeType = 3;
                            tn.ImageKey = addtn.ImageKey;
                            tn.ContextMenuStrip = menu_last_user;
                            tn.SelectedImageKey = addtn.ImageKey;
                            tn.ForeColor = addtn.ForeColor;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取最近联系人异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Records a person (types 0) or a chat group (1 or 2) as the latest contact and moves its
        /// entry to the top. Calls from another thread are sent to the UI thread again with Invoke.
        /// Persons are keyed by _UserNo and groups by Name; an existing entry is reused, otherwise
        /// a new one is built from fstn.
        /// </summary>
        public void LastLinkUserAddNode(CysabexUserTreeNode fstn, int types)
        {
            if (fstn == null)
            {
                return;
            }
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MyOtTreeNodeFun(LastLinkUserAddNode), fstn, types);
                    return;
                }
                CysabexUserTreeNode tn = null;
                switch (types)
                {
                    case 0://人员类型
                        // The database record is written first, with the same types value that
                        // LastLinkUserLoadList reads back as LinkType.
                        ClientUserDataBaseClass.LastLinkUserAdd(fstn._UserNo, types);
                        tn = treeLastLinkList.Nodes[fstn._UserNo] as CysabexUserTreeNode;
                        if (tn == null)
                        {
                            tn = CreateNewUserTreeNode(fstn._UserNo, fstn._UserTName, fstn._UserOnline, 2);
                            tn._UserLevel = fstn._UserLevel;
                            tn.ImageKey = fstn.ImageKey;
                            tn.SelectedImageKey = fstn.SelectedImageKey;
                            tn._TreeType = 2;
                            tn.ContextMenuStrip = menu_last_user;
                        }
                        break;
                    case 1://群组类型
                        ClientUserDataBaseClass.LastLinkUserAdd(fstn.Name, types);
                        tn = treeLastLinkList.Nodes[fstn.Name] as CysabexUserTreeNode;
                        if (tn == null)
                        {
                            tn = new CysabexUserTreeNode();
                            tn.Name = fstn.Name;
                            tn._TreeType = 3;
                            tn.Text = fstn.Text;
                            tn.ImageKey = fstn.ImageKey;
                            tn.SelectedImageKey = fstn.SelectedImageKey;
                            tn.ForeColor = fstn.ForeColor;
                            tn.ContextMenuStrip = menu_last_user;
                        }
                        break;
                    case 2://公开群组类型
                        ClientUserDataBaseClass.LastLinkUserAdd(fstn.Name, types);
                        tn = treeLastLinkList.Nodes[fstn.Name] as CysabexUserTreeNode;
                        if (tn == null)
                        {
                            tn = new CysabexUserTreeNode();
                            tn.Name = fstn.Name;
                            tn._TreeType = 3;
                            tn.Text = fstn.Text;
                            tn.ImageKey = fstn.ImageKey;
                            tn.SelectedImageKey = fstn.SelectedImageKey;
                            tn.ForeColor = fstn.ForeColor;
                            tn.ContextMenuStrip = menu_last_user;
                        }
                        break;
                    default:
                        break;
                }
                // Removing before inserting at index 0 moves an existing entry to the top instead
                // of listing it twice, which keeps the list most-recent-first.
                tn.Remove();
                treeLastLinkList.Nodes.Insert(0, tn);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("添加最近联系人产生异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Updates a recent entry's icon after a status change, and online is cast straight to
        /// UserOnlineState. When the user is in the contact tree, that node's icons are copied.
        /// Otherwise the state picks an image key, with Hide and unknown values shown like offline.
        /// In that case only ImageKey changes; the click handler below copies it to
        /// SelectedImageKey.
        /// </summary>
        public void LastLinkUserSetIcon(string userno, int online)
        {
            try
            {
                var sutn = treeLastLinkList.Nodes[userno] as CysabexUserTreeNode;
                if (sutn == null)
                {
                    return;
                }
                sutn._UserOnline = (UserOnlineState)online;
                var tn = FindTreeNode(userno, 1);
                if (tn != null)
                {
                    sutn.ImageKey = tn.ImageKey;
                    sutn.SelectedImageKey = tn.SelectedImageKey;
                }
                else
                {
                    switch (sutn._UserOnline)
                    {
                        case UserOnlineState.None:
                            sutn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Online:
                            sutn.ImageKey = "在线";
                            break;
                        case UserOnlineState.Busy:
                            sutn.ImageKey = "正忙";
                            break;
                        case UserOnlineState.Hide:
                            sutn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Web:
                            sutn.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            sutn.ImageKey = "手机";
                            break;
                        default:
                            sutn.ImageKey = "下线";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("设置最近联系人头像异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Copying ImageKey to SelectedImageKey keeps the icon the same when the entry is selected.
        /// Selecting on every click, right clicks included, makes the context menu act on the
        /// clicked entry.
        /// </summary>
        void treeLastLinkList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                e.Node.SelectedImageKey = e.Node.ImageKey;
                treeLastLinkList.SelectedNode = e.Node;
            }
            catch { }
        }

        /// <summary>
        /// Double-click opens the entry. The signed-in user's own entry shows the profile window, a
        /// person (type 2) opens a chat, and a chat group (type 3) opens its window by Name. A
        /// person no longer in the contact tree is first added back with MyOtherUserAdd, so the
        /// chat window gets a node. Errors are ignored.
        /// </summary>
        void treeLastLinkList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                var tn = e.Node as CysabexUserTreeNode;
                if (tn == null)
                {
                    return;
                }
                if (e.Node.Name == ClientStaticDataClass.UserNo)
                {
                    ShowUserInfoWindows(ClientStaticDataClass.UserNode);
                    return;
                }
                switch (tn._TreeType)
                {
                    case 2:
                        var tnchat = FindTreeNode(tn._UserNo, 1);
                        if (tnchat == null)//当前人员已经被删除
                        {
                            tnchat = MyOtherUserAdd(tn._UserNo);
                        }
                        OpenUserMsgForm(tnchat);
                        break;
                    case 3:
                        msgGroupControl.OpenMsgForm(tn.Name);
                        break;
                    default:
                        break;
                }

            }
            catch { }
        }

        /// <summary>
        /// Does the same as the double-click for the node selected in treeLastLinkList, relying on
        /// the click handler having selected the right-clicked entry.
        /// </summary>
        private void 聊天窗口ToolStripMenuItem12e_Click(object sender, EventArgs e)
        {
            try
            {
                var tn = treeLastLinkList.SelectedNode as CysabexUserTreeNode;
                if (tn == null)
                {
                    return;
                }
                if (tn.Name == ClientStaticDataClass.UserNo)
                {
                    ShowUserInfoWindows(ClientStaticDataClass.UserNode);
                    return;
                }
                switch (tn._TreeType)
                {
                    case 2:
                        var tnchat = FindTreeNode(tn._UserNo, 1);
                        if (tnchat == null)//当前人员已经被删除
                        {
                            tnchat = MyOtherUserAdd(tn._UserNo);
                        }
                        OpenUserMsgForm(tnchat);
                        break;
                    case 3:
                        msgGroupControl.OpenMsgForm(tn.Name);
                        break;
                    default:
                        break;
                }

            }
            catch { }
        }
    }
}
