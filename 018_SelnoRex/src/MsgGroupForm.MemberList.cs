/*
 * Keeps the group chat window's member tree, tree_GroupUserList, in step with the server and
 * drives the controls that act on it. LoadUserList fetches the member table and caches it to a
 * local XML file. It then updates or removes the nodes already shown, adds nodes for the rows left
 * over, and UserListSort reorders everything and refreshes the online/total count. Each node's
 * ToolTipText holds its IsAdmin value; this sets the ☆/★ label suffixes and the sort order, and
 * MyNode's copy decides which management menu items the current user gets. Presence events are
 * queued to the thread pool and marshalled back to the form's thread, and searches and sorts lock
 * on the tree control. The remaining handlers cover searching, the context menu, commands raised
 * from the message HTML, document downloads, the toolbar, face images and group details.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CysabexStudioClass;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
namespace SelnoRex
{
    /// <summary>
    /// 群组内消息对话框,管理员与普通用户的方法差别
    /// </summary>
    public partial class MsgGroupForm : BririTo.CysabexForm.CysabexWindows
    {
        #region 加载用户列表
        /// <summary>
        /// 加载用户列表
        /// </summary>
        public void LoadUserList()
        {
            // Any exception in the fetch, the reconcile or the add steps is logged, and the list
            // is left as far as it got.
            try
            {
                //***************检查数据库中的群用户是否与列表中的相同****************//
                System.Data.DataTable dt = ClientServerDataClass.ClientMsgGroupGetUserList(_MsgGroupId);
                // A null table leaves the tree untouched, so a failed fetch never empties the
                // member list.
                if (dt == null)
                {
                    return;
                }
                //保存到本地文件中,节约流量
                string ugp = ClientStaticDataClass.GetUserFolder + "\\MsgGroup\\" + _MsgGroupId;
                // CreateDirectory does nothing if the folder already exists, so this is safe to
                // repeat on every reload; a failure to write the cache file below is ignored.
                System.IO.Directory.CreateDirectory(ugp);
                try
                {
                    CysabexStudioClass.CysabexTools.WriteXmlReplace(dt, ugp + "\\MsgGroupUserList.xml");
                }
                catch { }

                // An empty UserOnline value, as DBNull gives through ToString, becomes "3". The
                // int.Parse calls below then read 3 instead of failing and falling back to 0, and
                // the later sort on UserOnline has a value in every row.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["UserOnline"].ToString() == "")
                    {
                        dt.Rows[i]["UserOnline"] = "3";
                    }
                }
                //================================================//
                //1.先检查列表单中存在的用户是否也存在数据表中
                //============================================//
                //需要删除的节点
                Queue<CysabexUserTreeNode> needremove = new Queue<CysabexUserTreeNode>();
                foreach (CysabexUserTreeNode utn in tree_GroupUserList.Nodes)
                {
                    // Matches the node's Name, which holds the user number, against the table's
                    // UserNo column.
                    System.Data.DataRow[] drs = dt.Select("UserNo ='" + utn.Name + "'");
                    if (drs.Length == 0)//未找到,表示该用户已经不存在
                    {
                        needremove.Enqueue(utn);
                        continue;
                    }
                    // The real name is refreshed first, so the label shows at least the new name
                    // when the admin switch below sets no display name.
                    if (utn._UserTName != drs[0]["UserTName"].ToString())//姓名发生了变化
                    {
                        utn._UserTName = drs[0]["UserTName"].ToString();
                        utn.SetUserShowText(utn._UserTName);
                    }
                    //显示名称
                    string n = "";
                    // MsgGroupUserName is read inside try because the returned table may lack the
                    // column; n then stays "" and the real name is used.
                    try { n = drs[0]["MsgGroupUserName"].ToString(); }
                    catch { }
                    int online = 0;
                    // A value that does not parse leaves online at 0 before the cast to
                    // UserOnlineState.
                    try { online = int.Parse(drs[0]["UserOnline"].ToString()); }
                    catch { }
                    utn._UserOnline = (UserOnlineState)online;
                    //设置显示图片
                    MT.SetUserIcon(utn);

                    try { utn._UserLevel = int.Parse(drs[0]["UserLevel"].ToString()); }
                    catch { }
                    MT.SetUserLevelShowColor(utn);
                    // ToolTipText stores the raw IsAdmin code. The switch here, UserListSort,
                    // SetUserIsAdmin and userdropmenu_Opened all read it from the node later.
                    utn.ToolTipText = drs[0]["IsAdmin"].ToString();
                    switch (utn.ToolTipText)
                    {
                        // Code "2" appends [☆] to the group display name, or to the real name when
                        // the display name is blank; for example n = "" and _UserTName = "Li"
                        // gives "Li [☆]".
                        case "2":
                            if (n.Trim() != "")
                            {
                                utn.SetUserShowText(n + " [☆]");
                            }
                            else
                            {
                                utn.SetUserShowText(utn._UserTName + " [☆]");
                            }
                            // For the current user's own node with code "2", only doc_show's
                            // subkey is assigned; the title box stays as it was.
                            if (utn.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";
                            }
                            break;
                        // Code "3" uses [★] and, on the current user's own node, also enables
                        // txtSetTitle so the group title can be edited.
                        case "3":
                            if (n.Trim() != "")
                            {
                                utn.SetUserShowText(n + " [★]");
                            }
                            else
                            {
                                utn.SetUserShowText(utn._UserTName + " [★]");
                            }
                            if (utn.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";
                                txtSetTitle.Enabled = true;
                            }
                            break;
                        // Any other code shows the group display name when one is set; otherwise
                        // the label keeps the real name set above.
                        default:
                            if (n.Trim() != "")
                            {
                                utn.SetUserShowText(n);
                            }
                            break;
                    }
                    // Marks the matched row deleted so that, once AcceptChanges commits the
                    // deletions, only users with no node yet are left in the table. Only the first
                    // match is consumed.
                    drs[0].Delete();
                }
                // Commits the Delete calls, removing those rows so the DefaultView below lists new
                // users only.
                dt.AcceptChanges();
                //===================================================//
                //2.删除不存在或更新失败的用户
                while (needremove.Count > 0)
                {
                    // Removes the nodes of users no longer returned by the server, now that
                    // enumeration of the tree has finished.
                    needremove.Dequeue().Remove();
                }
                //3.添加不存的用户
                dt.DefaultView.Sort = "UserOnline,IsAdmin DESC,UserLevel,UserTName";
                Queue<TreeNode> qu = new Queue<TreeNode>();
                for (int i = 0; i < dt.DefaultView.Count; i++)
                {
                    int online = 0;
                    try
                    {
                        online = int.Parse(dt.DefaultView[i]["UserOnline"].ToString());
                    }
                    catch { }
                    // Builds the node from its number, real name and parsed online state; MT sets
                    // its icon from that state on the next line.
                    CysabexUserTreeNode utn0 = MT.CreateNewUserTreeNode(dt.DefaultView[i]["UserNo"].ToString(), dt.DefaultView[i]["UserTName"].ToString(), (UserOnlineState)online);
                    MT.SetUserIcon(utn0);
                    //显示名称
                    string n = "";
                    try { n = dt.DefaultView[i]["MsgGroupUserName"].ToString(); }
                    catch { }
                    // Only other members get the user context menu; on the current user's own row,
                    // the group display name is kept in _MsgGroupUserName.
                    if (utn0.Name != ClientStaticDataClass.UserNo)
                    {
                        utn0.ContextMenuStrip = userdropmenu;
                    }
                    else
                    {
                        try { _MsgGroupUserName = dt.DefaultView[i]["MsgGroupUserName"].ToString(); }
                        catch { }
                    }
                    try { utn0._UserLevel = int.Parse(dt.DefaultView[i]["UserLevel"].ToString()); }
                    catch { }
                    MT.SetUserLevelShowColor(utn0);
                    utn0.ToolTipText = dt.DefaultView[i]["IsAdmin"].ToString();
                    switch (utn0.ToolTipText)
                    {
                        case "2":
                            if (n.Trim() != "")
                            {
                                utn0.SetUserShowText(n + " [☆]");
                            }
                            else
                            {
                                utn0.SetUserShowText(utn0._UserTName + " [☆]");
                            }
                            if (utn0.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";
                            }
                            break;
                        case "3":
                            if (n.Trim() != "")
                            {
                                utn0.SetUserShowText(n + " [★]");
                            }
                            else
                            {
                                utn0.SetUserShowText(utn0._UserTName + " [★]");
                            }
                            if (utn0.Name == ClientStaticDataClass.UserNo)
                            {
                                doc_show.DocumentSubKey = "ZenroTor2011SelnoRex";
                                txtSetTitle.Enabled = true;
                            }
                            break;
                        default:
                            if (n.Trim() != "")
                            {
                                utn0.SetUserShowText(n);
                            }
                            break;
                    }
                    // MyNode and the two management menu items are set here, when the current
                    // user's node is first created. The items become visible only for admin codes
                    // "2" and "3".
                    if (utn0.Name == ClientStaticDataClass.UserNo)
                    {
                        MyNode = utn0;
                        if (MyNode.ToolTipText == "2" || MyNode.ToolTipText == "3")
                        {
                            群组用户设置ToolStripMenuItem.Visible = true;
                            用户群组名片设置ToolStripMenuItem.Visible = true;
                        }
                    }
                    qu.Enqueue(utn0);
                }
                // Disposing the table does not affect the nodes already queued, which hold their
                // own copies of the strings.
                dt.Dispose();
                TreeNode[] u = qu.ToArray();
                // Invoke runs the add on the form's thread and waits for it to finish, so the new
                // nodes are in the tree before UserListSort runs.
                Invoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), tree_GroupUserList, u);
                UserListSort();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载群组用户列表异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 加载列表树
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="stn"></param>
        private void MyTreeViewAddTreeNodes_Fun(TreeView tv, TreeNode[] stn)
        {
            // Adds the whole batch in one AddRange call.
            tv.Nodes.AddRange(stn);
        }
        #endregion 加载用户列表
        #region 从群组中移除用户
        /// <summary>
        /// 从群组中移除用户
        /// </summary>
        /// <param name="userlist"></param>
        public void RemoveUserFromMsgGroup(string[] userlist)
        {
            // Removes only the nodes from the local tree; the server-side removal is done by the
            // caller, for example MGn.RemoveUser in the context-menu handler.
            try
            {
                // A null list is a no-op, and user numbers with no node in the tree are skipped.
                if (userlist == null)
                {
                    return;
                }
                foreach (string s in userlist)
                {
                    TreeNode tn = FindMsgGroupUserNode(s);
                    if (tn != null)
                    {
                        tn.Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群用户移除异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 群管理员显示
        /// </summary>
        /// <param name="userlist"></param>
        public void SetUserIsAdmin(string[] userlist, int isadmin)
        {
            // Sets each listed user's admin code and rebuilds the label; the list is not re-sorted
            // here.
            try
            {
                if (userlist == null)
                {
                    return;
                }
                foreach (string s in userlist)
                {
                    CysabexUserTreeNode utn = FindMsgGroupUserNode(s);
                    if (utn != null)
                    {
                        // The integer code is stored as text in ToolTipText, which is the format
                        // LoadUserList and UserListSort read.
                        utn.ToolTipText = isadmin.ToString();
                        switch (utn.ToolTipText)
                        {
                            // Unlike LoadUserList, the label is rebuilt from _UserTName only, so
                            // any group display name is not shown after this update.
                            case "2": utn.SetUserShowText(utn._UserTName + " [☆]"); break;
                            case "3": utn.SetUserShowText(utn._UserTName + " [★]"); break;
                            default: utn.SetUserShowText(utn._UserTName); break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群管理员显示异常:" + ex.ToString());
            }
        }
        #endregion 从群组中移除用户
        #region 节点双击打开聊天窗口
        /// <summary>
        /// 节点双击弹出聊天窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_GroupUserList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only left double-clicks act, so a right double-click does not open a window.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Double-clicking one's own node opens the current user's info window instead of a
            // chat window with oneself.
            if (e.Node.Name == ClientStaticDataClass.UserNo)
            {
                MT.ShowUserInfoWindows(ClientStaticDataClass.UserNode);
                return;
            }
            // The as-cast yields null for nodes that are not CysabexUserTreeNode, and
            // OpenUserMsgForm ignores null.
            OpenUserMsgForm(e.Node as CysabexUserTreeNode);
        }
        #endregion 节点双击打开聊天窗口
        #region 选中时图片改变
        /// <summary>
        /// 选中时用户节点的图片改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_GroupUserList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Copying ImageKey into SelectedImageKey keeps the presence icon unchanged when a
                // node is selected.
                e.Node.SelectedImageKey = e.Node.ImageKey;
            }
            catch { }
        }
        #endregion 选中时图片改变
        #region 节点单击时选中节点
        /// <summary>
        /// 节点单击时选中节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_GroupUserList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the clicked node for any mouse button. Right-clicking therefore makes the
            // node under the cursor the SelectedNode that the context-menu handlers act on.
            if (tree_GroupUserList.SelectedNode != e.Node)
            {
                tree_GroupUserList.SelectedNode = e.Node;
                return;
            }
        }
        #endregion 节点单击时选中节点

        #region 打开用户聊天界面
        /// <summary>
        /// 打开用户聊天窗口
        /// </summary>
        /// <param name="stn"></param>
        private void OpenUserMsgForm(CysabexUserTreeNode stn)
        {
            if (stn == null)
            {
                return;
            }
            MT.OpenUserMsgForm(stn);
        }
        #endregion 打开用户聊天界面

        #region 搜索用户
        /// <summary>
        /// Toggles the search panel on left click and puts focus in the search box when the panel
        /// opens.
        /// </summary>
        private void btn_SerachUserS_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            panel_FindUser.Visible = !panel_FindUser.Visible;
            if (panel_FindUser.Visible)
            {
                txtFindUser.Focus();
            }
        }

        /// <summary>
        /// Enter and Escape both hide the panel and then run the search on whatever was typed;
        /// every other key returns at once without searching.
        /// </summary>
        private void txtFindUser_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        panel_FindUser.Visible = false;
                        break;
                    case Keys.Escape:
                        panel_FindUser.Visible = false;
                        break;
                    default:
                        return;
                }
                // An empty box ends here with the panel hidden. Otherwise the text is taken and
                // the box is cleared for the next search.
                if (txtFindUser.Text == "")
                {
                    return;
                }
                string str = txtFindUser.Text;
                txtFindUser.Text = "";
                //开始查找
                System.Data.DataTable dt = new DataTable("UserDt");
                dt.Columns.Add("UserNo");
                dt.Columns.Add("UserTName");
                dt.Columns.Add("UserPLName");
                foreach (CysabexUserTreeNode tn in tree_GroupUserList.Nodes)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    dr["UserNo"] = tn._UserNo;
                    dr["UserTName"] = tn._UserTName;
                    // UserPLName joins the GetChineseCode results for the real name and for the
                    // shown label, so the search term can match either converted form.
                    dr["UserPLName"] = CysabexTools.GetChineseCode(tn._UserTName) + CysabexTools.GetChineseCode(tn.Text);
                    dt.Rows.Add(dr);
                }
                // The term is escaped before being put inside the LIKE patterns below.
                str = FindFriendPanel.EscapeLikeValue(str);
                // A substring match on number, real name or converted name; the results are
                // ordered by real name and only the first is used. For example "zh" could match
                // both "Zhao" and "Zhang", and "Zhang" is chosen.
                System.Data.DataRow[] drs = dt.Select("UserNo Like '%" + str + "%' Or UserTName Like '%" + str + "%' Or UserPLName Like '%" + str + "%'", "UserTName");
                if (drs.Length == 0)
                {
                    dt.Dispose();
                    return;
                }
                // Selects the matched node and moves focus to the tree so it shows as highlighted.
                tree_GroupUserList.SelectedNode = FindMsgGroupUserNode(drs[0]["UserNo"].ToString());
                tree_GroupUserList.Focus();
                dt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群组搜索用户异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 根据用户编号查找群组中的节点
        /// </summary>
        /// <param name="userno"></param>
        /// <returns></returns>
        private CysabexUserTreeNode FindMsgGroupUserNode(string userno)
        {
            try 
            {
                // The same lock object is held by both sort methods, so a lookup does not run
                // while they are removing and re-inserting nodes.
                lock (tree_GroupUserList)
                {
                    // Find with searchAllChildren true matches the node Name, which is the user
                    // number, at every depth of the tree.
                    TreeNode[] tns = tree_GroupUserList.Nodes.Find(userno, true);
                    if (tns.Length != 0)
                    {
                        // The first match is returned; a match that is not a CysabexUserTreeNode
                        // becomes null through the as-cast.
                        return tns[0] as CysabexUserTreeNode;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("查找群中人员异常:" + ex.ToString());
            }
            return null;
        }
        #endregion 搜索用户

        #region 用户状态改变事件处理

        /// <summary>
        /// 用户在线状态改变
        /// </summary>
        /// <param name="utn"></param>
        private void MT_OnUserUpdate(CysabexUserTreeNode utn)
        {
            // The event handler returns at once; the update itself runs on a thread-pool thread.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OnUserUpdateFun), utn);
        }
        private void OnUserUpdateFun(object obj)
        {
            try
            {
                // Re-enters itself on the form's thread through Invoke, because nodes may only be
                // changed on the thread that owns the tree.
                if (this.InvokeRequired)
                {
                    this.Invoke(new System.Threading.WaitCallback(OnUserUpdateFun), obj);
                    return;
                }
                CysabexUserTreeNode utn = obj as CysabexUserTreeNode;
                // The incoming node belongs to MT's own list; the matching group node is found by
                // user number, and users outside this group are ignored.
                CysabexUserTreeNode utn1 = FindMsgGroupUserNode(utn._UserNo);
                if (utn1 == null)
                {
                    return;
                }
                // Copies both presence and icon. SelectedImageKey is set too, so a selected node
                // also shows the new state.
                utn1._UserOnline = utn._UserOnline;
                utn1.ImageKey = utn.ImageKey;
                utn1.SelectedImageKey = utn.ImageKey;
                // Only the changed user is repositioned; the other members keep their places.
                UserListSortPro(utn);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群用户在线状态更新异常:" + ex.ToString());
            }
        }
        #endregion 用户状态改变事件处理
        #region 组内用户列表排序
        /// <summary>
        /// 用户列表排序
        /// </summary>
        private void UserListSort()
        {
            // Marshals to the form's thread first, so every node move below happens there.
            if (this.InvokeRequired)
            {
                this.Invoke(new MainHome.MyVoid(UserListSort));
                return;
            }
            try
            {
                // Clearing the selection avoids a selected node being moved while the list is
                // reordered.
                tree_GroupUserList.SelectedNode = null;
            }
            catch { }
            try
            {
                System.Data.DataTable dt = new DataTable();
                dt.Columns.Add("UserNo");
                dt.Columns.Add("UserTName");
                // The node itself is stored in the row, so the sorted view hands back the node
                // objects to move.
                dt.Columns.Add("UserNode", typeof(CysabexUserTreeNode));
                dt.Columns.Add("IsAdmin", typeof(int));
                dt.Columns.Add("UserLevel", typeof(int));
                dt.Columns.Add("Online");
                int usercount = 0;
                lock (tree_GroupUserList)
                {
                    foreach (CysabexUserTreeNode utn in tree_GroupUserList.Nodes)
                    {
                        System.Data.DataRow dr = dt.NewRow();
                        dr["UserNo"] = utn._UserNo;
                        dr["UserTName"] = utn.Text;
                        dr["UserNode"] = utn;
                        dr["UserLevel"] = utn._UserLevel;
                        // The text code is converted into the int IsAdmin column, so with DESC "3"
                        // sorts before "2", and both sort before plain members.
                        dr["IsAdmin"] = utn.ToolTipText;
                        // Hidden, offline and mobile-hidden members get rank 3 and are not counted
                        // as online. Online, mobile and web get rank 1, and busy gets rank 2; any
                        // other state uses its own enum value.
                        if (utn._UserOnline == UserOnlineState.Hide || utn._UserOnline == UserOnlineState.OffLine || utn._UserOnline == UserOnlineState.MobileHide)
                        {
                            dr["Online"] = 3;
                        }
                        else
                        {
                            usercount++;
                            switch (utn._UserOnline)
                            {
                                case UserOnlineState.Online: dr["Online"] = 1; break;
                                case UserOnlineState.Busy: dr["Online"] = 2; break;
                                case UserOnlineState.Mobile: dr["Online"] = 1; break;
                                case UserOnlineState.Web: dr["Online"] = 1; break;
                                default: dr["Online"] = (int)utn._UserOnline; break;
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                    // Example: a busy admin (Online 2) sorts below an online ordinary member
                    // (Online 1). Between two online members, the one with admin code 3 comes
                    // first, then lower UserLevel, then name.
                    dt.DefaultView.Sort = "Online,IsAdmin DESC,UserLevel,UserTName";
                    List<CysabexUserTreeNode> utl = new List<CysabexUserTreeNode>();
                    for (int i = 0; i < dt.DefaultView.Count; i++)
                    {
                        CysabexUserTreeNode utn = dt.DefaultView[i]["UserNode"] as CysabexUserTreeNode;
                        if (utn != null)
                        {
                            utl.Add(utn);
                            // Walking the sorted view in order means positions 0 to i-1 are
                            // already final. Moving node i to index i does not disturb them, so
                            // the tree ends up fully in sorted order.
                            if (utn.Index != i)
                            {
                                utn.Remove();
                                tree_GroupUserList.Nodes.Insert(i, utn);
                            }
                        }
                    }
                }
                dt.Dispose();
                // The label shows online/total. For example, 5 members with 2 offline or hidden
                // gives "(3/5)".
                labUserCount.Text = "(" + usercount.ToString() + "/" + tree_GroupUserList.Nodes.Count.ToString() + ")";
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群用户排序异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 用户列表排序
        /// </summary>
        private void UserListSortPro(CysabexUserTreeNode utn)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MainHome.MyTreeNodeFun(UserListSortPro), utn);
                return;
            }
            try
            {
                System.Data.DataTable dt = new DataTable();
                dt.Columns.Add("UserNo");
                dt.Columns.Add("UserTName");
                dt.Columns.Add("UserNode", typeof(CysabexUserTreeNode));
                dt.Columns.Add("IsAdmin", typeof(int));
                dt.Columns.Add("UserLevel", typeof(int));
                dt.Columns.Add("Online");
                int usercount = 0;
                lock (tree_GroupUserList)
                {
                    foreach (CysabexUserTreeNode utn1 in tree_GroupUserList.Nodes)
                    {
                        System.Data.DataRow dr = dt.NewRow();
                        dr["UserNo"] = utn1._UserNo;
                        dr["UserTName"] = utn1.Text;
                        dr["UserNode"] = utn1;
                        dr["UserLevel"] = utn1._UserLevel;
                        dr["IsAdmin"] = utn1.ToolTipText;
                        if (utn1._UserOnline == UserOnlineState.Hide || utn1._UserOnline == UserOnlineState.OffLine || utn1._UserOnline == UserOnlineState.MobileHide)
                        {
                            dr["Online"] = 3;
                        }
                        else
                        {
                            usercount++;
                            switch (utn1._UserOnline)
                            {
                                case UserOnlineState.Online: dr["Online"] = 1; break;
                                case UserOnlineState.Busy: dr["Online"] = 2; break;
                                case UserOnlineState.Mobile: dr["Online"] = 1; break;
                                case UserOnlineState.Web: dr["Online"] = 1; break;
                                default: dr["Online"] = (int)utn1._UserOnline; break;
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                    dt.DefaultView.Sort = "Online,IsAdmin DESC,UserLevel,UserTName";
                    for (int i = 0; i < dt.DefaultView.Count; i++)
                    {
                        CysabexUserTreeNode utn1 = dt.DefaultView[i]["UserNode"] as CysabexUserTreeNode;
                        // Matches by user number because utn may be MT's node rather than the
                        // group tree's own node.
                        if (utn1 != null && utn1._UserNo == utn._UserNo)
                        {
                            if (utn1.Index != i)
                            {
                                utn1.Remove();
                                tree_GroupUserList.Nodes.Insert(i, utn1);
                            }
                            // Stops after the one matching node; the count label is still
                            // refreshed from all rows.
                            break;
                        }
                    }
                }
                dt.Dispose();
                labUserCount.Text = "(" + usercount.ToString() + "/" + tree_GroupUserList.Nodes.Count.ToString() + ")";
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群用户排序异常:" + ex.ToString());
            }
        }
        #endregion 组内用户列表排序
        #region 组内用户节点操作
        /// <summary>
        /// 添加用户节点
        /// </summary>
        /// <param name="node"></param>
        private void MsgGroupAddNodes_Fun(CysabexUserTreeNode[] node)
        {
            try
            {
                tree_GroupUserList.Nodes.AddRange(node);
            }
            catch { }
        }
        
        /// <summary>
        /// 移动用户节点
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="index"></param>
        private void MsgGroupMoveNodes_Fun(CysabexUserTreeNode tn, int index)
        {
            if (tn == null)
            {
                return;
            }
            try
            {
                tn.Remove();
            }
            catch { }
            try
            {
                tree_GroupUserList.Nodes.Insert(index, tn);
            }
            catch { }
        }
        #endregion 组内用户节点操作
        #region 加载消息组说明信息
        /// <summary>
        /// 加载群组说明信息
        /// </summary>
        public void LoadMsgGroupInfo()
        {
            // Fills the group's description, name, creator and caption colour from the first row
            // of the group info table; an empty result changes nothing.
            try
            {
                //消息组说明信息
                System.Data.DataTable dt = ClientServerDataClass.ClientMsgGroupInfo(_MsgGroupId);
                if (dt == null)
                {
                    return;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return;
                }
                txt_GroupDetailInfo.Text = dt.Rows[0]["MsgGroupDetail"].ToString();
                MGn._MsgGroupName = dt.Rows[0]["MsgGroupName"].ToString();
                MGn._Creater = dt.Rows[0]["UserNo"].ToString();
                // The same name goes to the window title, the title edit box and the MGn node's
                // own display.
                this.Text = MGn._MsgGroupName;
                txtSetTitle.Text = MGn._MsgGroupName;
                MGn.ShowText();
                // MsgGroupLevel 1 colours the caption red and 2 blue; other values keep the node's
                // current ForeColor. A non-numeric level throws here and is logged.
                switch (int.Parse(dt.Rows[0]["MsgGroupLevel"].ToString()))
                {
                    case 1: MGn.ForeColor = Color.Red; break;
                    case 2: MGn.ForeColor = Color.Blue; break;
                    default: break;
                }
                CysabexCaptionTextColor = MGn.ForeColor;
                dt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群组说明信息加载出错:" + ex.ToString());
            }
        }
        #endregion 加载消息组说明信息
        #region 加载最近的消息记录
        /// <summary>
        /// 加载消息记录
        /// </summary>
        private void LoadLastMsgList()
        {
            try
            {
                // Gets stored messages for MGn as ready HTML; null or empty means there is nothing
                // to show.
                string readText = ClientUserDataBaseClass.MsgGroupMsgGetListPro(MGn);
                if (readText == null || readText == "")
                {
                    return;
                }
                string mstr = "更多";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    mstr = CysabexSetLanguage.GetShowString(707);
                }
                // Puts a centred link above the history. Its id, showMoveMsgList, is also the
                // command string that OnCysabexCommand maps to toolStripDropDownButton3_MouseDown.
                mstr = "<div style='text-align:center'><span id='showMoveMsgList' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('showMoveMsgList','showMoveMsgList');\">" + mstr + "</span></div>";
                ShowMsgToShowBox(mstr + readText, true);
            }
            catch { }
        }
        #endregion 加载最近的消息记录
        #region 用户右键点击菜单处理
        private void userdropmenu_Opened(object sender, EventArgs e)
        {
            // The remove item is disabled first, so it stays disabled when MyNode is null or the
            // current user is an ordinary member; admin codes "2" and "3" enable it.
            从群中移除ToolStripMenuItem.Enabled = false;
            if (MyNode == null)
            {
                return;
            }
            string s = MyNode.ToolTipText;
            switch (s)
            {
                case "2": 从群中移除ToolStripMenuItem.Enabled = true; break;
                case "3": 从群中移除ToolStripMenuItem.Enabled = true; break;
                default: break;
            }
        }
        /// <summary>
        /// 聊天窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 聊天窗口ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the node that the click handler selected before the menu opened.
            OpenUserMsgForm(tree_GroupUserList.SelectedNode as CysabexUserTreeNode);
        }
        /// <summary>
        /// 查看资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 查看资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowUserInfo();
            }
            catch { }
        }
        /// <summary>
        /// 从群中移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 从群中移除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the selected member after a Yes/No confirmation. The tree node is deleted
            // only when MGn.RemoveUser reports success; otherwise a failure message is shown.
            CysabexUserTreeNode utn = tree_GroupUserList.SelectedNode as CysabexUserTreeNode;
            if (utn == null)
            {
                return;
            }
            string xx = "是否删除用户？";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                xx = CysabexSetLanguage.GetShowString(146);
            }
            if (CysabexStudioClass.Dialog.ShowMsgBox(xx, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string[] s = new string[] { utn._UserNo };
            if (MGn.RemoveUser(s))
            {
                RemoveUserFromMsgGroup(s);
                return;
            }
            else
            {
                string ss = "删除用户失败!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    ss = CysabexSetLanguage.GetShowString(148);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(ss, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// 设置为管理员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 设置为管理员ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// 设置为联系人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 设为联系人ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the selected member to MT to be added as a contact; nothing happens without a
            // selection.
            CysabexUserTreeNode utn = tree_GroupUserList.SelectedNode as CysabexUserTreeNode;
            if (utn == null)
            {
                return;
            }
            MT.AddToLinkMan(utn);
        }
        #endregion 用户右键点击菜单处理
        #region 命令调用
        /// <summary>
        /// JS消息中调用命令
        /// </summary>
        /// <param name="command"></param>
        public void OnCysabexCommand(string userno, string command)
        {
            // The userno argument doubles as an action name for the special cases "ReSendFile",
            // "dobackMsg" and "dobackGroupMsg". Otherwise command selects the action and userno
            // carries the user number or file name. All exceptions are swallowed.
            try
            {
                if (userno == "ReSendFile")
                {
                    // The command carries a file path with '?' in place of backslashes, and this
                    // line turns them back before forwarding.
                    MT.ForwardingFile(command.Replace("?", "\\"));
                    return;
                }
                else if (userno == "dobackMsg" || userno == "dobackGroupMsg")
                {
                    // Both recall menu items carry the message key in Tag. The menu is placed at
                    // the mouse position converted to ShowBox coordinates, e.g. ShowBox at screen
                    // (100,200) and the mouse at (350,260) places it at (250,60).
                    System.Drawing.Point p0 = ShowBox.PointToScreen(new Point(0, 0));
                    menu_Msg.Items[0].Tag = command;
                    menu_Msg.Items[1].Tag = command;
                    menu_Msg.Show(ShowBox, Control.MousePosition.X - p0.X, Control.MousePosition.Y - p0.Y);
                    return;
                }
                switch (command)
                {
                    case "OpenUserMsgForm": DoShowUserMenu(userno); break;
                    case "DownloadDocuments":
                        // If the document panel is closed, a simulated left click opens it; if it
                        // is already open, its folder and file list are reloaded for this group.
                        // Either way the named file is then selected.
                        if (!btn_Document.CysabexChecked)
                        {
                            btn_Document_MouseClick(btn_Document, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        }
                        else
                        {
                            doc_show.GetFolder("");
                            doc_show.GetFiles(_MsgGroupId);
                        }
                        doc_show.FindFile(userno);
                        doc_show.Focus();
                        MsgGroupDownLoadDocumentForm dlwin = new MsgGroupDownLoadDocumentForm();
                        dlwin._fileName = userno;
                        if (dlwin.ShowDialog(this) != DialogResult.OK)
                        {
                            dlwin.Dispose();
                            return;
                        }
                        // _DoType 1 downloads into a new temporary folder and opens the file; 2
                        // calls DownloadFile without a path; any other value does nothing more.
                        if (dlwin._DoType == 1)
                        {
                            dlwin.Dispose();
                            // The folder name is the first 8 of the 32 hex digits of a new GUID,
                            // so each download gets its own folder.
                            string path = ClientStaticDataClass.GetUserRecvFileTempFolder + "\\" + Guid.NewGuid().ToString("N").Substring(0, 8);
                            string basePath = Path.GetFullPath(path).TrimEnd('\\') + "\\";
                            string filePath = Path.GetFullPath(Path.Combine(basePath, userno));
                            // Combining the folder with the file name and normalising it must
                            // still give a path under that folder. A name such as "..\x.txt"
                            // resolves outside it and ends the command before downloading.
                            if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            doc_show.DownloadFile(path);
                            // Process.Start on a file path opens it with the shell's default
                            // program for its extension.
                            Process.Start(filePath);
                            return;
                        }
                        else if (dlwin._DoType == 2)
                        {
                            dlwin.Dispose();
                            doc_show.DownloadFile();
                            return;
                        }
                        break;
                    case "showMoveMsgList":
                        // Raised by the "more" link built in LoadLastMsgList; it runs the same
                        // handler as pressing the history drop-down button.
                        toolStripDropDownButton3_MouseDown(toolStripDropDownButton3, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        break;
                    default: break;
                }

            }
            catch { }
        }
        /// <summary>
        /// 显示用户右键菜单
        /// </summary>
        /// <param name="userno"></param>
        private void DoShowUserMenu(string userno)
        {
            try
            {
                // The string indexer looks only at top-level nodes whose Name equals the user
                // number, and returns null when there is none.
                TreeNode t = tree_GroupUserList.Nodes[userno];
                if (t == null)
                {
                    return;
                }
                // Selecting the node first makes the context-menu actions target this user. The
                // menu is then shown at the mouse position relative to ShowBox.
                tree_GroupUserList.SelectedNode = t;
                if (!(t is CysabexUserTreeNode))
                {
                    return;
                }
                Point p0 = ShowBox.PointToScreen(new Point(0, 0));
                userdropmenu.Show(ShowBox, Control.MousePosition.X - p0.X, Control.MousePosition.Y - p0.Y);
            }
            catch { }
        }
        #endregion 命令调用

        #region 查询用户资料
        /// <summary>
        /// 查询
        /// </summary>
        private void ShowUserInfo()
        {
            if (tree_GroupUserList.SelectedNode == null)
            {
                return;
            }
            // When MT.FindTreeNode returns a node for this user number, its full info window is
            // used; otherwise a shortcut info dialog is built.
            CysabexUserTreeNode utn0 = MT.FindTreeNode(tree_GroupUserList.SelectedNode.Name, 1);
            if (utn0 != null)
            {
                MT.ShowUserInfoWindows(utn0);
                return;
            }
            else
            {
                UserInfoForm_Shortcut uifr = new UserInfoForm_Shortcut();
                string ts = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    ts = CysabexSetLanguage.GetShowString(481);
                }
                ts += ": ";
                // The title has the form "label: shown name(user number)", and the dialog receives
                // the user number through its Name property.
                uifr.Text = ts + tree_GroupUserList.SelectedNode.Text + "(" + tree_GroupUserList.SelectedNode.Name + ")"; ;
                uifr.MT = MT;
                uifr.Name = tree_GroupUserList.SelectedNode.Name;
                uifr.ShowDialog(this);
                uifr.Dispose();
                return;
            }
        }
        #endregion 查询用户资料

        #region 工具栏按钮处理
        /// <summary>
        /// 工具栏按钮处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MsgToolBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Tag == null)
                {
                    return;
                }
                // Actions are chosen by each toolbar item's Tag text; items with no Tag are
                // ignored.
                switch (e.ClickedItem.Tag.ToString())
                {
                    case "Face": _userFaceWindow.ShowForm(MsgToolBar); break;
                    case "Font":
                        InputBox.CysabexSetFont();
                        // Font and colour choices are saved with SystemConfig, so they can be read
                        // back when another window loads its settings. The colour is stored as its
                        // ARGB integer.
                        SystemConfig.SaveConfig("Font", InputBox.BodyFont.Name);
                        SystemConfig.SaveConfig("FontSize", InputBox.BodyFont.Size.ToString());
                        SystemConfig.SaveConfig("FontBold", InputBox.BodyFont.Bold.ToString());
                        SystemConfig.SaveConfig("FontItalic", InputBox.BodyFont.Italic.ToString());
                        break;
                    case "Color":
                        InputBox.CysabexSetColor();
                        SystemConfig.SaveConfig("FontColor", InputBox.BodyColor.ToArgb().ToString());
                        break;
                    case "Close": Close(); break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("聊天窗口工具栏操作:" + ex.ToString());
            }
        }
        /// <summary>
        /// 清除消息窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 清屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the message display.
                ShowBox.CysabexReset();
            }
            catch { }
        }
        /// <summary>
        /// 选择表情图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SelectImagePath"></param>
        private void _userFaceWindow_OnSelectFace(object sender, string SelectImagePath)
        {
            try
            {
                InputBox.CysabexInsertImage(SelectImagePath);
                InputBox.CysabexFocus();
                // SendKeys sends End to the focused input box, so typing continues after the
                // inserted image.
                SendKeys.Send("{END}");
            }
            catch { } 
        }
        /// <summary>
        /// 表情选择框显示与隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _userFaceWindow_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the toolbar face button's checked state in step with whether the face
                // window is shown.
                if (_userFaceWindow.Visible)
                {
                    tool_FaceButton.Checked = true;
                }
                else
                {
                    tool_FaceButton.Checked = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="imagePath"></param>
        private void InputBox_OnSetFace(string imagePath)
        {
            try
            {
                string fp = imagePath.ToLower().Replace("file:///", "").Replace("/", "\\");
                if (!File.Exists(fp))
                {
                    return;
                }
                FaceModifyForm faf = new FaceModifyForm();
                faf.ImageFilePath = fp;
                // Each top-level subfolder of the custom face folder becomes a group choice named
                // by its last path part, e.g. "...\Work" gives "Work".
                string[] guss = Directory.GetDirectories(ClientStaticDataClass.GetUserCustomFaceFolder, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string g in guss)
                {
                    string gname = g.Substring(g.LastIndexOf("\\") + 1);
                    faf.FaceGroupList.Add(gname);
                }
                // The face window is refreshed for the chosen group only when the dialog returns
                // OK.
                if (faf.ShowDialog() == DialogResult.OK)
                {
                    _userFaceWindow.RefrashFace(faf.FaceGroupSelectName);
                }
                faf.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("设置为表情异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Opens an image clicked in the message display with its default viewer. The URL is
        /// converted the same way as in InputBox_OnSetFace, and the file must exist and pass
        /// MsgForm.IsImageFileExtension; all exceptions are ignored.
        /// </summary>
        private void ShowBox_OnSelectImage(string imagePath)
        {
            try
            {
                string imagepath0 = imagePath.ToLower().Replace("file:///", "").Replace("/", "\\");
                if (!File.Exists(imagepath0))
                {
                    return;
                }
                if (!MsgForm.IsImageFileExtension(imagepath0))
                {
                    return;
                }
                Process.Start(imagepath0);
            }
            catch { }
        }
        #endregion 工具栏按钮处理

    }
}
