/*
 * Maintains the organization tree in treeCompanyList, which holds department nodes (_TreeType 0)
 * and user nodes (_TreeType 1). Each department label gets an [online/total] suffix from a
 * depth-first walk: the walk fetches that department's counts from the server and adds the totals
 * of its child departments. WorkGroupShowUserNum starts this walk for every root, and
 * ShowWorkGroupUserCount starts it for the root above a given node. WorkGoupUserRevise re-queries
 * the state of users under expanded departments, guarded by _IsWorkGoupUserReviseUpdating, and
 * then recounts. Menu handlers find, refresh, expand and collapse departments, loading users on
 * the thread pool, and dropping files on a user node sends them to that user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using SelnoRex;
using BelreRio;
using System.Drawing;

namespace SelnoRex
{
    partial class MainHome
    {
        /// <summary>
        /// 用户数加入部门中,以排序
        /// </summary>
        /// <param name="Utn">用户节点</param>
        private void WorkGroupUserSortPro(CysabexUserTreeNode Utn)
        {
            // Moves one user node to its sorted place among its siblings. Online-like users
            // (Online, Busy, Web, Mobile) come first and all others after, each group ordered by
            // level and then name. Only Utn itself is moved, so the other siblings keep the order
            // they already had.
            try
            {
                // Reordering touches the TreeView, so a call from another thread is re-run
                // synchronously on the UI thread through Invoke, and the original call then
                // returns.
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new MyTreeNodeFun(WorkGroupUserSortPro), new object[] { Utn });
                    return;
                }

                // Siblings are read from the parent. For a root-level Utn the parent is null, so
                // the foreach below throws and the exception is logged with nothing moved.
                CysabexUserTreeNode Partn = Utn.Parent as CysabexUserTreeNode;
                //在线用户
                DataTable DataTableOn = new DataTable("usersort");
                DataTableOn.Columns.Add("UserTName");
                DataTableOn.Columns.Add("UserLevel");
                DataTableOn.Columns.Add("UserNode", typeof(CysabexUserTreeNode));
                //离线用户
                DataTable DataTableOut = new DataTable("usersort");
                DataTableOut.Columns.Add("UserTName");
                DataTableOut.Columns.Add("UserLevel");
                DataTableOut.Columns.Add("UserNode", typeof(CysabexUserTreeNode));

                // i counts the siblings that are not users (_TreeType other than 1), and every
                // target position is offset by it, which places users after those nodes. Example:
                // with 2 department nodes, a Utn that sorts second among online users goes to
                // index 2 + 1 = 3.
                int i = 0;
                foreach (CysabexUserTreeNode utn in Partn.Nodes)
                {
                    if (utn._TreeType != 1) { i++; continue; }
                    if (utn._UserOnline == UserOnlineState.Online || utn._UserOnline == UserOnlineState.Busy || utn._UserOnline == UserOnlineState.Web || utn._UserOnline == UserOnlineState.Mobile)
                    {
                        DataRow row = DataTableOn.NewRow();
                        row["UserTName"] = utn._UserTName;
                        row["UserLevel"] = utn._UserLevel;
                        row["UserNode"] = utn;
                        DataTableOn.Rows.Add(row);
                    }
                    else
                    {
                        DataRow row = DataTableOut.NewRow();
                        row["UserTName"] = utn._UserTName;
                        row["UserLevel"] = utn._UserLevel;
                        row["UserNode"] = utn;
                        DataTableOut.Rows.Add(row);
                    }
                }

                // Both columns were added without a type, so they hold strings. The view therefore
                // orders UserLevel as text, e.g. "10" before "2", and breaks ties by UserTName.
                DataTableOn.DefaultView.Sort = "UserLevel,UserTName";
                DataTableOut.DefaultView.Sort = "UserLevel,UserTName";
                for (int j = 0; j < DataTableOn.DefaultView.Count; j++)
                {
                    CysabexUserTreeNode subutn = DataTableOn.DefaultView[j]["UserNode"] as CysabexUserTreeNode;
                    if (subutn._UserNo == Utn._UserNo)
                    {
                        // The node is removed and re-inserted only when its current index differs,
                        // so a node already in place causes no tree change.
                        if (subutn.Index != (j + i))
                        {
                            Utn.Remove();
                            Partn.Nodes.Insert((j + i), Utn);
                        }
                        DataTableOn.Dispose();
                        DataTableOut.Dispose();
                        return;
                    }
                }
                // Offline users start after all online users: with i = 2 and 4 online users, the
                // first offline user's slot is 6.
                i += DataTableOn.DefaultView.Count;
                for (int j = 0; j < DataTableOut.DefaultView.Count; j++)
                {
                    CysabexUserTreeNode subutn = DataTableOut.DefaultView[j]["UserNode"] as CysabexUserTreeNode;
                    if (subutn._UserNo == Utn._UserNo)
                    {
                        if (subutn.Index != (j + i))
                        {
                            Utn.Remove();
                            Partn.Nodes.Insert((j + i), Utn);
                        }
                        DataTableOn.Dispose();
                        DataTableOut.Dispose();
                        return;
                    }
                }
                // Reached only when Utn was not found among its parent's user nodes; nothing is
                // moved.
                DataTableOn.Dispose();
                DataTableOut.Dispose();
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("部门用户排序异常:" + er.ToString());
            }
        }

        //得到部门列表
        public DataTable GetWorkGroupDataTable()
        {
            try
            {
                // If the cast fails, the exception is swallowed and null is returned.
                return (DataTable)WorkGroupDataTable;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Takes the department id as object so it can be queued on the thread pool, as 查找部门 does.
        /// It recounts, reloads, expands and selects the type 0 node with that name, and returns
        /// quietly when there is none.
        /// </summary>
        private void GoToWorkGroup(object wid)
        {
            try
            {
                string wgid = wid.ToString();
                CysabexUserTreeNode utn = FindCompanyNode(wgid, 0);
                if (utn == null) return;
                ShowWorkGroupUserCount(utn);
                utn._GroupIsLoaded = false;
                LoadWorkGoupUserList(utn);
                Invoke(new MyVoid(delegate { utn.Expand(); treeCompanyList.SelectedNode = utn; }));
                // Walks up to the root, repeating the reset, reload and expand for each ancestor,
                // so the whole path to the selected department ends up expanded.
                while (utn.Parent != null)
                {
                    utn = utn.Parent as CysabexUserTreeNode;
                    utn._GroupIsLoaded = false;
                    LoadWorkGoupUserList(utn);
                    Invoke(new MyVoid(utn.Expand));
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("转到指定部门:" + er.ToString());
            }
        }

        /// <summary>
        /// 显示出当部门的在线人数/在线人数
        /// </summary>
        /// <param name="Gtn"></param>
        private void ShowWorkGroupUserCount(CysabexUserTreeNode Gtn)
        {
            try
            {

                // A worker-thread call is marshalled to treeCompanyList's thread. EndInvoke right
                // after BeginInvoke blocks until that call finishes, so the counts are current
                // when this returns.
                if (this.InvokeRequired == true)
                {
                    IAsyncResult iresult = treeCompanyList.BeginInvoke(new MyShowWorkGroupUserCount(ShowWorkGroupUserCount), new object[] { Gtn });
                    treeCompanyList.EndInvoke(iresult);
                    return;
                }
                if (ClientStaticDataClass.ServerOnline == false) { return; }
                if (Gtn == null) { return; }
                // Counts roll up from children, so a change under Gtn affects every ancestor. The
                // walk therefore climbs to the root and recomputes that whole top-level branch.
                TreeNode tn = Gtn;
                while (tn.Parent != null)
                {
                    tn = tn.Parent;
                }
                WorkGoupToDownNode(tn as CysabexUserTreeNode);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("显示出当部门的在线人数异常:" + er.ToString());
            }
        }
        /// <summary>
        /// Assigns the server's figures to the node: element 0 is the online count and element 1
        /// the total. Because the values are assigned rather than added, each recount starts fresh
        /// before WorkGoupToDownNode adds the children's totals.
        /// </summary>
        private void ShowWorkGroupUserCount_Pro(CysabexUserTreeNode Gtn)
        {
            try
            {
                if (ClientStaticDataClass.ServerOnline == false) { return; }
                if (Gtn == null) { return; }
                int[] TempCount = ClientServerDataClass.ClientGetWorkGroupOnlineUserCount(Gtn.Name);
                Gtn._GroupUserOnlineCount = TempCount[0];
                Gtn._GroupUserCount = TempCount[1];
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("显示出当部门的在线人数异常:" + er.ToString());
            }
        }

        /// <summary>
        /// Recounts every top-level department; nothing happens while IsShowWorkGroupUserNum is
        /// off.
        /// </summary>
        private void WorkGroupShowUserNum()
        {
            try
            {
                if (ClientStaticDataClass.IsShowWorkGroupUserNum == false) { return; }
                foreach (CysabexUserTreeNode utn in treeCompanyList.Nodes)
                {
                    if (utn._TreeType == 0)
                    {
                        WorkGoupToDownNode(utn);
                    }
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("枚举显示部门用户数量1:" + er.ToString());
            }
        }

        /// <summary>
        /// Depth-first: fetches this department's counts, recurses into each child department, then
        /// adds each child's finished totals to this node. Example: own counts 3/10 and child
        /// totals 2/5 and 1/4 give the suffix [6/19]. User nodes are not counted here.
        /// </summary>
        private void WorkGoupToDownNode(CysabexUserTreeNode Gtn)
        {
            try
            {
                if (ClientStaticDataClass.ServerOnline == false) { return; }
                if (Gtn == null) { return; }
                if (this.WorkGroupDataTable == null) { return; }
                if (ClientStaticDataClass.IsShowWorkGroupUserNum == false) { return; }
                // Pauses VERTRES milliseconds before each department's server request.
                Thread.Sleep(VERTRES);
                ShowWorkGroupUserCount_Pro(Gtn);
                foreach (CysabexUserTreeNode Ttn in Gtn.Nodes)
                {
                    if (Ttn._TreeType == 0)
                    {
                        WorkGoupToDownNode(Ttn);
                        Gtn._GroupUserCount += Ttn._GroupUserCount;
                        Gtn._GroupUserOnlineCount += Ttn._GroupUserOnlineCount;
                    }
                }
                // The label is rebuilt from _TempText every pass, so the count suffix replaces the
                // old one instead of stacking. Text is assigned only when it actually changed.
                string sText = Gtn._TempText + " [" + Gtn._GroupUserOnlineCount.ToString() + "/" + Gtn._GroupUserCount.ToString() + "]";
                if (Gtn.Text != sText)
                {
                    Gtn.Text = sText;
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("枚举显示部门用户数量2:" + er.ToString());
            }
        }

        /// <summary>
        /// Opens the department picker modally and passes the first selected id to GoToWorkGroup on
        /// the thread pool, keeping the server calls off the UI thread. The main form is then made
        /// visible, but ShowForm runs only when the window state is Normal.
        /// </summary>
        private void 查找部门ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectWorkGroup SelectGroup = new SelectWorkGroup();
            SelectGroup.MT = this;
            if (SelectGroup.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                SelectGroup.Dispose();
                return;
            }
            try
            {
                string GroupID = SelectGroup._SelectGroupList[0];
                ThreadPool.QueueUserWorkItem(new WaitCallback(GoToWorkGroup), GroupID);
                SelectGroup.Dispose();

                this.Visible = true;
                this.TopLevel = true;
                if (this.WindowState != FormWindowState.Normal) return;
                this.ShowForm();
            }
            catch { }
        }


        /// <summary>
        /// Appends one user node per row of the server's list for workgroupId to the caller's
        /// TSNodeList; a null id or null table leaves the list unchanged. A missing or non-numeric
        /// UserOnline becomes state 0, and a missing UserEmail leaves the email unset.
        /// </summary>
        void GetWorkGroupUserList(string workgroupId, List<CysabexUserTreeNode> TSNodeList)
        {
            try
            {
                if (workgroupId == null) return;
                DataTable TempTable = ClientServerDataClass.ClientGetWorkGroupUserList(workgroupId);
                if (TempTable == null) return;
                for (int i = 0; i < TempTable.Rows.Count; i++)
                {
                    int useronline = 0;
                    try
                    {
                        useronline = int.Parse(TempTable.Rows[i]["UserOnline"].ToString());
                    }
                    catch { }
                    CysabexUserTreeNode Utn = CreateNewUserTreeNode(TempTable.Rows[i]["UserNo"].ToString(), TempTable.Rows[i]["UserTName"].ToString(), (UserOnlineState)useronline);
                    try
                    {
                        Utn._UserEmail = TempTable.Rows[i]["UserEmail"].ToString();
                    }
                    catch { }
                    TSNodeList.Add(Utn);
                }
                TempTable.Dispose();
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("得到部门下用户节点异常:" + er.ToString());
            }
        }

        //枚举指定部门节点
        public CysabexUserTreeNode FindCompanyNode(string id, int type)
        {
            // Under userListObj, searches all levels for nodes whose Name equals id and returns
            // the first one of the requested _TreeType. Returns null when none match or the search
            // throws.
            try
            {
                lock (userListObj)
                {
                    foreach (TreeNode TNote in treeCompanyList.Nodes.Find(id, true))
                    {
                        CysabexUserTreeNode TempNode = TNote as CysabexUserTreeNode;
                        if (TempNode == null) continue;
                        if (TempNode._TreeType != type) continue;
                        return TempNode;
                    }
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Opens the message window for the selected company-tree node; does nothing without a
        /// selection.
        /// </summary>
        private void 聊天窗口ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode Utn = treeCompanyList.SelectedNode as CysabexUserTreeNode;
                if (Utn == null) return;
                OpenUserMsgForm(Utn);
            }
            catch { }
        }

        /// <summary>
        /// Matches the WaitCallback shape; obj is ignored.
        /// </summary>
        void WorkGoupUserRevise_Do(object obj)
        {
            WorkGoupUserRevise();
        }

        /// <summary>
        /// Refreshes the online state of users under expanded departments, then recounts all
        /// departments. It runs only after the company list has loaded, while the server is online
        /// and _IsOpenWorkGroup is set.
        /// </summary>
        void WorkGoupUserRevise()
        {
            try
            {
                if (IsLoadCompanyListFinish == false) return;
                // The flag stops a second run from starting while one is in progress. It is
                // cleared after the try/catch, so an exception does not leave it set.
                if (this._IsWorkGoupUserReviseUpdating == true) { return; }
                if (ClientStaticDataClass.ServerOnline == false) return;
                if (this._IsOpenWorkGroup == false) return;
                _IsWorkGoupUserReviseUpdating = true;
                foreach (CysabexUserTreeNode Tn in treeCompanyList.Nodes)
                {
                    switch (Tn._TreeType)
                    {
                        case 0:
                            // Collapsed departments are skipped together with everything beneath
                            // them.
                            if (Tn.IsExpanded == true)
                            {
                                WorkGoupUserRevise_Fun(Tn);
                            }
                            break;
                        case 1:
                            break;
                    }
                }
                WorkGroupShowUserNum();

            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("修正组织架构中展开的节点(5分钟)：" + er.ToString());
            }
            _IsWorkGoupUserReviseUpdating = false;
        }

        /// <summary>
        /// Recurses through expanded sub-departments. For each user node it asks the server for the
        /// user's state and updates the node's state and icon.
        /// </summary>
        void WorkGoupUserRevise_Fun(CysabexUserTreeNode Gtn)
        {
            foreach (CysabexUserTreeNode Tn in Gtn.Nodes)
            {
                switch (Tn._TreeType)
                {
                    case 0:
                        if (Tn.IsExpanded == true)
                        {
                            WorkGoupUserRevise_Fun(Tn);
                        }
                        break;
                    case 1:
                        //查出用户在线状态，并修改
                        try
                        {
                            int useronline = ClientServerDataClass.ClientGetWorkGroupUserList_GetUserOnline(Tn._UserNo);
                            // -100 is treated as no answer: the node keeps its state and icon.
                            if (useronline == -100)
                            {
                                break;
                            }
                            if ((int)Tn._UserOnline != useronline)
                            {
                                Tn._UserOnline = (UserOnlineState)useronline;
                            }
                            // Hide maps to the same icon as None, so a hidden user shows as
                            // offline, and unknown values fall back to that icon too.
                            // SelectedImageKey follows ImageKey, so the icon stays the same when
                            // the node is selected.
                            string imagekey = "下线";
                            switch (Tn._UserOnline)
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
                            if (Tn.ImageKey != imagekey)
                            {
                                Tn.ImageKey = imagekey;
                                Tn.SelectedImageKey = Tn.ImageKey;
                            }
                        }
                        catch { }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the loaded flag, recomputes counts synchronously and loads the user list on the
        /// thread pool. If the selection is not a CysabexUserTreeNode, Gtn is null and the
        /// exception is swallowed.
        /// </summary>
        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeCompanyList.SelectedNode == null) return;
                CysabexUserTreeNode Gtn = treeCompanyList.SelectedNode as CysabexUserTreeNode;
                Gtn._GroupIsLoaded = false;
                ShowWorkGroupUserCount(Gtn);
                ThreadPool.QueueUserWorkItem(new WaitCallback(LoadWorkGoupUserList), Gtn);
            }
            catch { }
        }

        private void 展开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeCompanyList.SelectedNode == null) return;
                // A collapsed node with children is just expanded. A node with no children,
                // expanded or not, goes through the refresh handler so its users get loaded. An
                // expanded node with children is left alone.
                if (treeCompanyList.SelectedNode.IsExpanded == false && treeCompanyList.SelectedNode.Nodes.Count > 0)
                {
                    treeCompanyList.SelectedNode.Expand();
                }
                else if (treeCompanyList.SelectedNode.IsExpanded == false || treeCompanyList.SelectedNode.Nodes.Count == 0)
                {
                    刷新ToolStripMenuItem_Click(刷新ToolStripMenuItem, new EventArgs());
                }
            }
            catch { }
        }

        private void 折叠ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeCompanyList.SelectedNode == null) return;
                treeCompanyList.SelectedNode.Collapse();
            }
            catch { }
        }

        private void treeCompanyList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Offers the Copy effect only when the data carries a "FileNameW" string array;
                // otherwise the effect stays None and no drop follows.
                if (e.Data.GetData("FileNameW") is string[])
                    e.Effect = DragDropEffects.Copy;
            }
            catch { }
        }

        private void treeCompanyList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The event's screen coordinates are converted to tree-client coordinates to find
                // the node under the drop point. Drops on departments, on empty space or on the
                // user's own node are ignored.
                string[] strFileList = e.Data.GetData("FileDrop") as string[];
                if (strFileList != null)
                {
                    Point point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));//拖入节点的坐标
                    CysabexUserTreeNode tn = treeCompanyList.GetNodeAt(point) as CysabexUserTreeNode;
                    if (tn == null) return;
                    if (tn._TreeType != 1) return;
                    if (tn._UserNo == ClientStaticDataClass.UserNo) return;
                    // Files go to the node FindTreeNode returns for this user number. When it
                    // returns null, MyOtherUserAdd supplies a node built from the dropped-on
                    // node's number, text and state.
                    CysabexUserTreeNode stn = FindTreeNode(tn._UserNo, 1);
                    if (stn == null)
                    {
                        stn = MyOtherUserAdd(tn._UserNo, tn.Text, (int)tn._UserOnline);
                    }
                    if (stn != null)
                    {
                        SendFileToUser(stn, strFileList);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Only a left-button drag starts a Move drag, with the node as the data.
        /// </summary>
        private void treeCompanyList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //若按下了鼠标左键 则开始拖放
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }
    }
}
