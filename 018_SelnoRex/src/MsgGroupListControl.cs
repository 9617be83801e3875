/*
 * Keeps a tree of the signed-in user's chat groups in step with the server and routes group
 * actions to the matching tree node. LoadMsgGroupList queues LoadMsgGroupList_Fun on the thread
 * pool. That method fetches the group table, refreshes nodes that are still listed, removes nodes
 * that are not, builds nodes for the remaining rows, adds them on the UI thread through Invoke,
 * and then processes pending join requests. Most public methods find a node by group id, which is
 * stored as the node Name, and delegate to it. Create, quit, dissolve and multi-chat first call
 * the server data methods, then change the tree and send a message struct through
 * MT.SendDataToServer. MT must be set before loading, because loading reads its image list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;
namespace SelnoRex
{
    public partial class MsgGroupListControl : UserControl
    {
        /// <summary>
        /// 成员 -群组列表
        /// </summary>
       public static DataTable MsgGroupDtList = null;
         /// <summary>
         /// Holds the single find window. FindGroup reuses it while it is alive and builds a new
         /// one after it has been disposed.
         /// </summary>
         private FindMsgGroup _FindMsgGroup = null;
         private readonly object _LoadMsgGroupLock = new object();
        public MsgGroupListControl()
        {
            InitializeComponent();
        }

        #region 窗体加载
        /// <summary>
        /// Nothing happens on Load. The tree is filled only through LoadMsgGroupList.
        /// </summary>
        private void MsgGroupListControl_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region 加载群组列表
        /// <summary>
        /// 加载群组列表
        /// </summary>
        public void LoadMsgGroupList()
        {
            // Returns at once. The tree is updated later on a pool thread, so a caller cannot
            // expect the new nodes to exist when this returns; opendmultiChatform polls for that
            // reason.
            ThreadPool.QueueUserWorkItem(LoadMsgGroupList_Fun);
        }
        /// <summary>
        /// 加载群组列表
        /// </summary>
        /// <param name="obj"></param>
        private void LoadMsgGroupList_Fun(object obj)
        {
            lock (_LoadMsgGroupLock)
            {
            try
            {
                #region 默认设置
                // The tree and the nodes' _ShowImage both take images from MT.UsFaceSmallList, so
                // MT has to be assigned before the first load.
                treeMsgGroupList.ImageList = MT.UsFaceSmallList;
                #endregion
                // A null table stops the refresh: existing nodes are neither updated nor removed,
                // and only the join requests are processed.
                DataTable dt = ClientServerDataClass.ClientMsgGroupGetList(ClientStaticDataClass.UserNo);
                if (dt == null)
                {
                    LoadUserAddRequestList();
                    return;
                }
                // The queue is used twice. First it collects nodes that have no matching row, and
                // those are removed. Once it is empty, it collects the newly built nodes that are
                // added.
                Queue<CysabexMsgGroupTreeNode> _LoadMsgGroupList = new Queue<CysabexMsgGroupTreeNode>();
                DataTable _AllMsgGroupDt = dt.Copy();
                // The foreach casts every root node to CysabexMsgGroupTreeNode. A root node of
                // another type throws, and the outer catch only logs it.
                foreach (CysabexMsgGroupTreeNode tn in treeMsgGroupList.Nodes)
                {
                    DataRow[] ArrDr = dt.Select("MsgGroupId ='" + tn._MsgGroupId + "'");
                    // A node whose id is missing from the server table belongs to a group the user
                    // is no longer in, so it is queued for removal.
                    if (ArrDr.Length == 0)             //不存在的
                    {
                        _LoadMsgGroupList.Enqueue(tn);
                    }
                    else
                    {
                        tn._MsgGroupName = ArrDr[0]["MsgGroupName"].ToString();
                        // The server type 0, 1 or 2 becomes node type 1, 2 or 3 with image key
                        // Group1, Group2 or Group3. For example, "1" gives "Group2" and
                        // _MsgGroupType 2. Any other value leaves the key and type as they were.
                        int _MsgGroupType = int.Parse(ArrDr[0]["MsgGroupType"].ToString());
                        switch (_MsgGroupType)
                        {
                            case 0:
                                tn.ImageKey = "Group1";
                                tn._MsgGroupType = 1;
                                break;
                            case 1:
                                tn.ImageKey = "Group2";
                                tn._MsgGroupType = 2;
                                break;
                            case 2:
                                tn.ImageKey = "Group3";
                                tn._MsgGroupType = 3;
                                break;
                        }
                        // The ImageList string indexer returns null for a key it does not hold, so
                        // an unmapped type leaves _ShowImage null.
                        tn._ShowImage = MT.UsFaceSmallList.Images[tn.ImageKey];
                        tn.SelectedImageKey = tn.ImageKey;
                        // Level 1 colours the node red and level 2 blue. Level 0 and other values
                        // change nothing, so a node that is already coloured keeps its colour.
                        int _MsgGroupLevel = int.Parse(ArrDr[0]["MsgGroupLevel"].ToString());
                        switch (_MsgGroupLevel)
                        {
                            case 1:
                                tn.ForeColor = Color.Red;
                                break;
                            case 2:
                                tn.ForeColor = Color.Blue;
                                break;
                            case 0:
                                break;
                        }

                        // A state of 0 sets _MsgGroupState true and any other value sets it false.
                        // The context menu's check marks later read this flag.
                        if (int.Parse(ArrDr[0]["MsgGroupState"].ToString()) != 0)
                        {
                            tn._MsgGroupState = false;
                        }
                        else
                        {
                            tn._MsgGroupState = true;
                        }
                        // IsAdmin stays 0 when the column is missing or not numeric, because the
                        // parse error is swallowed. Only values above 1 fetch admin requests for
                        // the node.
                        int IsAdmin = 0;
                      
                        try
                        {
                            //IsAdmin 管理员权限  0 不是  1  是  2 为申请管理员
                             IsAdmin = int.Parse(ArrDr[0]["IsAdmin"].ToString());
                        }
                        catch
                        {
                        }
                        if (IsAdmin > 1)
                        {
                            tn.GetUserAddGroupRequest();
                        }
                        // Called after every field is set, so the displayed text reflects the new
                        // name and state.
                        tn.ShowText();
                        // Deleting the matched row leaves only rows for groups not yet in the
                        // tree. Example: the tree holds A and B and the server returns B and C. A
                        // is queued for removal, B is refreshed and its row deleted, and C is
                        // built as a new node.
                        ArrDr[0].Delete();
                    }
                }
                // Commits the deletions so the rows are physically gone before Copy and
                // DefaultView read the table.
                dt.AcceptChanges();
                #region 移除
                //移除不存在的群组
                while (_LoadMsgGroupList.Count > 0)
                {
                    try
                    {
                        // Each removal has its own try, so one failing node does not stop the rest
                        // from being removed.
                        CysabexMsgGroupTreeNode tn = _LoadMsgGroupList.Dequeue();
                        this.Invoke(new MethodInvoker(delegate { tn.Remove(); tn.Close(); }));
                    }
                    catch
                    {
                    }
                }
                #endregion

                // Copied before any rows were deleted, so the static table holds every group
                // returned by the server.
                MsgGroupDtList = _AllMsgGroupDt;
                // The new nodes are built in this order, by type and then by name.
                dt.DefaultView.Sort = "MsgGroupType,MsgGroupName";
                for (int i = 0; i < dt.DefaultView.Count; i++)
                {
                    #region 读取群组信息
                    string _MsgGroupId = dt.DefaultView[i]["MsgGroupId"].ToString();
                    CysabexMsgGroupTreeNode tn = new CysabexMsgGroupTreeNode();
                    // Setting Name to the group id is what lets GetMsgGroup find the node through
                    // Nodes[msgGroupId].
                    tn.Name = _MsgGroupId;
                    tn._MsgGroupId = _MsgGroupId;
                    tn.MT = MT;
                    tn._Creater = dt.DefaultView[i]["Creater"].ToString();
                    tn._MsgGroupName = dt.DefaultView[i]["MsgGroupName"].ToString();

                    // Same mapping as for existing nodes: server type 0, 1 or 2 becomes node type
                    // 1, 2 or 3 and image key Group1, Group2 or Group3.
                    int _MsgGroupType = int.Parse(dt.DefaultView[i]["MsgGroupType"].ToString());
                    switch (_MsgGroupType)
                    {
                        case 0:
                            tn.ImageKey = "Group1";
                            tn._MsgGroupType = 1;
                            break;
                        case 1:
                            tn.ImageKey = "Group2";
                            tn._MsgGroupType = 2;
                            break;
                        case 2:
                            tn.ImageKey = "Group3";
                            tn._MsgGroupType = 3;
                            break;
                    }
                    tn._ShowImage = MT.UsFaceSmallList.Images[tn.ImageKey];
                    tn.SelectedImageKey = tn.ImageKey;
                    // Level 1 colours the new node red and level 2 blue; level 0 and other values
                    // keep the default colour.
                    int _MsgGroupLevel = int.Parse(dt.DefaultView[i]["MsgGroupLevel"].ToString());
                    switch (_MsgGroupLevel)
                    {
                        case 1:
                            tn.ForeColor = Color.Red;
                            break;
                        case 2:
                            tn.ForeColor = Color.Blue;
                            break;
                        case 0:
                            break;
                    }
                    // State 0 sets alerts on (_MsgGroupState true) and any other value sets them
                    // off, as for existing nodes.
                    if (int.Parse(dt.DefaultView[i]["MsgGroupState"].ToString()) != 0)
                    {
                        tn._MsgGroupState = false;
                    }
                    else
                    {
                        tn._MsgGroupState = true;
                    }
                    // A missing or non-numeric IsAdmin column leaves the value 0. Only values
                    // above 1 fetch admin requests for the new node.
                    int IsAdmin = 0;

                    try
                    {
                        //IsAdmin 管理员权限  0 不是  1  是  2 为申请管理员
                        IsAdmin = int.Parse(dt.DefaultView[i]["IsAdmin"].ToString());
                    }
                    catch
                    {
                    }
                    if (IsAdmin > 1)
                    {
                        tn.GetUserAddGroupRequest();
                    }
                    tn.ShowText();
                    #endregion
                    _LoadMsgGroupList.Enqueue(tn);
                }
                // Only this table is disposed. MsgGroupDtList is an independent copy and stays
                // usable.
                dt.Dispose();

                // The queue is drained into an array so that every new node is added in one
                // AddRange call.
                CysabexMsgGroupTreeNode[] tnList = new CysabexMsgGroupTreeNode[_LoadMsgGroupList.Count];
                for (int i = 0; i < tnList.Length; i++)
                {
                    tnList[i] = _LoadMsgGroupList.Dequeue();
                }
                // Invoke runs AddRange on the UI thread and blocks until it finishes. New nodes
                // are appended after the existing ones, so the sort order holds only within the
                // new batch.
                this.Invoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), treeMsgGroupList, tnList);
                // Join requests are handled after the tree has been populated.
                LoadUserAddRequestList();
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the tree may be left partly refreshed.
                ClientStaticDataClass.LogWrite("加载群组信息异常:" + ex.ToString());
            }
            }
        }
        /// <summary>
        /// Target of the MyTreeViewAddTreeNodes delegate. It always runs on the UI thread through
        /// Invoke.
        /// </summary>
        void  MyTreeViewAddTreeNodes_Fun(TreeView tv, TreeNode[] stn)
        {
             tv.Nodes.AddRange(stn);
        }
        /// <summary>
        /// 加载当前用户的群申请
        /// </summary>
        private void LoadUserAddRequestList()
        {
            try
            {
                DataTable dt = ClientServerDataClass.ClientMsgGroupAddRequestUserGet(ClientStaticDataClass.UserNo);
                if (dt == null)
                {
                    return;
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // Passes each request row's group id, CId, CDetail, AdminUserNo and CState
                        // as an int to MT. A bad row, such as one with a non-numeric CState, is
                        // skipped silently.
                        this.MT.MsgGroupAddRequestAccept_fun(dt.Rows[i]["MsgGroupId"].ToString(), dt.Rows[i]["CId"].ToString(), dt.Rows[i]["CDetail"].ToString(), dt.Rows[i]["AdminUserNo"].ToString()
                            ,int.Parse(dt.Rows[i]["CState"].ToString()));
                    }
                    catch
                    {
                    }
                }
                // Disposed only when every row has been handled without an exception reaching the
                // outer catch.
                dt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载当前用户的群组申请异常:" + ex.ToString());
            }
        }
        #endregion

        #region 获取群节点
        /// <summary>
        /// 获取MsgGroup群主持
        /// </summary>
        /// <param name="msgGroupId">Id</param>
        /// <returns>返回MsgGroup</returns>
        public CysabexMsgGroupTreeNode GetMsgGroup(string msgGroupId)
        {
            // The string indexer searches only the root nodes by Name and returns null when none
            // matches. The as-cast also yields null for a node of another type.
            return treeMsgGroupList.Nodes[msgGroupId] as CysabexMsgGroupTreeNode;
        }
        #endregion

        #region 新建群组
        /// <summary>
        /// 新建群组
        /// </summary>
        public void CreateNewMsgGroup()
        {
            // Creating a group needs the role permission. Without it the user gets a message and
            // nothing opens.
            if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("创建群组"))
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            MsgGroupAddForm MGF = new MsgGroupAddForm();
            // On any result but OK the dialog is disposed and nothing reloads. On OK the list is
            // reloaded so the new group shows up.
            if (MGF.ShowDialog() != DialogResult.OK)
            {
                MGF.Dispose();
                return;
            }
            MGF.Dispose();
            LoadMsgGroupList();
        }
        #endregion

        #region 退出/解散群组
        /// <summary>
        /// 退出或删除群组
        /// </summary>
        /// <param name="stn"></param>
        public void QuitOrDeleteMsgGroup(CysabexMsgGroupTreeNode stn)
        {
            // Null arrives when no node is selected or the selected node is not a group node.
            if (stn == null)
            {
                return;
            }
            // The creator dissolves the group and every other member leaves it. The check compares
            // user number strings.
            if (stn._Creater == ClientStaticDataClass.UserNo)
            {
               DeleteMsgGroup(stn);
            }
            else
            {
                QuitMsgGroup(stn);
            }
        }
        /// <summary>
        /// 退出群组
        /// </summary>
        /// <param name="stn"></param>
        private void QuitMsgGroup(CysabexMsgGroupTreeNode stn)
        {
            try
            {
                string msgstr = "是否退出当前选择的群组？";
                // The Chinese text is the default. For any other language the text is looked up by
                // id.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msgstr = CysabexSetLanguage.GetShowString(127);
                }
                if (Dialog.ShowMsgBox(msgstr, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    return;
                }
                #region 退出群组
                // Asks the server to remove only the current user, passing the creator as well. On
                // failure an error is shown and the tree is left unchanged.
                if (!ClientServerDataClass.ClientMsgGroupRemoveUser(stn._MsgGroupId, stn._Creater, new string[] { ClientStaticDataClass.UserNo }))
                {
                    msgstr = "退出群组失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msgstr = CysabexSetLanguage.GetShowString(129);
                    }
                    Dialog.ShowMsgBox(msgstr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                #endregion
                // The node is removed only after the server call has succeeded. The UGOT notice
                // that follows carries the user number as UTF-8 bytes and is sent to "MsgGroup".
                stn.Remove();
                stn.Close();
                SelnoRex_Msg_Sturct MsgStu = new SelnoRex_Msg_Sturct();
                MsgStu.Id = stn._MsgGroupId;
                MsgStu.DataHead = "UGOT";
                MsgStu.ToUserNo = "MsgGroup";
                MsgStu.Detail = Encoding.UTF8.GetBytes(ClientStaticDataClass.UserNo);
                MsgStu.UserNo = ClientStaticDataClass.UserNo;
                //发送本人离开群通知
                MT.SendDataToServer(MsgStu);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("退出群组异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 删除群组
        /// </summary>
        /// <param name="stn"></param>
        private void DeleteMsgGroup(CysabexMsgGroupTreeNode stn)
        {
            try
            {
                string msg = "是否删除当前选择的群组？";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msg = CysabexSetLanguage.GetShowString(130);
                }
                if (Dialog.ShowMsgBox(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    return;
                }
                // The member list is read before the delete call. A null result ends the dissolve
                // before anything is deleted, and the table later travels in the notice.
                DataTable DADIAll = ClientServerDataClass.ClientMsgGroupGetOnlineUserList(stn._MsgGroupId);
                if (DADIAll == null)
                {
                    return;
                }
                // On failure an error is shown and the node stays in the tree.
                if (!ClientServerDataClass.ClientMsgGroupDel(stn._MsgGroupId, ClientStaticDataClass.UserNo))
                {
                    msg = "群组删除失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msg = CysabexSetLanguage.GetShowString(132);
                    }
                    Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                stn.Remove();
                stn.Close();
                SelnoRex_Msg_Sturct MsgStu = new SelnoRex_Msg_Sturct();
                MsgStu.Id = stn._MsgGroupId;
                // The UGDL notice carries the member table fetched earlier, serialized into
                // Detail.
                MsgStu.DataHead = "UGDL";
                MsgStu.Detail = SelnoRex_Standard_Class.ObjectToBytes(DADIAll);
                MsgStu.ToUserNo = "MsgGroup";
                MsgStu.UserNo = ClientStaticDataClass.UserNo;
                //群组解散
                MT.SendDataToServer(MsgStu);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("删除群组异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 移除群组
        /// </summary>
        /// <param name="msgGroupId"></param>
        public void RemoveMsgGroup(string msgGroupId)
        {
            try
            {
                // An unknown id is ignored, and exceptions during removal are swallowed.
                CysabexMsgGroupTreeNode tn = this.GetMsgGroup(msgGroupId);
                if (tn == null)
                {
                    return;
                }
                tn.Remove();
                tn.Close();
            }
            catch
            { 
            }
        }
        #endregion

        #region 查找群组
        private void FindGroup()
        {
            // A first call creates and shows the window. A window the user has closed is disposed,
            // so the second check builds a fresh one.
            if ( _FindMsgGroup == null)
            {
                _FindMsgGroup = new FindMsgGroup();
                _FindMsgGroup.MT = this.MT;
                _FindMsgGroup.Show();
            }
            if (_FindMsgGroup.IsDisposed)
            {
                _FindMsgGroup = new FindMsgGroup();
                _FindMsgGroup.MT = this.MT;
                _FindMsgGroup.Show();
            }
            // Both paths end here, so an existing window is brought forward and no second one is
            // opened.
            _FindMsgGroup.TopLevel = true;
            _FindMsgGroup.Activate();
        }
        #endregion

        #region 

        /// <summary>
        /// 工具条的图片
        /// </summary>
        /// <param name="img"></param>
        public void ToolbarSetImage(Image img)
        {
            toolbar_MsgGroup.CysabexBackImage = img;
        }

        #endregion

        #region 按钮单击
        /// <summary>
        /// 添加
        /// </summary>
        private void btn_AddMsgGroup_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button acts, on this and the other toolbar buttons.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            CreateNewMsgGroup();
        }
        /// <summary>
        /// 查找群组
        /// </summary>
        private void btn_SerachMsgGroup_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            FindGroup();
        }
        /// <summary>
        /// 退出或删除群组
        /// </summary>
        private void btn_ExitMsgGroup_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // With nothing selected the button does nothing.
            if (treeMsgGroupList.SelectedNode == null)
            {
                return;
            }
            // The as-cast passes null for a non-group node, and QuitOrDeleteMsgGroup returns early
            // on null.
            QuitOrDeleteMsgGroup(treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode);
        }

        #endregion

        #region 群组列表选择
        private void treeMsgGroupList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Keeps the selected icon the same as the normal one, so selecting a node does not
            // swap its image.
            e.Node.SelectedImageKey = e.Node.ImageKey;
            // Clicking with any button selects the node. This makes the context menu and the
            // toolbar act on the node that was clicked.
            if (treeMsgGroupList.SelectedNode != e.Node)
            {
                treeMsgGroupList.SelectedNode = e.Node;
                return;
            }
        }
        /// <summary>
        /// 打开聊天窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeMsgGroupList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Only a left double-click on a group node opens its window. Errors are swallowed.
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                CysabexMsgGroupTreeNode tn = e.Node as CysabexMsgGroupTreeNode;
                if (tn == null)
                {
                    return;
                }
                tn.OpenMsgGroupForm();
            }
            catch
            {
            }
        }
        public void OpenMsgForm(string msgGroupId)
        { 
            // Called directly, and also through Invoke from opendmultiChatform once a new group's
            // node exists.
            CysabexMsgGroupTreeNode tn = GetMsgGroup(msgGroupId);
            if (tn == null)
            {
                return;
            }
            tn.OpenMsgGroupForm();  
        }
        /// <summary>
        /// 发送文件
        /// </summary>
        /// <param name="path"></param>
        public void SendFile(string msgGroupId,string[] path)
        {
            CysabexMsgGroupTreeNode tn = GetMsgGroup(msgGroupId);
            if (tn == null)
            {
                return;
            }
            // The window is opened first, and SendFile is then called on _MsgGroupForm with the
            // given paths.
            tn.OpenMsgGroupForm();
            tn._MsgGroupForm.SendFile(path);
        }
        #endregion
        #region 读取聊天记录
        /// <summary>
        /// 读取聊天记录
        /// </summary>
        public void LoadMsgGroupMsg()
        {
            // A background thread does not keep the process alive when the application closes.
            new Thread(LoadMsgGroupMsg_Fun) { IsBackground = true }.Start();
        }
        private void LoadMsgGroupMsg_Fun()
        {
            try
            {
                // Nodes are read one after another with a 100 ms pause after each. For example, 30
                // groups take at least 3 seconds.
                foreach (CysabexMsgGroupTreeNode tn in treeMsgGroupList.Nodes)
                {
                    tn.ReadMsgGroupMsgList();
                    Thread.Sleep(100);
                }
                Thread.CurrentThread.Abort();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 读取聊天记录
        /// </summary>
        /// <param name="groupId">群Id</param>
        public void ReadMsgGroupMsgList(string groupId)
        {
            // An unknown id is ignored. Otherwise the node reads its own history.
            CysabexMsgGroupTreeNode tn = GetMsgGroup(groupId);
            if (tn == null)
            {
                return;
            }
            tn.ReadMsgGroupMsgList();
        }
        #endregion

        #region 操作群组菜单
        /// <summary>
        /// 查找群组
        /// </summary>
        private void 查找群组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FindGroup();
        }
        /// <summary>
        /// 创建群组
        /// </summary>
        private void 新建群组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewMsgGroup();
        }
        /// <summary>
        /// 退出群组/解散群组
        /// </summary>
        private void 退出解散群组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeMsgGroupList.SelectedNode == null)
            {
                return;
            }
            QuitOrDeleteMsgGroup(treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode);
        }
        /// <summary>
        /// 查看/设置群信息信息
        /// </summary>
        private void 查看群资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the node's settings window with argument 0. Nothing happens when the selection
            // is not a group node.
            CysabexMsgGroupTreeNode tn = treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode;
            if (tn == null)
            {
                return;
            }
            tn.OpenSetForm(0);
        }

        /// <summary>
        /// 开启关闭群提示
        /// </summary>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            try
            {
                // The check marks are copied from the selected node each time the menu opens.
                // Because a click selects the node, this is the node that was right-clicked.
                CysabexMsgGroupTreeNode tn = treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode;
                if (tn == null)
                {
                    return;
                }
                群组消息提示ToolStripMenuItem.Checked = tn._MsgGroupState;
                禁用群组消息提示ToolStripMenuItem.Checked = !tn._MsgGroupState;
            }
            catch
            {
            }
        }

        private void 群组消息提示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexMsgGroupTreeNode tn = treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode;
                if (tn == null)
                {
                    return;
                }
                // Both items are set so exactly one is checked. SetMsgTs is then called to apply
                // the node's new flag.
                群组消息提示ToolStripMenuItem.Checked = true;
                禁用群组消息提示ToolStripMenuItem.Checked = false;
                tn._MsgGroupState = true;
                tn.SetMsgTs();
            }
            catch
            {
            }
        }

        private void 禁用群组消息提示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexMsgGroupTreeNode tn = treeMsgGroupList.SelectedNode as CysabexMsgGroupTreeNode;
                if (tn == null)
                {
                    return;
                }
                // The mirror of the handler above: alerts are switched off and SetMsgTs applies
                // the change.
                群组消息提示ToolStripMenuItem.Checked = false;
                禁用群组消息提示ToolStripMenuItem.Checked = true;
                tn._MsgGroupState = false;
                tn.SetMsgTs();
            }
            catch
            {
            }
        }


        /// <summary>
        /// 查看群组资料
        /// </summary>
        /// <param name="groupId">群Id</param>
        public void ShowGroupInfo(string groupId)
        {
            // Same as the menu item, but the node is found by id.
            CysabexMsgGroupTreeNode tn = GetMsgGroup(groupId);
            if (tn == null)
            {
                return;
            }
            tn.OpenSetForm(0);
        }
        #endregion

        #region 从群组移除多个成员
        /// <summary>
        /// 从群组移除成员
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        public void RemoveUserFromMsgGroup(string msgGroupId, string[] userNo)
        {
            // An unknown id is ignored, and the node removes the given users itself.
            CysabexMsgGroupTreeNode tn = GetMsgGroup(msgGroupId);
            if (tn == null)
            {
                return;
            }
            tn.RemoveUserFromMsgGroup(userNo);
        }
        #endregion

        #region 群组增加人员
        /// <summary>
        /// 群组增加成员
        /// </summary>
        /// <param name="msgGroupId"></param>
        public void MsgGroupAddUser(string msgGroupId)
        {
            // A group that is not yet in the tree causes a full reload so it appears. A known
            // group only refreshes the member list of its open window.
            CysabexMsgGroupTreeNode tn=GetMsgGroup(msgGroupId);
            if (tn == null)
            {
                LoadMsgGroupList();
                return;
            }
            if (tn._MsgGroupForm != null && !tn._MsgGroupForm.IsDisposed)
            {
                tn._MsgGroupForm.LoadUserList();
            }    
        }
        #endregion

        #region 获取申请群管理员的请求
        /// <summary>
        /// 获取申请群管理员的请求
        /// </summary>
        /// <param name="msgGroupId"></param>
        public void GetUserAddGroupRequest(string msgGroupId)
        {
            // Delegates to the node, and an unknown id is ignored.
            CysabexMsgGroupTreeNode tn = GetMsgGroup(msgGroupId);
            if (tn == null)
            {
                return;
            }
            tn.GetUserAddGroupRequest();
        }
        #endregion

        /// <summary>
        /// 创建多人通讯
        /// </summary>
        /// <param name="slist">账户</param>
        public void MultiChat_Create(string[] slist)
        {
            try
            {
                // Needs its own role permission, separate from creating a group.
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("创建多人通讯"))
                {
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }
                // Every account must pass IsWorkGroupRestrict. The first one that fails aborts the
                // whole creation before anything reaches the server.
                for (int i = 0; i < slist.Length; i++)
                {
                    if(!ClientStaticDataClass.IsWorkGroupRestrict(slist[i]))
                    {
                        string msg="多人通讯创建失败!";
                        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                        {
                            msg = CysabexSetLanguage.GetShowString(287);
                        }
                        Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return ;
                    }
                }
                // The group id is generated on the client and used for the create call, the member
                // call, the notice and the window lookup.
                string MsgGroupId = ClientStaticDataClass.GetNumId();
                string _MessageGroupName = "多人通讯";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    _MessageGroupName = CysabexSetLanguage.GetShowString(589);
                }
                // The same localized text is passed for both text arguments, with 1 and the
                // current user as creator.
                if (!ClientServerDataClass.ClientMsgGroupCreate(MsgGroupId, _MessageGroupName, _MessageGroupName, 1, ClientStaticDataClass.UserNo))
                {
                    string msg = "多人通讯创建失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msg = CysabexSetLanguage.GetShowString(287);
                    }
                    Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Members are added only once the group exists. A failure shows the same error
                // text.
                if (!ClientServerDataClass.ClientMsgGroupAddUserTo(MsgGroupId, ClientStaticDataClass.UserNo, slist, 0))
                {
                    string msg = "多人通讯创建失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msg = CysabexSetLanguage.GetShowString(287);
                    }
                    Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The reload is asynchronous. The UGAD notice is sent right away, and a background
                // thread waits for the node before opening its window.
                LoadMsgGroupList();
                SelnoRex_Msg_Sturct MsgStu = new SelnoRex_Msg_Sturct();
                MsgStu.Id = MsgGroupId;
                MsgStu.DataHead = "UGAD";
                MsgStu.ToUserNo = "MsgGroup";
                MsgStu.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(MsgStu);
                Thread th = new Thread(opendmultiChatform);
                th.IsBackground = true;
                th.Start(MsgGroupId);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("多人通讯创建失败:" + ex.ToString());
            }
        }

        /// <summary>
        /// This overload first lets the user pick accounts, with NewUserNo preset and the user's
        /// own account excluded. Cancelling discards the id generated just below.
        /// </summary>
        public void MultiChat_Create(CysabexUserTreeNode NewUserNo)
        {
            if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("创建多人通讯"))
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            try
            {
                 string MsgGroupId = ClientStaticDataClass.GetNumId();
                SelectUserForm SUF = new SelectUserForm();
                SUF.MT = MT;
                SUF.IsSelectMine = false;
                SUF.SStn = NewUserNo;
                if (SUF.ShowDialog() != DialogResult.OK)
                {
                    SUF.Dispose();
                    return;
                }
                // The selection is read before the dialog is disposed.
                string[] slist = SUF._SelectUserList;
                SUF.Dispose();
                for (int i = 0; i < slist.Length; i++)
                {
                    if (!ClientStaticDataClass.IsWorkGroupRestrict(slist[i]))
                    {
                        string msg = "多人通讯创建失败!";
                        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                        {
                            msg = CysabexSetLanguage.GetShowString(287);
                        }
                        Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                string _MessageGroupName = "多人通讯";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    _MessageGroupName = CysabexSetLanguage.GetShowString(589);
                }
                if (!ClientServerDataClass.ClientMsgGroupCreate(MsgGroupId, _MessageGroupName, _MessageGroupName, 1, ClientStaticDataClass.UserNo))
                {
                    string msg = "多人通讯创建失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msg = CysabexSetLanguage.GetShowString(287);
                    }
                    Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!ClientServerDataClass.ClientMsgGroupAddUserTo(MsgGroupId, ClientStaticDataClass.UserNo, slist, 0))
                {
                    string msg = "多人通讯创建失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msg = CysabexSetLanguage.GetShowString(287);
                    }
                    Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                LoadMsgGroupList();
                SelnoRex_Msg_Sturct MsgStu = new SelnoRex_Msg_Sturct();
                MsgStu.Id = MsgGroupId;
                MsgStu.DataHead = "UGAD";
                MsgStu.ToUserNo = "MsgGroup";
                MsgStu.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(MsgStu);
                Thread th = new Thread(opendmultiChatform);
                th.IsBackground = true;
                th.Start(MsgGroupId);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("创建多人通讯:" + ex.ToString());
            }
        }
        /// <summary>
        /// Polls every 500 ms, up to 20 times, which is about 10 seconds at most. For example, a
        /// node added after 1.2 s is found on the third check at 1.5 s. If the node never appears,
        /// the thread ends silently.
        /// </summary>
        void opendmultiChatform(object _MsgGroupId)
        {

            try
            {
                for (int i = 0; i < 20; i++)
                {
                    Thread.Sleep(500);
                    if (GetMsgGroup(_MsgGroupId.ToString()) != null)
                    {
                        // The window is opened through Invoke so it is created on the UI thread,
                        // not on this polling thread: through the main window, since this list has
                        // no handle until its tab is shown, and Invoke then runs on the caller.
                        MT.Invoke(new MainHome.MyVoidStringFun(OpenMsgForm), _MsgGroupId.ToString());
                        return;
                    }
                }
            }
            catch
            {
 
            }
        }

        /// <summary>
        /// 设置界面文本 
        /// </summary>
        public void SetLanguage()
        {
            // One try covers every call, so an exception skips the remaining updates and is
            // ignored.
            try
            {
                CysabexSetLanguage.SetControlText(查找群组ToolStripMenuItem, 614);
                CysabexSetLanguage.SetControlText(新建群组ToolStripMenuItem, 58);
                CysabexSetLanguage.SetControlText(查看群资料ToolStripMenuItem, 645);
                CysabexSetLanguage.SetControlText(退出解散群组ToolStripMenuItem, 59);
                CysabexSetLanguage.SetControlText(取消ToolStripMenuItem, 105);

                // The toolbar tooltips share text ids with the matching menu items.
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_SerachMsgGroup, 614);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_AddMsgGroup, 58);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_ExitMsgGroup, 59);


                // The submenu parent and its first child use the same text id.
                CysabexSetLanguage.SetControlText(群组消息提示ToolStripMenuItem1111, 719);
                CysabexSetLanguage.SetControlText(群组消息提示ToolStripMenuItem, 719);
                CysabexSetLanguage.SetControlText(禁用群组消息提示ToolStripMenuItem, 720);
            } 
            catch
            { 
            }
        }
       public void  LoadButtonImage(string path)
        {
           // The folder path is joined straight to each file name, so it must end with a
           // separator, as in "skin\" + "msgGroup-Serach.png". The current image is passed in
           // along with the file path.
           btn_SerachMsgGroup.BackgroundImage = CysabexImageClass.SetButtonImage(btn_SerachMsgGroup.BackgroundImage, path + "msgGroup-Serach.png");

           btn_AddMsgGroup.BackgroundImage = CysabexImageClass.SetButtonImage(btn_AddMsgGroup.BackgroundImage, path + "msgGroup-Add.png");

           btn_ExitMsgGroup.BackgroundImage = CysabexImageClass.SetButtonImage(btn_ExitMsgGroup.BackgroundImage, path + "msgGroup-Exit.png");

        }

    }
}
