/*
 * Handles the main window's menu, side-bar and toolbar commands, plus incoming remote-assistance,
 * voice, video, system, share-folder and plug-in messages. The department and contact-group menu
 * handlers gather user nodes into a list. That list becomes a mailto link, a multi-chat, or a
 * group-send dialog. The remote, voice and video handlers decode a tab-separated command from the
 * message body. Each then resolves the sender through DoCmd_OpenForm and forwards the command to
 * that user's message form with Invoke. Side-bar buttons and main pages are paired by name: a
 * button named "Left_" plus a page name shows that page in MyMainPanel. A background loop in
 * GetNotifyList refreshes server data on a timer until the thread is interrupted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using CysabexStudioClass.Drawing;
using BelreRio;
using ValriLin;
using PriteTix;
using Plug_Ins;
using BririTo;
using ObvoNo;

namespace SelnoRex
{
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        #region 左下角部门按钮点击事件
        /// <summary>
        /// Builds one mailto link for every member of the departments picked in the work-group
        /// dialog and opens it with the default mail handler. Nothing happens while offline, with
        /// no department node selected, or when the dialog is not confirmed with OK. Any exception
        /// is swallowed.
        /// </summary>
        private void 部门邮件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (treeCompanyList.SelectedNode == null)
                {
                    return;
                }
                SelectWorkGroup_Select SSF = new SelectWorkGroup_Select();
                SSF.MT = this;
                SSF.ShowInTaskbar = true;
                // Preselects the department currently highlighted in the company tree so the
                // dialog opens on it.
                SSF._DefaultSelectedNodeName = treeCompanyList.SelectedNode.Name;
                SSF.StartPosition = FormStartPosition.CenterScreen;
                if (SSF.ShowDialog() != DialogResult.OK)
                {
                    // The dialog is disposed on both the cancel path and the success path; on
                    // success this happens only after its selected-group list has been read.
                    SSF.Dispose();
                    return;
                }
                List<CysabexUserTreeNode> OutUserNodeList = new List<CysabexUserTreeNode>();
                // Every selected group id adds its users to the same list, so a user in two
                // departments can appear twice here.
                foreach (String gid in SSF._SelectGroupList)
                {
                    GetWorkGroupUserList(gid, OutUserNodeList);
                }
                SSF.Dispose();
                // Addresses are appended with a trailing ';' each. For example, "a@x" and "b@y"
                // give "mailto:a@x;b@y;", and the final ';' is trimmed below. Users with no e-mail
                // are skipped.
                StringBuilder MailTo = new StringBuilder("mailto:");
                foreach (CysabexUserTreeNode UNode in OutUserNodeList)
                {
                    if (!String.IsNullOrEmpty(UNode._UserEmail))
                    {
                        MailTo.Append(UNode._UserEmail + ";");
                    }
                }
                // When no user had an e-mail, the last character is the ':' of "mailto:", so
                // nothing is removed and the bare "mailto:" is still started.
                if (MailTo[MailTo.Length - 1] == ';')
                {
                    MailTo.Remove(MailTo.Length - 1, 1);
                }
                Process.Start(MailTo.ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same mailto construction as the department version, but the recipients come from the
        /// contact-group node selected in the friend tree. GetFriendGroupAllUserList expands that
        /// node into its users.
        /// </summary>
        private void 邮件联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (TreeFriendList.SelectedNode == null)
                {
                    return;
                }
                // A selected node that is not a user tree node, such as a plain folder node, ends
                // the handler silently.
                CysabexUserTreeNode SNode = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (SNode == null)
                {
                    return;
                }
                List<CysabexUserTreeNode> OutUserNodeList = new List<CysabexUserTreeNode>();
                GetFriendGroupAllUserList(SNode, OutUserNodeList);
                StringBuilder MailTo = new StringBuilder("mailto:");
                foreach (CysabexUserTreeNode UNode in OutUserNodeList)
                {
                    if (!String.IsNullOrEmpty(UNode._UserEmail))
                    {
                        MailTo.Append(UNode._UserEmail + ";");
                    }
                }
                if (MailTo[MailTo.Length - 1] == ';')
                {
                    MailTo.Remove(MailTo.Length - 1, 1);
                }
                Process.Start(MailTo.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts a multi-chat from the selected friend node; the cast yields null for non-user
        /// nodes, and whatever MultiChat_Create does with that is left to it, with exceptions
        /// swallowed.
        /// </summary>
        private void 多人聊天ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode SNode = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                msgGroupControl.MultiChat_Create(SNode);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same multi-chat start as above, taking the selection from the online-user tree instead.
        /// </summary>
        private void toolStripMenuItem42_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode SNode = treeOnlineUserList.SelectedNode as CysabexUserTreeNode;
                msgGroupControl.MultiChat_Create(SNode);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same multi-chat start, taking the selection from the company tree.
        /// </summary>
        private void 多人聊天toolStripMenuItemaadd_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode SNode = treeCompanyList.SelectedNode as CysabexUserTreeNode;
                msgGroupControl.MultiChat_Create(SNode);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens a multi-chat with every member of the chosen departments. Unlike the single-node
        /// variants it passes an array of user names, and failures are logged rather than silently
        /// dropped.
        /// </summary>
        private void 部门多人通讯ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (treeCompanyList.SelectedNode == null)
                {
                    return;
                }
                SelectWorkGroup_Select SSF = new SelectWorkGroup_Select();
                SSF.MT = this;
                SSF.ShowInTaskbar = true;
                SSF._DefaultSelectedNodeName = treeCompanyList.SelectedNode.Name;
                SSF.StartPosition = FormStartPosition.CenterScreen;
                if (SSF.ShowDialog() != DialogResult.OK)
                {
                    SSF.Dispose();
                    return;
                }
                List<CysabexUserTreeNode> OutUserNodeList = new List<CysabexUserTreeNode>();
                foreach (String gid in SSF._SelectGroupList)
                {
                    GetWorkGroupUserList(gid, OutUserNodeList);
                }
                SSF.Dispose();
                // Removes duplicate names while keeping first-seen order, since a user may belong
                // to several selected departments. For example, [u1, u2, u1] becomes [u1, u2].
                List<String> UserList = new List<String>();
                foreach (CysabexUserTreeNode SNode in OutUserNodeList)
                {
                    if (!UserList.Contains(SNode.Name))
                    {
                        UserList.Add(SNode.Name);
                    }
                }
                // Copies the distinct names into a plain array because MultiChat_Create is called
                // here with a string array.
                String[] UserArray = new String[UserList.Count];
                for (int i = 0; i < UserList.Count; i++)
                {
                    UserArray[i] = UserList[i] as String;
                }
                msgGroupControl.MultiChat_Create(UserArray);
            }
            catch (Exception zme)
            {
                ClientStaticDataClass.LogWrite("部门多人通讯异常:" + zme.ToString());
            }
        }

        /// <summary>
        /// Opens a multi-chat with every user under the selected contact group. Each node's Name is
        /// copied into the array in list order.
        /// </summary>
        private void 多人通讯联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (TreeFriendList.SelectedNode == null)
                {
                    return;
                }
                CysabexUserTreeNode SNode = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (SNode == null)
                {
                    return;
                }
                List<CysabexUserTreeNode> OutUserNodeList = new List<CysabexUserTreeNode>();
                GetFriendGroupAllUserList(SNode, OutUserNodeList);
                String[] UserServer = new String[OutUserNodeList.Count];
                for (int i = 0; i < OutUserNodeList.Count; i++)
                {
                    UserServer[i] = OutUserNodeList[i].Name;
                }
                msgGroupControl.MultiChat_Create(UserServer);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same multi-chat start, taking the selection from the recent-contacts tree.
        /// </summary>
        private void toolStripMenuItem43_Click(object sender, EventArgs e)
        {
            try
            {
                CysabexUserTreeNode SNode = treeLastLinkList.SelectedNode as CysabexUserTreeNode;
                msgGroupControl.MultiChat_Create(SNode);
            }
            catch
            {
            }
        }

        //群发
        private void sendfiledown4_Click(object sender, EventArgs e)
        {
            // Group-send to the single selected friend; a null cast result reaches
            // OpenGroupSendForm as a one-element array holding null and is rejected there.
            OpenGroupSendForm(TreeFriendList.SelectedNode as CysabexUserTreeNode);
        }
        private void 群发在线人员toolStripMenuItemaa_Click(object sender, EventArgs e)
        {
            // Group-send to the single node selected in the company tree, with the same null
            // handling as the friend-tree variant.
            OpenGroupSendForm(treeCompanyList.SelectedNode as CysabexUserTreeNode);
        }
        private void 群发联系人分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Group-send to all users of the selected contact group. Unlike the other handlers
            // this one has no try block, so an exception from the expansion is not caught here.
            CysabexUserTreeNode SNode = TreeFriendList.SelectedNode as CysabexUserTreeNode;
            if (SNode == null)
            {
                return;
            }
            List<CysabexUserTreeNode> OutUserNodeList = new List<CysabexUserTreeNode>();
            GetFriendGroupAllUserList(SNode, OutUserNodeList);
            OpenGroupSendForm(OutUserNodeList.ToArray());
        }
        /// <summary>
        /// Shows the group-send dialog modally for the given recipients and disposes it when it
        /// closes. Calls are ignored while offline, when the array is empty, or when its first
        /// entry is null. Only the first entry is checked for null.
        /// </summary>
        private void OpenGroupSendForm(params CysabexUserTreeNode[] UserNodeList)
        {
            if (!ClientStaticDataClass.ServerOnline || UserNodeList.Length == 0 || UserNodeList[0] == null)
            {
                return;
            }
            GroupSendForm GSF = new GroupSendForm();
            GSF.MT = this;
            GSF._SelectedUserList = UserNodeList;
            GSF.ShowDialog();
            GSF.Dispose();
        }
        #endregion

        //远程协助消息处理方法
        #region 远程协助消息处理方法

        private void DoRemoteCmd(object obj)
        {
            try
            {
                // The message body is UTF-8 text split on tabs. Field 0 is the command code and,
                // for a request, field 1 is the server address. A request body with no tab makes
                // cmdarray[1] throw, and the outer catch logs it.
                SelnoRex_Msg_Sturct Data = (SelnoRex_Msg_Sturct)obj;
                String[] cmdarray = Encoding.UTF8.GetString(Data.Detail).Split('\t');
                switch (cmdarray[0])
                {
                    // Code "0" is an incoming request, "1" the peer accepted, "2" the peer
                    // refused, "3" the session was closed. Any other code is ignored.
                    case "0":
                        this.DoRemoteCmd_RecvRequest(Data.UserNo, Data.Id, cmdarray[1], Data.OtherData);
                        break;
                    case "1":
                        this.DoRemoteCmd_Accept(Data.UserNo, Data.Id, Data.OtherData);
                        break;
                    case "2":
                        this.DoRemoteCmd_RefuseRequest(Data.UserNo, Data.Id);
                        break;
                    case "3":
                        this.DoRemoteCmd_Close(Data.UserNo);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception zme)  //远程协助指令异常
            {
                ClientStaticDataClass.LogWrite("远程协助指令异常:" + zme.ToString());
            }
        }
        /// <summary>
        /// Forwards an acceptance to the sender's message form on the UI thread. A missing
        /// OtherData is passed on as null, and any present value as the flag "1", regardless of its
        /// content.
        /// </summary>
        private void DoRemoteCmd_Accept(String userno, String cmdid, object other)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            if (other == null)
            {
                Invoke(new MyVoidDStringFun(SNode._UserMsg_Form.AcceptRemote), cmdid, null);
            }
            else
            {
                Invoke(new MyVoidDStringFun(SNode._UserMsg_Form.AcceptRemote), cmdid, "1");
            }
        }
        /// <summary>
        /// Forwards an incoming remote-assistance request with its server address. OtherData is
        /// passed on as text, or as null when it is absent, and exceptions are swallowed.
        /// </summary>
        private void DoRemoteCmd_RecvRequest(String userno, String cmdid, String serverip, object other)
        {
            try
            {
                CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
                if (SNode == null)
                {
                    return;
                }
                String ostr = null;
                if (other != null)
                {
                    ostr = other.ToString();
                }
                Invoke(new MyVoidTStringFun(SNode._UserMsg_Form.RecvRemote), cmdid, serverip, ostr);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Tells the sender's message form that the request with this id was refused; it has no try
        /// block, so exceptions reach DoRemoteCmd and are logged there.
        /// </summary>
        private void DoRemoteCmd_RefuseRequest(String userno, String cmdid)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.RemoteRequestRefuse), cmdid);
        }
        /// <summary>
        /// Close carries no command id, so an empty string is passed to the form's close handler.
        /// </summary>
        private void DoRemoteCmd_Close(String userno)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.RemoteRequestClose), "");
        }
        /// <summary>
        /// Resolves a sender number to a tree node whose message form is open, and is shared by the
        /// remote, voice and video handlers. A number not found by FindTreeNode is added through
        /// MyOtherUserAdd. A number that is found but is on the black list yields null, and so does
        /// any exception. The blacklist check applies only to nodes that were already found.
        /// </summary>
        private CysabexUserTreeNode DoCmd_OpenForm(string userno)
        {
            try
            {
                CysabexUserTreeNode SNode = FindTreeNode(userno, 1);
                if (SNode == null)
                {
                    SNode = MyOtherUserAdd(userno);
                    if (SNode == null)
                    {
                        return null;
                    }
                }
                else
                {
                    if (UserIsBlackUser(SNode))
                    {
                        return null;
                    }
                }
                // The sender is moved into the recent-contacts list and its message form is opened
                // before the node is returned. Callers rely on _UserMsg_Form being usable once
                // they get a non-null node.
                LastLinkUserAddNode(SNode, 0);
                OpenUserMsgForm(SNode);
                return SNode;
            }
            catch
            {
            }
            return null;
        }

        #endregion

        //左边按钮点击事件
        #region 左边按钮点击事件
        private void setbtnbackimage(CysabexImageFlatPanel Sifp, bool IsSelect)
        {
            try
            {
                if (Sifp == null)
                {
                    return;
                }
                // Tag is filled only once, so the selected overlay image is never stored back as
                // the original.
                if (Sifp.Tag == null)
                {
                    Sifp.Tag = Sifp.BackgroundImage;
                }
                if (!IsSelect)
                {
                    Sifp.BackgroundImage = Sifp.Tag as Image;
                    return;
                }
                // The selected look centres the image of _TempObjForm.AutoTalkTxt over the stored
                // original. The button is remembered in Left_TempSelectedPanel.
                Left_TempSelectedPanel = Sifp;
                Sifp.BackgroundImage = CysabexImageClass.ImageAddImage_Center(_TempObjForm.AutoTalkTxt.Image, Sifp.Tag as Image);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 新模块分类按钮添加
        /// </summary>
        /// <param name="btnct">左边管理按钮</param>
        /// <param name="mainct">管理按钮的主页面</param>
        /// <param name="ShowText">鼠标移上按钮显示的内容</param>
        public void LeftButtonItemAdd(Control btnct, Control mainct, String ShowText)
        {
            try
            {
                MySelectPanl.Controls.Add(btnct);
                MyMainPanel.Controls.Add(mainct);
                toolTip1.SetToolTip(btnct, ShowText);
                btnct.MouseClick += new MouseEventHandler(left_Btn_SelnoRex_MouseClick);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 新模块快捷按钮添加
        /// </summary>
        /// <param name="btnct">左边管理按钮</param>
        /// <param name="ShowText">鼠标移上按钮显示的内容</param>
        public void LeftButtonItem_Onclick_Add(Control btnct, String ShowText)
        {
            MySelectPanl.Controls.Add(btnct);
            toolTip1.SetToolTip(btnct, ShowText);
            btnct.MouseClick += new MouseEventHandler(left_Btn_SelnoRex_Onclick_MouseClick);
        }
        /// <summary>
        /// Finds the plug-in registered under the clicked button's name and shows it; unknown names
        /// and non-panel senders are ignored.
        /// </summary>
        private void left_Btn_SelnoRex_Onclick_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                CysabexImageFlatPanel SB = sender as CysabexImageFlatPanel;
                if (SB == null)
                {
                    return;
                }
                SelnoRex_Tools_Interface SM = Plug_Ins_Controls._Get_Plug_Ins(SB.Name);
                if (SM == null)
                {
                    return;
                }
                SM._Show();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Left-click on a side-bar button shows the matching page in MyMainPanel and hides all the
        /// others.
        /// </summary>
        private void left_Btn_SelnoRex_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                CysabexImageFlatPanel SB = sender as CysabexImageFlatPanel;
                if (SB == null)
                {
                    return;
                }
                // Strips the five-character prefix "Left_" that addServerLeftPage puts on button
                // names. For example, "Left_42" looks up page "42". Names shorter than five
                // characters throw and are swallowed.
                String pname = SB.Name.Substring(5);
                Panel Mp = MyMainPanel.Controls[pname] as Panel;
                if (Mp == null)
                {
                    return;
                }
                CysabexMulteWebBrowserPanls MWP = Mp as CysabexMulteWebBrowserPanls;
                // A web page configured to open in a new window opens there instead. The current
                // page, button highlight and selection state then stay as they were.
                if ((MWP != null) && MWP.IsNewWindow)
                {
                    MWP.GoNewWindow();
                    return;
                }
                for (int i = 0; i < MyMainPanel.Controls.Count; i++)
                {
                    // Every other page is hidden, and any multi-panel or web panel among them is
                    // told it is deselected.
                    if (MyMainPanel.Controls[i].Name != pname)
                    {
                        MyMainPanel.Controls[i].Visible = false;
                        CysabexMultePanls SP = MyMainPanel.Controls[i] as CysabexMultePanls;
                        if (SP != null)
                        {
                            SP._Selected(false);
                        }
                        CysabexMulteWebBrowserPanls SWP = MyMainPanel.Controls[i] as CysabexMulteWebBrowserPanls;
                        if (SWP != null)
                        {
                            SWP._Selected(false);
                        }
                    }
                }
                Mp.Visible = true;
                // The shown page is resized to fill MyMainPanel each time it is selected.
                Mp.Width = MyMainPanel.Width;
                Mp.Height = MyMainPanel.Height;
                // All button highlights are cleared first, including the fixed
                // Left_inPanelSelnoRex button, so that only the clicked button ends up selected.
                this.setbtnbackimage(Left_inPanelSelnoRex, false);
                for (int i = 0; i < MySelectPanl.Controls.Count; i++)
                {
                    CysabexImageFlatPanel SIP = MySelectPanl.Controls[i] as CysabexImageFlatPanel;
                    if (SIP != null)
                    {
                        this.setbtnbackimage(SIP, false);
                    }
                }
                this.setbtnbackimage(SB, true);
                CysabexMultePanls SM1 = Mp as CysabexMultePanls;
                if (SM1 != null)
                {
                    SM1._Selected(true);
                }
                CysabexMulteWebBrowserPanls SM2 = Mp as CysabexMulteWebBrowserPanls;
                if (SM2 != null)
                {
                    SM2._Selected(true);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Scrolls the side-bar button list up by revealing a hidden button. nohideLeftBtn is the
        /// index of the first button still visible. If that button is visible and the index is
        /// above 0, the index steps back one and that earlier button is shown. For example, index 3
        /// becomes 2 and button 2 becomes visible; at 0 button 0 is simply made visible.
        /// </summary>
        private void btn_MySelectPanl_Up_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                if (nohideLeftBtn >= 0)
                {
                    if (nohideLeftBtn > 0 && MySelectPanl.Controls[nohideLeftBtn].Visible)
                    {
                        nohideLeftBtn--;
                    }
                    MySelectPanl.Controls[nohideLeftBtn].Visible = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Scrolls the side-bar down by hiding the first visible button and advancing the index.
        /// The index never passes the last button, but the last button is still hidden when the
        /// index is already there.
        /// </summary>
        private void btn_MySelectPanl_Down_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                if (nohideLeftBtn >= 0)
                {
                    MySelectPanl.Controls[nohideLeftBtn].Visible = false;
                    if (MySelectPanl.Controls.Count > (nohideLeftBtn + 1))
                    {
                        nohideLeftBtn++;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        //底部工具按钮
        #region 底部工具按钮

        public void ButtomToolBarAddItem(Control ct, String ShowText)
        {
            try
            {
                if (ShowText == null)
                {
                    ShowText = "";
                }
                panel_ToolBar.Controls.Add(ct);
                toolTip1.SetToolTip(ct, ShowText);
            }
            catch
            {
            }
        }
        private void panel_ToolBar_ControlAdded(object sender, ControlEventArgs e)
        {
            ButtomToolBar_Set();
        }
        /// <summary>
        /// Sums the left padding and each control's width plus horizontal margins. If the total
        /// fits in the toolbar width, or there are no controls, the scroll arrows are hidden with a
        /// left padding of 6. Otherwise the arrows are shown and the left padding drops to 4. For
        /// example, a padding of 6 and two 24-pixel controls with 3-pixel margins give 6+30+30=66.
        /// </summary>
        private void ButtomToolBar_Set()
        {
            try
            {
                int ts = panel_ToolBar.Padding.Left;
                foreach (Control ct in panel_ToolBar.Controls)
                {
                    ts += ct.Margin.Left + ct.Margin.Right + ct.Width;
                }
                if ((panel_ToolBar.Width >= ts) || (panel_ToolBar.Controls.Count == 0))
                {
                    panel_ToolBar.Padding = new Padding(6, 3, 0, 0);
                    toolbar_To_Left.Visible = false;
                    toolbar_To_Right.Visible = false;
                }
                else
                {
                    panel_ToolBar.Padding = new Padding(4, 3, 0, 0);
                    toolbar_To_Right.Visible = true;
                    toolbar_To_Left.Visible = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// SendToBack moves the first control to the end of the toolbar's control collection,
        /// rotating the order by one. With no controls, the index throws and is swallowed.
        /// </summary>
        private void toolbar_To_Right_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                panel_ToolBar.Controls[0].SendToBack();
            }
            catch
            {
            }
        }
        /// <summary>
        /// BringToFront moves the last control to the start of the collection, the reverse rotation
        /// of the right arrow.
        /// </summary>
        private void toolbar_To_Left_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                panel_ToolBar.Controls[panel_ToolBar.Controls.Count - 1].BringToFront();
            }
            catch
            {
            }
        }

        #endregion

        //插件相关方法
        #region 插件相关方法
        private void PlugInRecvMsg(object obj)
        {
            // Passes a plug-in message straight to the plug-in panel; a cast failure or panel
            // exception is swallowed.
            try
            {
                SelnoRex_Msg_Sturct Data = (SelnoRex_Msg_Sturct)obj;
                panl_plugins.RecvPlugMsg(Data);
            }
            catch
            {
            }
        }
        #endregion

        //系统消息
        #region 系统消息
        //系统消息分类添加
        private void SystemMsgRecv(object obj)
        {
            // Decodes the body as UTF-8 and adds it to the system-message list on the UI thread.
            // OtherData is passed as text first and the sender number last. A null OtherData
            // throws and is logged.
            try
            {
                SelnoRex_Msg_Sturct Msg = (SelnoRex_Msg_Sturct)obj;
                String msgDetail = Encoding.UTF8.GetString(Msg.Detail);
                Invoke(new MyVoidTStringFun(SystemMsgForm.AddSystemMsg), Msg.OtherData.ToString(), msgDetail, Msg.UserNo);
            }
            catch (Exception zme)
            {
                ClientStaticDataClass.LogWrite("收到系统消息异常:" + zme.ToString());
            }
        }
        /// <summary>
        /// Opens the system-message window, creating a new one when none exists or the previous one
        /// was disposed. Otherwise it brings the existing one forward.
        /// </summary>
        private void btn_SystemMsg_MouseClick(object sender, MouseEventArgs e)
        {
            if (_SystemMsgForm == null)
            {
                _SystemMsgForm = new SystemMsgForm();
                _SystemMsgForm.MT = this;
                _SystemMsgForm.Show();
                return;
            }
            if (_SystemMsgForm.IsDisposed)
            {
                _SystemMsgForm = new SystemMsgForm();
                _SystemMsgForm.MT = this;
                _SystemMsgForm.Show();
                return;
            }
            _SystemMsgForm.Activate();
        }
        #endregion

        //用户共享目录
        #region 用户共享目录
        private void btn_UserShareDir_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Users without the shared-folder role get the standard denial box and no window.
            if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("共享目录"))
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            // A missing or disposed share-folder window is recreated and shown. A window that
            // already existed is restored if minimised and activated.
            if (_UserShareFolderCenter == null)
            {
                _UserShareFolderCenter = new UserShareFolderCenter();
                _UserShareFolderCenter.MT = this;
                _UserShareFolderCenter.Show();
            }
            if (_UserShareFolderCenter.IsDisposed)
            {
                _UserShareFolderCenter = new UserShareFolderCenter();
                _UserShareFolderCenter.MT = this;
                _UserShareFolderCenter.Show();
            }
            if (_UserShareFolderCenter.WindowState == FormWindowState.Minimized)
            {
                _UserShareFolderCenter.WindowState = FormWindowState.Normal;
            }
            _UserShareFolderCenter.Activate();
        }
        //共享目录消息处理
        private void DoUserShareFun(object obj)
        {
            // Hands share-folder commands to UserShareStaticClass and logs any failure, including
            // a message object that is not a SelnoRex_Msg_Sturct.
            try
            {
                UserShareStaticClass.DoCommand((SelnoRex_Msg_Sturct)obj);
            }
            catch (Exception zme)
            {
                ClientStaticDataClass.LogWrite("共享目录指令异常:" + zme.ToString());
            }
        }
        #endregion

        //通知
        #region 通知
        //线程获取通知
        private void GetNotifyList()
        {
            try
            {
                NotifyFormClass.MT = this;
                NotifyFormClass.GetNewNotifyList();
                // The loop has no exit condition; ThreadInterruptedException is rethrown to the
                // outer catch, which swallows it so the method returns and the thread ends.
                while (true)
                {
                    try
                    {
                        //一分钟
                        for (int i = 0; i < VERTRES; i++)
                        {
                            Thread.Sleep(60000);
                            //五分钟进行一次在线的更新
                            if ((i % 5) == 0)
                            {
                                Thread.Sleep(1000);
                                UserOnlineRevise();
                            }
                        }
                        // Reloads user messages, plug-in messages, notifications, group messages
                        // and the work-group user list. Each load is spaced by one second, and the
                        // window title is reset at the end. A failure in any step skips the rest
                        // of that cycle, is logged, and the loop continues.
                        Thread.Sleep(1000);
                        LoadServerUserMsg();
                        Thread.Sleep(1000);
                        panl_plugins.LoadServerPlugMsg();
                        Thread.Sleep(1000);
                        NotifyFormClass.GetNewNotifyList();
                        Thread.Sleep(1000);
                        LoadMsgGroupMsg();
                        Thread.Sleep(1000);
                        ClientServerDataClass.ClientGetWorkGroupUserList();
                        SetFormText();
                    }
                    catch (ThreadInterruptedException)
                    {
                        throw;
                    }
                    catch (Exception zme)
                    {
                        ClientStaticDataClass.LogWrite("定时刷新异常:" + zme.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the server's link entries and turns each into a side-bar page (LType "1") or a
        /// bottom-toolbar page (any other LType). Unless the build is a custom or access version,
        /// only the first two rows are used. For example, five rows yield two pages.
        /// </summary>
        private void LoadServerLinkLabel()
        {
            DataTable dt = ClientServerDataClass.ClientLinkLabelGetList();
            if (dt == null)
            {
                return;
            }
            int LinkCount = dt.Rows.Count; 
            if (!ClientCustomClass.GetIsCustomVersion() && !ClientStaticDataClass.IsAccessVersion && LinkCount > 2)
            {
                LinkCount = 2;
            }
            for (int i = 0; i < LinkCount; i++)
            {
                if (dt.Rows[i]["LType"].ToString() == "1")
                {
                    this.addServerLeftPage(dt.Rows[i]);
                }
                else
                {
                    this.addServerBottomPage(dt.Rows[i]);
                }
            }
            dt.Dispose();
        }
        /// <summary>
        /// Builds a side-bar button and web page from one link row. Rows with no usable icon, or
        /// whose LId is already a page name, are skipped.
        /// </summary>
        private void addServerLeftPage(DataRow dr)
        {
            try
            {
                if (dr["LIcon"] == null)
                {
                    return;
                }
                if (MyMainPanel.Controls.ContainsKey(dr["LId"].ToString()))
                {
                    return;
                }
                Image backImage = CysabexStudioClass.Drawing.ImageConvert.ByteToImage(dr["LIcon"] as Byte[]);
                if (backImage == null)
                {
                    return;
                }
                CysabexMulteWebBrowserPanls NewPanl = new CysabexMulteWebBrowserPanls(null, null);
                NewPanl.Name = dr["LId"].ToString();
                NewPanl.BackColor = Color.White;
                NewPanl.CysabexBtns = new CysabexImageFlatPanel();
                // The button name is "Left_" plus LId, which is exactly what
                // left_Btn_SelnoRex_MouseClick strips to find this page.
                NewPanl.CysabexBtns.Name = "Left_" + NewPanl.Name;
                NewPanl.CysabexBtns.Width = 28;
                NewPanl.CysabexBtns.Height = 28;
                NewPanl.CysabexBtns.Padding = new Padding(0, 0, 0, 0);
                NewPanl.CysabexBtns.Margin = new Padding(0, 0, 0, 3);
                NewPanl.CysabexBtns.BackgroundImageLayout = ImageLayout.Center;
                // The icon is scaled to 20x20 and centred on a 28x28 button.
                NewPanl.CysabexBtns.BackgroundImage = CysabexStudioClass.Drawing.ImageConvert.ReSetImageSize(backImage, 20, 20);
                // Fills the URL placeholders {userno}, {password}, {server} and {username} from
                // the logged-in session.
                NewPanl.SUrl = dr["LLinkAddress"].ToString().Replace("{userno}", ClientStaticDataClass.UserNo).Replace("{password}", ClientStaticDataClass.UserPass).Replace("{server}", ClientStaticDataClass.ServerIp).Replace("{username}", ClientStaticDataClass.UserNode._UserTName);
                try
                {
                    // {workgroup} is replaced with the user's first work group, and backslashes
                    // become forward slashes; any failure leaves the URL as it was.
                    if (NewPanl.SUrl.IndexOf("{workgroup}") != -1)
                    {
                        String[] UserGroup = ClientServerDataClass.ClientGetUserWorkGroup(ClientStaticDataClass.UserNo);
                        NewPanl.SUrl = NewPanl.SUrl.Replace("{workgroup}", UserGroup[0]).Replace(@"\", "/");
                    }
                }
                catch { }
                try
                {
                    // LNewWindow equal to 1 makes the page open in a new window when its button is
                    // clicked; an unconvertible value leaves IsNewWindow at its default.
                    if (Convert.ToInt32(dr["LNewWindow"]).ToString() == "1")
                    {
                        NewPanl.IsNewWindow = true;
                    }
                    else
                    {
                        NewPanl.IsNewWindow = false;
                    }
                }
                catch { }
                // The button and page are added through Invoke, so the controls are created in the
                // UI thread's collections.
                this.Invoke(new MyControlAdd(this.MyControlAdd_Fun), MySelectPanl, NewPanl.CysabexBtns);
                toolTip1.SetToolTip(NewPanl.CysabexBtns, dr["LTitle"].ToString());
                this.Invoke(new MyControlAdd(this.MyControlAdd_Fun), MyMainPanel, NewPanl);
                NewPanl.CysabexBtns.MouseClick += new MouseEventHandler(left_Btn_SelnoRex_MouseClick);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Waits a random delay from ClientStaticDataClass.GetRandomNum before fetching
        /// notifications, so that many triggers do not all fetch at the same moment.
        /// </summary>
        private void GetNotifyList_OtherFun(object obj)
        {
            try
            {
                //避免过多的不需要绑定方式的通知弹出
                Thread.Sleep(ClientStaticDataClass.GetRandomNum(true));
                NotifyFormClass.GetNewNotifyList();
            }
            catch
            {
            }
        }

        //通知面板打开
        private void btn_Notify_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            NotifyFormClass.MT = this;
            NotifyFormClass.GetNewNotifyList();
            if (_NotifyForm == null)
            {
                _NotifyForm = new NotifyForm();
                _NotifyForm.MT = this;
                _NotifyForm.Show();
            }
            if (_NotifyForm.IsDisposed)
            {
                _NotifyForm = new NotifyForm();
                _NotifyForm.MT = this;
                _NotifyForm.Show();
            }
            if (_NotifyForm.WindowState == FormWindowState.Minimized)
            {
                _NotifyForm.WindowState = FormWindowState.Normal;
            }
            _NotifyForm.Activate();
        }
        #endregion

        //语音相关方法
        #region 语音相关方法
        private void DoVoiceCmd(object obj)
        {
            // Same tab-separated command format as remote assistance: code "0" carries the server
            // address in field 1, and codes "1" to "3" need only the sender and id.
            try
            {
                SelnoRex_Msg_Sturct Data = (SelnoRex_Msg_Sturct)obj;
                Byte[] content = Data.Detail;
                //查看指指令
                //查看是不是发于自己认识的用户
                String[] cmdarray = Encoding.UTF8.GetString(content).Split('\t');
                switch (cmdarray[0])
                {
                    //请求语音聊天指令
                    case "0":
                        this.DoVoiceCmd_RecvRequest(Data.UserNo, Data.Id, cmdarray[1]);
                        break;
                    //同意语音聊天请求指令
                    case "1":
                        this.DoVoiceCmd_Accept(Data.UserNo, Data.Id);
                        break;
                    //拒绝语音聊天请求
                    case "2":
                        this.DoVoiceCmd_RefuseRequest(Data.UserNo, Data.Id);
                        break;
                    //语音聊天结束强制性
                    case "3":
                        this.DoVoiceCmd_Close(Data.UserNo);
                        break;
                }
            }
            catch (Exception zme)  //语音指令异常
            {
                ClientStaticDataClass.LogWrite("语音指令异常:" + zme.ToString());
            }
        }
        /// <summary>
        /// Forwards an incoming voice request with its server address to the sender's message form.
        /// </summary>
        private void DoVoiceCmd_RecvRequest(String userno, String cmdid, String serverip)
        {
            try
            {
                CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
                if (SNode == null)
                {
                    return;
                }
                Invoke(new MyVoidDStringFun(SNode._UserMsg_Form.RecvVoice), cmdid, serverip);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Voice acceptance carries only the command id; OtherData is not used, unlike the remote
        /// and video variants.
        /// </summary>
        private void DoVoiceCmd_Accept(String userno, String cmdid)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.RecvVoiceAccept), cmdid);
        }
        private void DoVoiceCmd_RefuseRequest(String userno, String cmdid)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.VoiceRequestRefuse), cmdid);
        }
        private void DoVoiceCmd_Close(String userno)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.VoiceRequestClose), "");
        }
        #endregion

        //视频相关方法
        #region 视频相关方法
        private void DoVideoCmd(object obj)
        {
            // Video commands use the same codes as remote assistance, and OtherData is passed
            // along for requests and acceptances.
            try
            {
                SelnoRex_Msg_Sturct Data = (SelnoRex_Msg_Sturct)obj;
                Byte[] content = Data.Detail;
                //查看指指令
                //查看是不是发于自己认识的用户
                String[] cmdarray = Encoding.UTF8.GetString(content).Split('\t');
                switch (cmdarray[0])
                {
                    case "0":
                        this.DoVideoCmd_RecvRequest(Data.UserNo, Data.Id, cmdarray[1], Data.OtherData);
                        break;
                    case "1":
                        this.DoVideoCmd_Accept(Data.UserNo, Data.Id, Data.OtherData);
                        break;
                    case "2":
                        this.DoVideoCmd_RefuseRequest(Data.UserNo, Data.Id);
                        break;
                    case "3":
                        this.DoVideoCmd_Close(Data.UserNo);
                        break;
                }
            }
            catch (Exception zme)  //视频指令异常
            {
                ClientStaticDataClass.LogWrite("视频指令异常:" + zme.ToString());
            }
        }
        /// <summary>
        /// Forwards an incoming video request; OtherData is passed as text, or as null when absent.
        /// </summary>
        private void DoVideoCmd_RecvRequest(String userno, String cmdid, String serverip, object other)
        {
            try
            {
                CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
                if (SNode == null)
                {
                    return;
                }
                String ostr = null;
                if (other != null)
                {
                    ostr = other.ToString();
                }
                Invoke(new MyVoidTStringFun(SNode._UserMsg_Form.RecvVideo), cmdid, serverip, ostr);
            }
            catch
            {
            }
        }
        /// <summary>
        /// As with remote assistance, any OtherData present is reduced to the flag "1", and a
        /// missing one to null.
        /// </summary>
        private void DoVideoCmd_Accept(String userno, String cmdid, object other)
        {
            try
            {
                CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
                if (SNode == null)
                {
                    return;
                }
                if (other == null)
                {
                    Invoke(new MyVoidDStringFun(SNode._UserMsg_Form.RecvVideoAccept), cmdid, null);
                }
                else
                {
                    Invoke(new MyVoidDStringFun(SNode._UserMsg_Form.RecvVideoAccept), cmdid, "1");
                }
            }
            catch
            {
            }
        }
        private void DoVideoCmd_RefuseRequest(String userno, String cmdid)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.VideoRequestRefuse), cmdid);
        }
        /// <summary>
        /// Close passes an empty id to the form's video close handler.
        /// </summary>
        private void DoVideoCmd_Close(String userno)
        {
            CysabexUserTreeNode SNode = DoCmd_OpenForm(userno);
            if (SNode == null)
            {
                return;
            }
            Invoke(new MyVoidStringFun(SNode._UserMsg_Form.VideoRequestClose), "");
        }
        #endregion

        //单位信息与部门等
        #region 单位信息与部门等
        private void panel_Register_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the URL stored in panel_Register.Tag with the default browser executable; a
            // missing Tag throws and is swallowed.
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                Process.Start(ClientStaticDataClass.DefaultWebBrowserFilePath(), panel_Register.Tag.ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens a link clicked in the home detail text with the default browser, ignoring any
        /// failure.
        /// </summary>
        private void txtHomeDetail_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                Process.Start(ClientStaticDataClass.DefaultWebBrowserFilePath(), e.LinkText);
            }
            catch
            {
            }
        }

        #endregion
    }
}
