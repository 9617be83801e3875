/*
 * Loads the signed-in user's contact groups and contacts from the server and builds the friend
 * tree from them, adding the default contact, temporary-contact and blacklist groups when the
 * server has none. LoadLinkManList fetches both tables and passes them to SetGroupList on the UI
 * thread. SetGroupList walks the top-level groups, recurses through SetGroupList_Sub and fills
 * each group with SetFriendList. The two Refresh methods later rebuild one level of groups or one
 * group's contacts. Tree changes are made under the shared userListObj lock, through
 * BeginInvoke/EndInvoke pairs that wait for the UI thread. The other methods lay out and switch
 * the three contact panels, swap large and small tree icons, set the window width per tab page and
 * apply the window opacity stored in SystemConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObvoNo;
using System.Net.Sockets;
using System.Media;
using System.Diagnostics;
using System.Threading;
using System.Web;

namespace SelnoRex
{
    public partial class MainHome : ObvoNo.SelnoRex_CysabexWindows
    {

        /// <summary>
        ///  滚动条滚动时 隐藏滚动条
        /// </summary>
        private void TreeFriendList_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Runs on every expand so the bar stays hidden as the tree grows; any failure is
            // ignored.
            try
            {
                ShowScrollBar(TreeFriendList.Handle, (int)0, false);
            }
            catch { }
        }

        /// <summary>
        /// 设置菜单和按钮是否可用的
        /// </summary>
        private void SetControlAndMenuEnabled()
        {
            try
            {
                // Re-enables the add-contact item, the online-state menus through
                // SetOnline_Menu_Fun, the small-icon item and toolStripMenuItem1 in that order; an
                // exception part way leaves the later items as they were.
                添加联系人ToolStripMenuItem.Enabled = true;
                SetOnline_Menu_Fun();
                使用小图标ToolStripMenuItem.Enabled = true;
                toolStripMenuItem1.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Any resize of the container holding the three contact sections recomputes their widths
        /// and heights.
        /// </summary>
        private void flowLayoutPanel3_SizeChanged(object sender, EventArgs e)
        {
            SetTongXuUI();
        }

        /// <summary>
        /// 设置通讯录窗口显示状态
        /// </summary>
        /// <param name="Structure">公司架构</param>
        /// <param name="OnlineUser">在线还有</param>
        private void SetWorkGroupVi(bool Structure, bool OnlineUser)
        {
            // Only hides. A false argument hides the title bar and body and marks the body's Tag
            // as HIDE, which SetTongXuUI and ShowNextPanel read to leave that title out of the
            // height sums. A true argument changes nothing, so a section hidden earlier stays
            // hidden.
            if (!Structure)
            {
                PanelStructureTitle.Visible = false;
                panl_Structure.Visible = false;
                panl_Structure.Tag = "HIDE";
            }

            if (!OnlineUser)
            {
                panel_OnlineUserTitle.Visible = false;
                panel_OnlineUser.Visible = false;
                panel_OnlineUser.Tag = "HIDE";
            }

            // Relayout must follow the Tag change so the remaining sections take the freed height.
            SetTongXuUI();
        }


        /// <summary>
        /// 设置通讯录界面布局
        /// </summary>
        private void SetTongXuUI()
        {
            try
            {
                // All six title and body panels span the full container width.
                PanelStructureTitle.Width = flowLayoutPanel3.Width;
                PanlLinkUser.Width = flowLayoutPanel3.Width;
                panl_Linkman.Width = flowLayoutPanel3.Width;
                panel_OnlineUser.Width = flowLayoutPanel3.Width;
                panl_Structure.Width = flowLayoutPanel3.Width;
                panel_OnlineUserTitle.Width = flowLayoutPanel3.Width;

                // Each body gets the container height minus every visible title bar, because
                // ShowNextPanel shows only one body at a time. Example: container 500, three
                // titles 30 high, both sections shown: 500 - 30 - 30 - 30 = 410 for each body;
                // with both hidden the recent list gets 500 - 30 = 470. Any Tag other than the
                // string HIDE counts as shown; a null Tag throws and the catch skips the rest of
                // the layout.
                if (panl_Structure.Tag.ToString() == "HIDE")
                {
                    if (panel_OnlineUser.Tag.ToString() == "HIDE")
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanlLinkUser.Height;
                    }
                    else
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panel_OnlineUser.Height = flowLayoutPanel3.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                    }
                }
                else
                {
                    if (panel_OnlineUser.Tag.ToString() == "HIDE")
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height;
                        panl_Structure.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height;
                    }
                    else
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panl_Structure.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panel_OnlineUser.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                    }
                }

                // Centres each title label in its bar; a bar 300 wide with a label 80 wide gives
                // Left = (300 - 80) / 2 = 110.
                txt_3.Left = (PanlLinkUser.Width - txt_3.Width) / 2;
                txt_2.Left = (panel_OnlineUserTitle.Width - txt_2.Width) / 2;
                txt_1.Left = (PanelStructureTitle.Width - txt_1.Width) / 2;
            }
            catch { }
        }

        /// <summary>
        /// 点击最近联系人标题
        /// </summary>
        private void PanlLinkUser_MouseClick(object sender, MouseEventArgs e)
        {
            // Index 0 selects the recent-contacts body in ShowNextPanel.
            ShowNextPanel(0);
        }

        /// <summary>
        /// 点击部门标题
        /// </summary>
        private void PanelStructureTitle_MouseClick(object sender, MouseEventArgs e)
        {
            // Index 1 shows the company structure and starts its refresh on a worker thread.
            ShowNextPanel(1);
        }

        /// <summary>
        ///  点击同事标题 
        /// </summary>
        private void panel_OnlineUser_MouseClick(object sender, MouseEventArgs e)
        {
            // Index 2 shows online colleagues and reloads that list from its first entry.
            ShowNextPanel(2);
        }

        /// <summary>
        /// 切换显示内容面板
        /// </summary>
        /// <param name="no">0 最近 1公司架构 2同事</param>
        private void ShowNextPanel(int no)
        {
            // Recomputes the body heights by the same rules as SetTongXuUI, then shows exactly one
            // body. The search button is visible only with the structure body, and
            // _IsOpenWorkGroup is true only while that body is open.
            try
            {
                if (panl_Structure.Tag.ToString() == "HIDE")
                {
                    if (panel_OnlineUser.Tag.ToString() == "HIDE")
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanlLinkUser.Height;
                    }
                    else
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panel_OnlineUser.Height = flowLayoutPanel3.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                    }
                }
                else
                {
                    if (panel_OnlineUser.Tag.ToString() == "HIDE")
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height;
                        panl_Structure.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height;
                    }
                    else
                    {
                        panl_Linkman.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panl_Structure.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                        panel_OnlineUser.Height = flowLayoutPanel3.Height - PanelStructureTitle.Height - PanlLinkUser.Height - panel_OnlineUserTitle.Height;
                    }
                }

                switch (no)
                {
                    case 0:
                        panl_Structure.Visible = false;
                        panel_OnlineUser.Visible = false;
                        panl_Linkman.Visible = true;
                        btn_SerachUserS.Visible = false;
                        _IsOpenWorkGroup = false;
                        break;
                    case 1:
                        panl_Structure.Visible = true;
                        panl_Linkman.Visible = false;
                        panel_OnlineUser.Visible = false;
                        btn_SerachUserS.Visible = true;
                        _IsOpenWorkGroup = true;
                        // Queued on the thread pool so the switch returns at once; it is queued
                        // again on every click of the structure title.
                        ThreadPool.QueueUserWorkItem(WorkGoupUserRevise_Do);
                        break;
                    case 2:
                        panel_OnlineUser.Visible = true;
                        panl_Structure.Visible = false;
                        panl_Linkman.Visible = false;
                        btn_SerachUserS.Visible = false;
                        _IsOpenWorkGroup = false;
                        // Resetting onlineuser_show_index to zero before loadOnlineUserList makes
                        // the online list load from the start each time.
                        onlineuser_show_index = 0;
                        loadOnlineUserList();
                        break;
                }
                // After the switch, the node held in each tree's temp field goes through the
                // shared node-leave handler so it leaves its hover look. Each call has its own
                // catch, so a failure in the first does not skip the second.
                try
                {
                    if (treeOnlineUserList_tempNode != null)
                    {
                        TreeFriendList_NodeMouseLeaves(treeOnlineUserList, new TreeNodeMouseHoverEventArgs(treeOnlineUserList_tempNode));
                    }
                }
                catch { }
                try
                {
                    if (treeCompanyList_tempNode != null)
                    {
                        TreeFriendList_NodeMouseLeaves(treeCompanyList, new TreeNodeMouseHoverEventArgs(treeCompanyList_tempNode));
                    }
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// 使用小图标菜单
        /// </summary>
        private void SetFreeFriendListUserIcon()
        {
            try
            {
                // Small icons use UsFaceSmallList, indent 22, rows 25 high, expand offset -1 and
                // the InitialImage/ErrorImage pair from _TempObjForm.tempimages. Large icons use
                // UsFaceList, indent 29, rows 32 high, offset 2 and the Image/BackgroundImage
                // pair. Only the hover image passes through CysabexImageClass.ImageToTM.
                if (使用小图标ToolStripMenuItem.Checked)
                {
                    TreeFriendList.ImageList = UsFaceSmallList;
                    TreeFriendList.Indent = 22;
                    TreeFriendList.CysabexExpandedOffset = -1;
                    TreeFriendList.ItemHeight = 25;

                    TreeFriendList.CysabexMouseMoveImage = CysabexImageClass.ImageToTM(_TempObjForm.tempimages.InitialImage);
                    TreeFriendList.CysabexParentNodeImage = _TempObjForm.tempimages.ErrorImage;
                    TreeFriendList.CysabexSelectedImage = _TempObjForm.tempimages.InitialImage;
                }
                else
                {
                    TreeFriendList.ImageList = UsFaceList;
                    TreeFriendList.Indent = 29;
                    TreeFriendList.ItemHeight = 32;

                    TreeFriendList.CysabexExpandedOffset = 2;
                    TreeFriendList.CysabexMouseMoveImage = CysabexImageClass.ImageToTM(_TempObjForm.tempimages.Image);
                    TreeFriendList.CysabexParentNodeImage = _TempObjForm.tempimages.BackgroundImage;
                    TreeFriendList.CysabexSelectedImage = _TempObjForm.tempimages.Image;
                }

                // After the image list is swapped, every node's keys are reassigned recursively
                // and the contact group is expanded again.
                SetFreeFriendListUserIcon_RefreshIcon(TreeFriendList.Nodes);
                MyFriend.Expand();
            }
            catch { }
        }

        private void SetFreeFriendListUserIcon_RefreshIcon(TreeNodeCollection tlist)
        {
            // Depth-first walk over every level. Each node's ImageKey is reassigned to its current
            // value and copied to SelectedImageKey, so a selected node shows the same face as an
            // unselected one.
            foreach (TreeNode tn in tlist)
            {
                tn.ImageKey = tn.ImageKey;
                tn.SelectedImageKey = tn.ImageKey;

                if (tn.Nodes.Count > 0)
                {
                    SetFreeFriendListUserIcon_RefreshIcon(tn.Nodes);
                }
            }
        }

        private void MyMainPanel_SizeChanged(object sender, EventArgs e)
        {
            MultiPageReset();
        }

        /// <summary>
        /// 设置多页面状态
        /// </summary>
        private void MultiPageReset()
        {
            try
            {
                // Stretches every page inside MyMainPanel to the panel's full size. A control
                // added later keeps its own size until the next resize calls this again.
                for (int i = 0; i < MyMainPanel.Controls.Count; i++)
                {
                    MyMainPanel.Controls[i].Width = MyMainPanel.Width;
                    MyMainPanel.Controls[i].Height = MyMainPanel.Height;
                }
            }
            catch { }
        }

        /// <summary>
        /// 切换功能页面
        /// </summary>
        private void TabSelectPanel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A maximized window keeps its width. Otherwise the four named pages fix the width at
            // 418 and every other page restores FormWidth.
            if (WindowState == FormWindowState.Maximized)
                return;

            switch (TabSelectPanel.SelectedTab.Name)
            {
                case "tpage插件":
                    Width = 418;
                    break;
                case "tpage首页":
                    Width = 418;
                    break;
                case "tpage收藏":
                    // The saved-files page reloads its file list each time it is selected.
                    panl_recvfilelist.LoadFileList();
                    Width = 418;
                    break;
                case "tpage最近":
                    Width = 418;
                    break;

                default:
                    Width = FormWidth;
                    break;
            }
        }

        //显示透明界面菜单
        private void LoadFormOpacity()
        {
            //加载窗体透明
            try
            {
                // The setting is a percentage, and a missing or non-numeric value throws into the
                // catch. A stored 80 gives Opacity 80 / 100.0 = 0.8.
                WindowsOpacity = int.Parse(SystemConfig.GetConfig("WindowsOpacity"));
                if (WindowsOpacity != 100)
                {
                    Opacity = WindowsOpacity / 100.0d;
                }
                else
                {
                    Opacity = 100d;
                }
            }
            catch
            {
                Opacity = 100d;
            }

            //添加窗体透明菜单
            try
            {
                // Builds ten items whose text runs from 10% to 100% by i. Each Tag holds i *
                // VERTRES, and the item whose Tag equals the loaded WindowsOpacity starts checked.
                // opend_Click reads the Tag back as the chosen percentage.
                for (int i = 1; i < 11; i++)
                {
                    ToolStripMenuItem toopacity = new ToolStripMenuItem();
                    toopacity.Text = i.ToString() + "0%";
                    toopacity.Tag = (i * VERTRES);
                    toopacity.Checked = ((i * VERTRES) == WindowsOpacity);
                    toopacity.Click += opend_Click;
                    窗口透明ToolStripMenuItem.DropDownItems.Add(toopacity);
                }
            }
            catch
            { }
        }

        //改变界面透明度菜单选择
        private void opend_Click(object sender, EventArgs e)
        {
            try
            {
                // Only ToolStripMenuItem senders are handled; anything else returns with no
                // change.
                ToolStripMenuItem ts = sender as ToolStripMenuItem;
                if (ts == null)
                {
                    return;
                }

                // Every check is cleared before the clicked item is checked, so only one level is
                // marked.
                foreach (ToolStripMenuItem ti in 窗口透明ToolStripMenuItem.DropDownItems)
                {
                    ti.Checked = false;
                }

                // The clicked item's Tag becomes the percentage, is applied as Tag / 100.0 and is
                // saved under WindowsOpacity, so the next LoadFormOpacity restores it. A failure
                // at any step skips the steps after it.
                WindowsOpacity = (int)ts.Tag;
                Opacity = WindowsOpacity / 100.0d;
                ts.Checked = true;
                SystemConfig.SaveConfig("WindowsOpacity", WindowsOpacity.ToString());
            }
            catch { }
        }

        /// <summary>
        /// 加载联系人
        /// </summary>
        private void LoadLinkManList()
        {
            // Every UI step here goes through Invoke, so the method can be called from a worker
            // thread. Both tables are requested from the server for ClientStaticDataClass.UserNo.
            try
            {
                //读取联系人
                DataTable GroupDt = ClientServerDataClass.ClientUserFriendGetGroupList(ClientStaticDataClass.UserNo);
                DataTable FrieadDt = ClientServerDataClass.ClientUserFriendGetList(ClientStaticDataClass.UserNo);

                drpSearchUserNo.Enabled = true;

                // If either table is missing the session cannot go on. The user is logged out, the
                // warning is shown on the UI thread (language text 214 outside simplified
                // Chinese), the client executable in the startup folder is started again and this
                // instance exits.
                if (GroupDt == null || FrieadDt == null)
                {
                    UserLogout();

                    string vi1 = "读取用户数据外错，请重新登录。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        vi1 = CysabexSetLanguage.GetShowString(214);
                    }

                    Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { vi1, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                    System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + @"\SelnoRex.exe");
                    System.Windows.Forms.Application.Exit();
                    return;
                }

                //添加默认分组
                if (GroupDt.Select("FriendGroupId ='MyFriend" + ClientStaticDataClass.UserNo + "'").Length == 0)
                {
                    // Each default group id is a fixed prefix plus the user number, so user 1001
                    // gets MyFriend1001. A missing group is added to the local table and saved to
                    // the server with parent 1, the top level. Sort -1 puts the contact group
                    // ahead of user-made groups.
                    DataRow tn1 = GroupDt.NewRow();
                    tn1["FriendGroupId"] = "MyFriend" + ClientStaticDataClass.UserNo;
                    tn1["PFriendGroupId"] = "1";
                    tn1["FriendGroupName"] = "联系人";
                    tn1["FriendGroupSort"] = -1;
                    tn1["UserNo"] = ClientStaticDataClass.UserNo;
                    GroupDt.Rows.Add(tn1);
                    GroupDt.AcceptChanges();
                    ClientServerDataClass.ClientUserFriendGroupAdd(ClientStaticDataClass.UserNo, "MyFriend" + ClientStaticDataClass.UserNo, "1", "联系人", "-1");
                }
                if (GroupDt.Select("FriendGroupId ='MyOtherLinkUser" + ClientStaticDataClass.UserNo + "'").Length == 0)
                {
                    // The temporary-contact group sorts at 9999 and the blacklist at 10001, after
                    // ordinary groups. SetGroupList still moves both to the end of the tree.
                    DataRow tn1 = GroupDt.NewRow();
                    tn1["FriendGroupId"] = "MyOtherLinkUser" + ClientStaticDataClass.UserNo;
                    tn1["PFriendGroupId"] = "1";
                    tn1["FriendGroupName"] = "临时联系人";
                    tn1["FriendGroupSort"] = 9999;
                    tn1["UserNo"] = ClientStaticDataClass.UserNo;
                    GroupDt.Rows.Add(tn1);
                    GroupDt.AcceptChanges();
                    ClientServerDataClass.ClientUserFriendGroupAdd(ClientStaticDataClass.UserNo, "MyOtherLinkUser" + ClientStaticDataClass.UserNo, "1", "临时联系人", "9999");
                }

                ////添加黑名单分组
                if (GroupDt.Select("FriendGroupId ='MyBlackUser" + ClientStaticDataClass.UserNo + "'").Length == 0)
                {
                    // The blacklist group is created even when blacklisting is off; SetGroupList
                    // decides whether it is shown.
                    DataRow tn1 = GroupDt.NewRow();
                    tn1["FriendGroupId"] = "MyBlackUser" + ClientStaticDataClass.UserNo;
                    tn1["PFriendGroupId"] = "1";
                    tn1["FriendGroupName"] = "黑名单";
                    tn1["FriendGroupSort"] = 10001;
                    tn1["UserNo"] = ClientStaticDataClass.UserNo;
                    GroupDt.Rows.Add(tn1);
                    GroupDt.AcceptChanges();
                    ClientServerDataClass.ClientUserFriendGroupAdd(ClientStaticDataClass.UserNo, "MyBlackUser" + ClientStaticDataClass.UserNo, "1", "黑名单", "10001");
                }

                // Invoke waits for SetGroupList to finish, so the tables are disposed only after
                // it is done with them. Any exception, from the server or the tree, is logged, not
                // thrown.
                Invoke(new MyTreeNodeDoFun(SetGroupList), new object[] { GroupDt, FrieadDt });
                GroupDt.Dispose();
                FrieadDt.Dispose();
            }
            catch (Exception f)
            {
                ClientStaticDataClass.LogWrite("加载联系人部分:" + f.ToString());
            }
        }

        /// <summary>
        /// 设置好友列表
        /// </summary>
        private void SetGroupList(DataTable GroupDt, DataTable FrieadDt)
        {
            // Builds the tree top down. Top-level rows are those whose PFriendGroupId is 1,
            // ordered by FriendGroupSort then FriendGroupName. Existing group nodes are found by
            // id and reused, so a second call adds only new groups. Each group's subgroups and
            // contacts are filled before the queued new top-level nodes are attached in one batch.
            try
            {
                //创建联系人分组
                Queue<CysabexUserTreeNode> ChildNodeList = new Queue<CysabexUserTreeNode>();
                DataRow[] drs = GroupDt.Select("PFriendGroupId ='1'", "FriendGroupSort,FriendGroupName");
                for (int i = 0; i < drs.Length; i++)
                {
                    CysabexUserTreeNode tgroupn = FindTreeNode(drs[i]["FriendGroupId"].ToString(), 0);
                    if (tgroupn == null)
                    {
                        tgroupn = CreateNewGroupTreeNode(drs[i]["FriendGroupId"].ToString(), drs[i]["FriendGroupName"].ToString(), drs[i]["FriendGroupName"].ToString(), int.Parse(drs[i]["FriendGroupSort"].ToString()));
                        ChildNodeList.Enqueue(tgroupn);
                    }

                    tgroupn.ContextMenuStrip = FriendGroupDorpdownMenu;
                    tgroupn._TempText = drs[i]["FriendGroupName"].ToString();
                    SetGroupList_Sub(GroupDt, FrieadDt, tgroupn);
                    SetFriendList(tgroupn, FrieadDt);

                    // The three default groups are counted after the loop, once their titles and
                    // contents are final.
                    if ((tgroupn.Name != ("MyFriend" + ClientStaticDataClass.UserNo)) && (tgroupn.Name != ("MyOtherLinkUser" + ClientStaticDataClass.UserNo)) && (tgroupn.Name != ("MyBlackUser" + ClientStaticDataClass.UserNo)))
                        SetFriendNumCount_Pro(tgroupn);
                }

                CysabexUserTreeNode[] tns1 = new CysabexUserTreeNode[ChildNodeList.Count];
                for (int i = 0; i < tns1.Length; i++)
                {
                    tns1[i] = ChildNodeList.Dequeue();
                }

                // BeginInvoke followed at once by EndInvoke waits for the add to finish.
                // userListObj is the lock every method here takes before changing the tree.
                lock (userListObj)
                {
                    IAsyncResult vi1 = BeginInvoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), new object[] { TreeFriendList, tns1 });
                    EndInvoke(vi1);
                }

                //添加联系人
                if (ClientStaticDataClass.UserNode == null)
                {
                    // The user's own node and mobile node are created once per session, while
                    // ClientStaticDataClass.UserNode is null. The mobile node always starts
                    // Online, and the own node goes first in the contact group.
                    ClientStaticDataClass.UserNode = CreateNewUserTreeNode(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserNo, ClientStaticDataClass.UserOnline);
                    ClientStaticDataClass.UserNode._UserOnline = ClientStaticDataClass.UserOnline;

                    ClientStaticDataClass.UserMobileNode = CreateNewUserTreeNode(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserNo, UserOnlineState.Online);
                    ClientStaticDataClass.UserMobileNode._UserOnline = UserOnlineState.Online;

                    lock (userListObj)
                    {
                        MyFriend.Nodes.Insert(0, ClientStaticDataClass.UserNode);
                    }

                    GetMyInfo();

                    lock (userListObj)
                    {
                        MyFriend.Expand();
                    }
                }

                // Outside simplified Chinese the three default groups take their titles from
                // language texts 44, 633 and 634.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    CysabexSetLanguage.SetControlText(MyFriend, 44);
                    CysabexSetLanguage.SetControlText(MyOtherLinkUser, 633);
                    CysabexSetLanguage.SetControlText(MyBlackUser, 634);
                }

                SetFriendNumCount_Pro(MyFriend);

                SetFriendNumCount_Pro(MyOtherLinkUser);
                SetFriendNumCount_Pro(MyBlackUser);

                // Removing and re-adding by key moves the temporary group to the last place,
                // whatever its sort value. The blacklist is re-added after it only when
                // IsBlackUserGroup is true. Otherwise the blacklist stays out of the tree and the
                // add-to-blacklist menu item is hidden.
                TreeFriendList.Nodes.RemoveByKey(MyOtherLinkUser.Name);
                TreeFriendList.Nodes.RemoveByKey(MyBlackUser.Name);

                IAsyncResult vi2 = BeginInvoke(new MyTreeViewAddTreeNode(MyTreeViewAddTreeNode_Fun), new object[] { TreeFriendList, MyOtherLinkUser });
                EndInvoke(vi2);

                if (!ClientStaticDataClass.IsBlackUserGroup)
                {
                    加入黑名单ToolStripMenuItem.Visible = false;
                }
                else
                {
                    vi2 = BeginInvoke(new MyTreeViewAddTreeNode(MyTreeViewAddTreeNode_Fun), new object[] { TreeFriendList, MyBlackUser });
                    EndInvoke(vi2);
                }
            }
            catch (Exception f)
            {
                ClientStaticDataClass.LogWrite("加载好友分组信息出错:" + f.ToString());
            }
        }

        /// <summary>
        /// 创联系人分组
        /// </summary>
        private void SetGroupList_Sub(DataTable GroupDt, DataTable FrieadDt, CysabexUserTreeNode gtn)
        {
            // Recursive step. It selects the rows whose PFriendGroupId equals this node's Name,
            // which is the group id, sorted as the top level is. Each child is filled depth first
            // with its own subgroups and contacts and is counted. The new children of this level
            // are then attached in one batch. Returning early when no child is new avoids an empty
            // UI call.
            try
            {
                Queue<CysabexUserTreeNode> ChildNodeList = new Queue<CysabexUserTreeNode>();
                DataRow[] drs = GroupDt.Select("PFriendGroupId ='" + gtn.Name + "'", "FriendGroupSort,FriendGroupName");
                for (int i = 0; i < drs.Length; i++)
                {
                    CysabexUserTreeNode tgroupn = FindTreeNode(drs[i]["FriendGroupId"].ToString(), 0);
                    if (tgroupn == null)
                    {
                        tgroupn = CreateNewGroupTreeNode(drs[i]["FriendGroupId"].ToString(), drs[i]["FriendGroupName"].ToString(), drs[i]["FriendGroupName"].ToString(), int.Parse(drs[i]["FriendGroupSort"].ToString()));
                        tgroupn.ContextMenuStrip = FriendGroupDorpdownMenu;
                        ChildNodeList.Enqueue(tgroupn);
                    }
                    tgroupn._TempText = drs[i]["FriendGroupName"].ToString();

                    SetGroupList_Sub(GroupDt, FrieadDt, tgroupn);
                    SetFriendList(tgroupn, FrieadDt);
                    SetFriendNumCount_Pro(tgroupn);
                }

                if (ChildNodeList.Count == 0)
                {
                    return;
                }

                CysabexUserTreeNode[] tns1 = new CysabexUserTreeNode[ChildNodeList.Count];
                for (int i = 0; i < tns1.Length; i++)
                {
                    tns1[i] = ChildNodeList.Dequeue();
                }

                IAsyncResult vi1 = BeginInvoke(new MyTreeNodeAddTreeNodes(MyTreeNodeAddTreeNodes_Fun), new object[] { gtn, tns1 });
                EndInvoke(vi1);

            }
            catch (Exception s)
            {
                ClientStaticDataClass.LogWrite(" 生成联系人分组(子分组)出错:" + s.ToString());
            }
        }


        /// <summary>
        /// Rebuilds one level of groups from the server. pid 1 means the top level. Any other id is
        /// looked up in the tree, and if it is not found the groups go to the top level. The Node
        /// column pairs each row with its tree node, so the sorted DefaultView yields nodes in
        /// FriendGroupSort, FriendGroupName order.
        /// </summary>
        public void RefreshFriendGroupList(string pid)
        {
            try
            {
                CysabexUserTreeNode parentNode = null;
                if (pid != "1")
                {
                    parentNode = FindTreeNode(pid, 0);
                }

                DataTable GroupDt = ClientServerDataClass.ClientUserFriendGetSubList(ClientStaticDataClass.UserNo, pid);
                if (GroupDt == null)
                {
                    return;
                }

                GroupDt.Columns.Add("Node", typeof(CysabexUserTreeNode));

                for (int i = 0; i < GroupDt.Rows.Count; i++)
                {
                    string id = GroupDt.Rows[i]["FriendGroupId"].ToString();

                    //防止误刷新被拉黑删除分组
                    try
                    {
                        // While blacklisting is off, a blacklist group returned by the server is
                        // skipped so it does not come back into the tree.
                        if (ClientStaticDataClass.IsBlackUserGroup == false)
                        {
                            if (id == MyBlackUser.Name)
                            {
                                continue;
                            }
                        }
                    }
                    catch { }

                    // A new group gets the group menu and its count. An existing one keeps its
                    // place until the move below.
                    CysabexUserTreeNode treegroupn = FindTreeNode(id, 0);
                    if (treegroupn == null)
                    {
                        treegroupn = CreateNewGroupTreeNode(id, GroupDt.Rows[i]["FriendGroupName"].ToString(), GroupDt.Rows[i]["FriendGroupName"].ToString(), int.Parse(GroupDt.Rows[i]["FriendGroupSort"].ToString()));
                        treegroupn.ContextMenuStrip = FriendGroupDorpdownMenu;
                        SetFriendNumCount(treegroupn);
                    }

                    GroupDt.Rows[i]["Node"] = treegroupn;
                }

                GroupDt.DefaultView.Sort = "FriendGroupSort,FriendGroupName";

                lock (userListObj)
                {
                    for (int i = 0; i < GroupDt.DefaultView.Count; i++)
                    {
                        CysabexUserTreeNode tngroup = GroupDt.DefaultView[i]["Node"] as CysabexUserTreeNode;
                        if (tngroup != null)
                        {
                            // Every group except the contact group is detached and appended in
                            // sorted order, so the level ends ordered after any nodes the server
                            // did not return. The former parent is recounted because it has lost a
                            // child. Example: sorts 5, 2 and 9 are appended as 2, 5, 9.
                            if (tngroup.Name != MyFriend.Name)
                            {
                                CysabexUserTreeNode tpn = tngroup.Parent as CysabexUserTreeNode;
                                tngroup.Remove();
                                if (tpn != null)
                                {
                                    SetFriendNumCount(tpn);
                                }
                                if (parentNode == null)
                                {
                                    TreeFriendList.Nodes.Add(tngroup);
                                }
                                else
                                {
                                    parentNode.Nodes.Add(tngroup);
                                }
                            }
                        }
                    }
                }

                GroupDt.Dispose();

                // The parent is recounted and expanded so the moved groups are visible.
                if (parentNode != null)
                {
                    SetFriendNumCount(parentNode);
                    parentNode.Expand();
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("RefreshFriendGroupList：" + e.ToString());
            }

        }

        /// <summary>
        /// 加载好友
        /// </summary>
        private void SetFriendList(CysabexUserTreeNode gtn, DataTable FrieadDt)
        {
            // Selects the contact rows whose FriendGroupId equals the group's Name. Existing nodes
            // are updated in place. New ones are queued and added in one batch at the end.
            try
            {
                DataRow[] ufdrs = FrieadDt.Select("FriendGroupId ='" + gtn.Name + "'");
                Queue<CysabexUserTreeNode> ChildNodeList = new Queue<CysabexUserTreeNode>();
                for (int i = 0; i < ufdrs.Length; i++)
                {
                    // A missing or non-numeric UserOnline leaves state 0; state 6 is shown as 3.
                    int UserOnline = 0;
                    try
                    {
                        UserOnline = int.Parse(ufdrs[i]["UserOnline"].ToString());
                    }
                    catch { }

                    if (UserOnline == 6)
                    {
                        UserOnline = 3;
                    }
                    // The existing child is looked up by the FriendId column as its key. A node
                    // found whose _TreeType is not 1 is not reused, and a new node is created for
                    // that row.
                    CysabexUserTreeNode treen = gtn.Nodes[ufdrs[i]["FriendId"].ToString()] as CysabexUserTreeNode;

                    //控制针对 临时好友
                    if (treen != null && treen._TreeType != 1)
                    {
                        treen = null;
                    }

                    if (treen == null)
                    {
                        treen = CreateNewUserTreeNode(ufdrs[i]["UserNo"].ToString(), ufdrs[i]["UserNo"].ToString(), (UserOnlineState)UserOnline);
                        // The user's own node gets no contact menu.
                        if (treen._UserNo != ClientStaticDataClass.UserNo)
                        {
                            treen.ContextMenuStrip = UserDorpdownMenu;
                        }
                        ChildNodeList.Enqueue(treen);
                    }

                    treen._UserOnline = (UserOnlineState)UserOnline;
                    // Both flags are reset first and set only where the column converts to 1. If
                    // the OnlinePrompt conversion fails, both stay false; if only StopMessage
                    // fails, OnlinePrompt keeps its value.
                    treen._OnlinePrompt = false;
                    treen._StopMessage = false;
                    try
                    {
                        if (Convert.ToInt32(ufdrs[i]["OnlinePrompt"]).ToString() == "1")
                        {
                            treen._OnlinePrompt = true;
                        }

                        if (Convert.ToInt32(ufdrs[i]["StopMessage"]).ToString() == "1")
                        {
                            treen._StopMessage = true;
                        }
                    }
                    catch { }
                    // A non-numeric UserLevel reaches the outer catch, which logs it and adds none
                    // of the nodes queued for this group.
                    treen._UserLevel = int.Parse(ufdrs[i]["UserLevel"].ToString());
                    SetUserLevelShowColor(treen);
                    SetUserInfos(treen, ufdrs[i]["UserIcon"].ToString());

                    try
                    {

                        // Mirrors the state to the plugins panel. None and Hide report the user
                        // offline. Online, Busy, Web and Mobile report the user online with the
                        // state number. Any other state sends nothing.
                        switch (treen._UserOnline)
                        {
                            case UserOnlineState.None:
                                panl_plugins._Set_Plus_User_OutLine(treen.Name);
                                break;
                            case UserOnlineState.Online:
                                panl_plugins._Set_Plus_User_OnLine(treen.Name, ((int)treen._UserOnline).ToString(), "");
                                break;
                            case UserOnlineState.Busy:
                                panl_plugins._Set_Plus_User_OnLine(treen.Name, ((int)treen._UserOnline).ToString(), "");
                                break;
                            case UserOnlineState.Hide:
                                panl_plugins._Set_Plus_User_OutLine(treen.Name);
                                break;
                            case UserOnlineState.Web:
                                panl_plugins._Set_Plus_User_OnLine(treen.Name, ((int)treen._UserOnline).ToString(), "");
                                break;
                            case UserOnlineState.Mobile:
                                panl_plugins._Set_Plus_User_OnLine(treen.Name, ((int)treen._UserOnline).ToString(), "");
                                break;
                        }
                    }
                    catch { }
                }

                CysabexUserTreeNode[] tns1 = new CysabexUserTreeNode[ChildNodeList.Count];
                for (int i = 0; i < tns1.Length; i++)
                {
                    tns1[i] = ChildNodeList.Dequeue();
                }

                lock (userListObj)
                {
                    IAsyncResult vi1 = BeginInvoke(new MyTreeNodeAddTreeNodes(MyTreeNodeAddTreeNodes_Fun), new object[] { gtn, tns1 });
                    EndInvoke(vi1);
                }

            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("加载好友列表出错:" + e.ToString());
            }
        }

        public void RefreshFriendGroupUserList(string friendgroupid)
        {
            // Refreshes one group's contacts. It returns quietly if the group is not in the tree
            // or the server returns nothing. Otherwise it updates the contacts, then the group's
            // count, then UpdateUserListInfos, and ignores errors in those steps.
            CysabexUserTreeNode tg = FindTreeNode(friendgroupid, 0);
            if (tg == null)
            {
                return;
            }
            DataTable dt = ClientServerDataClass.ClientUserFriendGetList(ClientStaticDataClass.UserNo, friendgroupid);
            if (dt == null)
            {
                return;
            }

            try
            {
                SetFriendList(tg, dt);
                SetFriendNumCount(tg);
                UpdateUserListInfos();
            }
            catch { }
        }
    }
}
