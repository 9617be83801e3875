/*
 * Keeps the contact tree of the main window in step with the server and with what the user does.
 * Avatars and photos are cached as JPEG files in the user icon folder, named by user number, and
 * the photo is read back through a memory buffer. Status messages carry a number in their Detail
 * bytes. That number goes to the local work-group list, the tree node, the recent-contacts icon,
 * the work-group view and the plug-in panel, in that order. The node is then re-sorted in its
 * group and the group count is refreshed, all under a shared lock. Clicks, the delete and alias
 * dialogs, search-as-you-type through a panel created on first use, a periodic status resync and
 * drag effects all act on the same tree nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using BelreRio;
using SelnoRex_Custom_Class;
using Plug_Ins;
using System.Web.UI;
using System.Web;
using BririTo;
namespace SelnoRex
{
    public partial class MainHome : ObvoNo.SelnoRex_CysabexWindows
    {
        #region 用户头像，形像和个人信息

        /// <summary>
        /// Deletes the three cached avatar variants with suffixes -1, -2 and -3. A missing file is
        /// not an error for File.Delete. Any other failure is swallowed, and because one try covers
        /// all three deletes, a throw on one leaves the later files in place.
        /// </summary>
        public void UserIconClearLocal(String userid)
        {
            try
            {
                File.Delete(ClientStaticDataClass.GetUserIconFolder + "\\" + userid + "-1.jpg");
                File.Delete(ClientStaticDataClass.GetUserIconFolder + "\\" + userid + "-2.jpg");
                File.Delete(ClientStaticDataClass.GetUserIconFolder + "\\" + userid + "-3.jpg");
            }
            catch
            { }
        }

        /// <summary>
        /// Fetches the avatar bytes for the node's user number from the server and hands them to
        /// UserIconSaveToLocal. A null reply leaves the cache untouched, and exceptions are written
        /// to the log rather than raised.
        /// </summary>
        public void GetRemoteUserIcon(CysabexUserTreeNode stntemp)
        {
            try
            {
                Byte[] userIcon = ClientServerDataClass.ClientGetUserIcon(stntemp._UserNo);
                if (userIcon != null)
                {
                    UserIconSaveToLocal(stntemp._UserNo, userIcon);
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("获取服务器端用户头像异常:" + err.ToString());
            }
        }

        //获取远端用户形像
        public void GetRemoteUserPhoto(CysabexUserTreeNode stntemp)
        {
            // The node overload only forwards the node's user number, so both entry points share
            // one fetch-and-save path.
            GetRemoteUserPhoto(stntemp._UserNo);
        }
        /// <summary>
        /// Same flow as GetRemoteUserIcon but for the larger photo. A null reply writes nothing,
        /// and failures here are swallowed without a log entry.
        /// </summary>
        public void GetRemoteUserPhoto(String userno)
        {
            try
            {
                Byte[] userPhoto = ClientServerDataClass.ClientGetUserPhoto(userno);
                if (userPhoto != null)
                {
                    UserPhotoSaveToLocal(userno, userPhoto);
                }
            }
            catch
            {

            }
        }

        //保存用户形像到本地
        public void UserPhotoSaveToLocal(String userid, Byte[] bytes)
        {
            try
            {
                // The photo sits beside the avatar files as "<userid>-Photo.jpg".
                // UserPhoteClearLocal and UserPhotoLoadLocal build the same name, so all three
                // must change together.
                string sPath = ClientStaticDataClass.GetUserIconFolder + "\\";
                Image img = CysabexImageClass.ByteToImage(bytes);
                // Bytes that do not decode into an image end the call here, so an earlier cached
                // photo survives a bad download.
                if (img == null)
                {
                    return;
                }

                // The old file is removed before the save so the new image replaces it rather than
                // failing on an existing file.
                File.Delete(sPath + userid + "-Photo.jpg");//先删除老的
                img.Save(sPath + userid + "-Photo.jpg");//写入硬盘
                img.Dispose();

            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("保存为本地用户形像异常(" + userid + "):" + err.ToString());
            }
        }

        // 清除本地用户形像
        public void UserPhoteClearLocal(String userid)
        {
            try
            {
                // Uses the same "<userid>-Photo.jpg" name as the save and load methods. An absent
                // file is not an error, and any other failure is ignored.
                File.Delete(ClientStaticDataClass.GetUserIconFolder + "\\" + userid + "-Photo.jpg");
            }
            catch
            { }
        }

        /// <summary>
        /// 载入本地用户形像
        /// </summary>
        /// <param name="userid"></param>
        public Image UserPhotoLoadLocal(String userid)
        {
            // Declared outside the try so the stream can still be closed after a failure partway
            // through.
            MemoryStream ms = null;
            try
            {
                String sPath = ClientStaticDataClass.GetUserIconFolder + "\\" + userid + "-Photo.jpg";
                // A missing file gives null, the same result as an unreadable or undecodable one,
                // so callers only need one null check.
                if (!File.Exists(sPath))
                {
                    return null;
                }
                FileStream fs = null;
                Byte[] bytes = null;
                try
                {
                    // The whole file is read into one buffer sized from its length. If opening
                    // fails, bytes stays null and the method returns null below.
                    fs = new FileStream(sPath, FileMode.Open, FileAccess.Read);
                    bytes = new Byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                }
                catch { }

                // The file is closed before decoding, so the image depends only on the in-memory
                // copy. The photo file stays free for UserPhotoSaveToLocal to delete and rewrite.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }

                if (bytes == null)
                {
                    return null;
                }
                // On success the memory stream is left open, because an image created from a
                // stream keeps reading from it. The caller owns the returned image.
                ms = new MemoryStream(bytes);
                ms.Position = 0;
                return Bitmap.FromStream(ms);
            }
            catch
            {

            }
            // Only reached after an exception, since every success path returns above. It releases
            // the buffer stream if one was made.
            try
            {
                if (ms != null)
                {
                    ms.Close(); ms.Dispose();
                }
            }
            catch { }
            return null;
        }
        #endregion

        //用户列表节点点击
        #region  用户列表节点点击
        private void TreeFriendList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // With several nodes selected, the click is ignored so the multi-selection is not
                // collapsed to one node. The double-click handler relies on this too, because
                // SelectedNode is then not updated.
                if (TreeFriendList.CysabexSelectedNodes.Count > 1)
                {
                    return;
                }
                // The selected image is set equal to the normal image, so selecting a contact does
                // not swap its status picture.
                e.Node.SelectedImageKey = e.Node.ImageKey;
                TreeFriendList.SelectedNode = e.Node;
                // TempSelectNode is recorded before the button check, so right-clicks update it as
                // well as left-clicks.
                TempSelectNode = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                // A left click on any node with children toggles it, so groups open and close with
                // a single click.
                if (e.Node.Nodes.Count > 0)
                {
                    if (e.Node.IsExpanded)
                    {
                        e.Node.Collapse();
                    }
                    else
                    {
                        e.Node.Expand();
                    }
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("联系人节点操作异常:" + err.ToString());
            }
        }

        private void TreeFriendList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                // Nothing opens while the server is offline.
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                // A double-click only acts on the node the single-click handler actually selected.
                // It is therefore ignored during multi-selection.
                if (TreeFriendList.SelectedNode != e.Node)
                {
                    return;
                }
                if (e.Node.Name == ClientStaticDataClass.UserNo)
                {
                    //这是打开自己的个人信息界面
                    this.ShowUserInfoWindows(ClientStaticDataClass.UserNode);
                    return;
                }
                CysabexUserTreeNode utn = e.Node as CysabexUserTreeNode;
                if (utn == null)
                {
                    return;
                }
                // Only user nodes, tree type 1, open a message window; group nodes fall out here.
                if (utn._TreeType != 1)
                {
                    return;
                }
                OpenUserMsgForm(utn);
            }
            catch
            {
            }
        }
        #endregion
        #region 设置用户状态
        private void SetUserOnlineState(Object sns)
        {
            try
            {
                //如果传入的是对象
                SetUserOnlineState_Fun((Object)(SelnoRex_Msg_Sturct)sns);
            }
            catch
            {

            }
        }

        private void SetUserOnlineState_Fun(Object obj)
        {
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                //这里的detail是数字字符串
                String detail = Encoding.UTF8.GetString(sns.Detail);
                int UserOnline = 0;
                try
                {
                    UserOnline = int.Parse(detail);
                }
                catch
                { }
                // Value 6 is turned into 3 before anything else sees it, so every consumer below
                // receives 3 for it.
                if (UserOnline == 6)//优化检测,6不作处理
                {
                    UserOnline = 3;
                }
                // The local work-group list is updated first. The tree node, recent-contacts icon
                // and work-group view then follow from the same number.
                ClientServerDataClass.ClientGetWorkGroupUserList_SetUserOnline(sns.UserNo, UserOnline);//更新本地用户列表
                SetUserOnlineState_Fun(sns.UserNo, UserOnline);
                LastLinkUserSetIcon(sns.UserNo, UserOnline);
                WorkGroupUserOnlineSet(sns.UserNo, UserOnline);
                try
                {
                    // The plug-in panel treats only 1 and 2 as online. For example, 3, a 6 turned
                    // into 3, 0 or any other value all take the offline call.
                    if (UserOnline > 0 && UserOnline < 3)
                    {
                        panl_plugins._Set_Plus_User_OnLine(sns.UserNo, UserOnline.ToString(), "");
                    }
                    else
                    {
                        panl_plugins._Set_Plus_User_OutLine(sns.UserNo);
                    }
                }
                catch { }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("用户在线信息产生变化12:" + err.ToString());
            }
        }

        private void SetUserOnlineState_Fun(String userno, int useronline)
        {
            try
            {
                // Tree type 1 limits the search to user nodes. A user not present in the tree
                // changes nothing here, although the local list was already updated by the caller.
                CysabexUserTreeNode findtn = FindTreeNode(userno, 1); //找到用户节点
                if (findtn == null)
                {
                    return;
                }
                // The int is cast to the enum without a range check, so unknown numbers become
                // unnamed enum values.
                SetUserOnlineState_FunPro(findtn, (UserOnlineState)useronline);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("用户在线信息产生变化(" + userno + "):" + err.ToString());
            }
        }

        private void SetUserOnlineState_FunPro(CysabexUserTreeNode stn, UserOnlineState useronline)
        {
            try
            {
                // The lock serialises status changes that may arrive from several threads, so two
                // updates cannot interleave their icon change and re-sort.
                lock (objSetUserOnlineState_FunPro)
                {
                    if (stn == null)
                    {
                        return;
                    }
                    // An unchanged state returns before any redraw, notification or re-sort.
                    // Repeated identical status messages are therefore cheap and never notify
                    // twice.
                    if (stn._UserOnline == useronline)
                    {
                        return;
                    }
                    stn._UserOnline = useronline;
                    // SetUserIcon must run before the form-icon line below, which reads the
                    // ImageKey this call sets.
                    SetUserIcon(stn); //更新显示图片
                    #region 用户上线时弹出提示
                    try
                    {
                        // Every window belonging to this contact gets a thumbnail of the new
                        // status image as its icon.
                        stn.SetFormIcon(CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images[stn.ImageKey]));
                        // The notification fires only on a change into Online and only when the
                        // contact's prompt flag is set. Its text is the node text with a fixed
                        // suffix.
                        if (stn._UserOnline == UserOnlineState.Online && stn._OnlinePrompt == true)
                        {
                            OpenUserTsMidiForm_Fun(5, stn, stn.Text + "\u4e0a\u7ebf");
                        }
                    }
                    catch (Exception err)
                    {
                        ClientStaticDataClass.LogWrite("设置用户相关窗体图标异常:" + err.ToString());
                    }
                    #endregion
                    CysabexUserTreeNode gtn = stn.Parent as CysabexUserTreeNode;
                    // A user whose parent is not a CysabexUserTreeNode is logged and left
                    // unsorted. OnUserUpdate is also skipped, because the return leaves the whole
                    // method.
                    if (gtn == null)
                    {
                        ClientStaticDataClass.LogWrite("用户排序未找到上层节点");
                        return;
                    }
                    // The node is re-sorted first and the group's count label refreshed after,
                    // both still inside the lock.
                    SetUserSortPro(stn); //更新用户排序
                    SetFriendNumCount(gtn);//更新组信息
                }
                // Raised outside the lock, and only after the state really changed.
                this.OnUserUpdate(stn);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("用户在线信息产生变化:" + err.ToString());
            }
        }

        /// <summary>
        /// 1，用户排序,按分组排序
        /// </summary>
        private void SetUserSort(CysabexUserTreeNode gtn)
        {
            try
            {
                // Calls from another thread are re-run on the UI thread, and this thread waits for
                // them to finish before returning.
                if (this.InvokeRequired)
                {
                    IAsyncResult result = this.BeginInvoke(new MyTreeNodeFun(SetUserSort), gtn);
                    this.EndInvoke(result);
                    return;
                }
            }
            catch { }
            try
            {
                // With fewer than two children there is nothing to reorder.
                if (gtn.Nodes.Count < 2)
                {
                    return;
                }
                // Remembers the selected child so the selection can be restored after the
                // Remove/Insert moves below.
                CysabexUserTreeNode seltn = null;
                // dt1 collects online-like contacts: Online, Busy, Web and Mobile. dt2 collects
                // None and Hide. States not named in the switch land in neither table and are
                // never moved.
                DataTable dt1 = new DataTable();//用户列表,在线的
                dt1.Columns.Add("UserNo");
                dt1.Columns.Add("UserTName");
                // Without a type the column is a string, so the view orders levels as text; for
                // example "10" sorts before "9".
                dt1.Columns.Add("UserLevel");
                dt1.Columns.Add("UserNode", typeof(CysabexUserTreeNode));

                DataTable dt2 = dt1.Clone(); //非在线的
                bool ismynode = false;
                // userListObj is the same lock SetUserSortPro takes, so a full sort and a
                // single-node sort cannot reorder the group at once.
                lock (userListObj)
                {
                    int i = 0;
                    // Every child is cast to CysabexUserTreeNode by the foreach, so the group may
                    // hold only that node type.
                    foreach (CysabexUserTreeNode stn in gtn.Nodes)
                    {
                        if (stn.IsSelected)
                        {
                            seltn = stn;
                        }
                        if (stn._TreeType == 1)
                        {
                            // The own node goes into neither table. It is pinned separately just
                            // ahead of the contacts.
                            if (stn._UserNo == ClientStaticDataClass.UserNo)
                            {
                                ismynode = true;
                                continue;
                            }
                            DataRow dr = null;
                            switch (stn._UserOnline)
                            {
                                case UserOnlineState.None://不在线的
                                    dr = dt2.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt2.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Online://在线的
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Busy://忙碌
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Hide://离开
                                    dr = dt2.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt2.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Web:
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Mobile:
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                            }
                        }
                        else
                        {
                            // i counts children that are not users, such as subgroups. User
                            // placement starts after that many slots.
                            i++;
                        }
                    }
                    if (ismynode == true)
                    {
                        //将自己的节点置顶
                        try
                        {
                            // The own node goes to slot i and i moves past it. For example, with
                            // two subgroups the own node lands at index 2 and the first online
                            // contact at 3.
                            if (ClientStaticDataClass.UserNode.Index != i)
                            {
                                gtn.Nodes.Remove(ClientStaticDataClass.UserNode);
                                gtn.Nodes.Insert(i, ClientStaticDataClass.UserNode);
                            }
                            i++;
                        }
                        catch
                        { }
                    }
                    // Both lists are ordered by level and then by display text.
                    dt1.DefaultView.Sort = "UserLevel,UserTName";
                    dt2.DefaultView.Sort = "UserLevel,UserTName";
                    // Nodes are moved only when their index differs from the target. For example,
                    // with i = 1 and three online rows, they fill indexes 1 to 3, and offline
                    // contacts start at temp = 4.
                    for (int j = 0; j < dt1.DefaultView.Count; j++)//对在线用户重新排序
                    {
                        CysabexUserTreeNode findstn = dt1.DefaultView[j]["UserNode"] as CysabexUserTreeNode;
                        if (findstn.Index != j + i)
                        {
                            gtn.Nodes.Remove(findstn);
                            gtn.Nodes.Insert(j + i, findstn);
                        }
                    }
                    int temp = i + dt1.DefaultView.Count;
                    for (int j = 0; j < dt2.DefaultView.Count; j++)
                    {
                        CysabexUserTreeNode findstn = dt2.DefaultView[j]["UserNode"] as CysabexUserTreeNode;
                        if (findstn.Index != j + temp)
                        {
                            gtn.Nodes.Remove(findstn);
                            gtn.Nodes.Insert(j + temp, findstn);
                        }
                    }
                    try
                    {
                        // Restores the selection that the removals may have shifted.
                        if (seltn != null)
                        {
                            seltn.TreeView.SelectedNode = seltn;
                        }
                    }
                    catch
                    { }
                }
                dt1.Dispose();
                dt2.Dispose();
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("设置用户排序:" + err.ToString());
            }
        }


        private void SetUserSortPro(CysabexUserTreeNode Utn)
        {
            // Uses the blocking Invoke, so the caller on a worker thread waits until the node has
            // been moved on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MyTreeNodeFun(SetUserSortPro), Utn);
                return;
            }
            try
            {
                // The parent is assumed to be a CysabexUserTreeNode. SetUserOnlineState_FunPro
                // checks this before calling.
                CysabexUserTreeNode gtn = Utn.Parent as CysabexUserTreeNode;
                if (gtn.Nodes.Count < 2)
                {
                    return;
                }
                CysabexUserTreeNode seltn = null;
                DataTable dt1 = new DataTable();//用户列表,在线的
                dt1.Columns.Add("UserNo");
                dt1.Columns.Add("UserTName");
                dt1.Columns.Add("UserLevel");
                dt1.Columns.Add("UserNode", typeof(CysabexUserTreeNode));

                DataTable dt2 = dt1.Clone(); //非在线的
                bool ismynode = false;
                // Builds the same online and offline tables as SetUserSort, but moves only Utn.
                // The other contacts are taken as already in order.
                lock (userListObj)
                {
                    int i = 0;
                    foreach (CysabexUserTreeNode stn in gtn.Nodes)
                    {
                        if (stn.IsSelected)
                        {
                            seltn = stn;
                        }
                        if (stn._TreeType == 1)
                        {
                            if (stn._UserNo == ClientStaticDataClass.UserNo)
                            {
                                ismynode = true;
                                continue;
                            }
                            DataRow dr = null;
                            switch (stn._UserOnline)
                            {
                                case UserOnlineState.None://不在线的
                                    dr = dt2.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt2.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Online://在线的
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Busy://忙碌
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Hide://离开
                                    dr = dt2.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt2.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Web:
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                                case UserOnlineState.Mobile:
                                    dr = dt1.NewRow();
                                    dr["UserNo"] = stn.Name;
                                    dr["UserTName"] = stn.Text;
                                    dr["UserLevel"] = stn._UserLevel;
                                    dr["UserNode"] = stn;
                                    dt1.Rows.Add(dr);
                                    break;
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }
                    if (ismynode == true)
                    {
                        //将自己的节点置顶
                        try
                        {
                            if (ClientStaticDataClass.UserNode.Index != i)
                            {
                                gtn.Nodes.Remove(ClientStaticDataClass.UserNode);
                                gtn.Nodes.Insert(i, ClientStaticDataClass.UserNode);
                            }
                            i++;
                        }
                        catch
                        { }
                    }
                    dt1.DefaultView.Sort = "UserLevel,UserTName";
                    dt2.DefaultView.Sort = "UserLevel,UserTName";
                    for (int j = 0; j < dt1.DefaultView.Count; j++)//对在线用户重新排序
                    {
                        // The UserNo column holds the node's Name and is compared with _UserNo, so
                        // the two must be equal for Utn to be found. For example, with i = 1 and
                        // Utn ranked 2nd of the online rows, it moves to index 2.
                        if (dt1.DefaultView[j]["UserNo"].ToString() == Utn._UserNo)
                        {
                            if (Utn.Index != j + i)
                            {
                                gtn.Nodes.Remove(Utn);
                                gtn.Nodes.Insert(j + i, Utn);
                            }
                            try
                            {
                                if (seltn != null)
                                {
                                    seltn.TreeView.SelectedNode = seltn;
                                }
                            }
                            catch
                            { }
                            // The tables are disposed before each early return, because the
                            // disposal at the end of the method is skipped on these paths.
                            dt1.Dispose();
                            dt2.Dispose();
                            return;
                        }
                    }
                    int temp = i + dt1.DefaultView.Count;
                    for (int j = 0; j < dt2.DefaultView.Count; j++)
                    {
                        // An offline Utn is placed after all online rows. For example, i = 1 with
                        // three online rows and Utn first offline gives index 4.
                        if (dt2.DefaultView[j]["UserNo"].ToString() == Utn._UserNo)
                        {
                            if (Utn.Index != j + temp)
                            {
                                gtn.Nodes.Remove(Utn);
                                gtn.Nodes.Insert(j + temp, Utn);
                            }
                            try
                            {
                                if (seltn != null)
                                {
                                    seltn.TreeView.SelectedNode = seltn;
                                }
                            }
                            catch
                            { }
                            dt1.Dispose();
                            dt2.Dispose();
                            return;
                        }
                    }
                    // Reached when Utn is in neither table, such as the own node or an unlisted
                    // state. Only the selection is restored.
                    try
                    {
                        if (seltn != null)
                        {
                            seltn.TreeView.SelectedNode = seltn;
                        }
                    }
                    catch
                    { }
                }
                dt1.Dispose();
                dt2.Dispose();
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("设置用户排序:" + err.ToString());
            }
        }
        #endregion

        #region 删除联系人
        //删除联系人
        private void 删除联系人ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no node selected the menu does nothing.
                if (TreeFriendList.SelectedNode == null)
                {
                    return;
                }
                UserDeleteFrom f_UserDeleteFrom = new UserDeleteFrom();
                f_UserDeleteFrom.MT = this;
                // The dialog receives the main window, the node, its face image and a thumbnail
                // icon. The contact is removed locally only when the dialog returns OK.
                f_UserDeleteFrom.Stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                f_UserDeleteFrom.img = UsFaceList.Images[f_UserDeleteFrom.Stn.ImageKey];
                f_UserDeleteFrom.Icon = CysabexImageClass.ImageToIcon(CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images[f_UserDeleteFrom.Stn.ImageKey]));
                if (f_UserDeleteFrom.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    UserDeleteFriend(f_UserDeleteFrom.Stn);
                }
                f_UserDeleteFrom.Dispose();
            }
            catch
            {
            }
        }

        private void UserDeleteFriend(object userno)
        {
            try
            {
                // This overload takes a user number and looks up the user node, so it accepts any
                // object whose ToString is that number.
                CysabexUserTreeNode stn = FindTreeNode(userno.ToString(), 1);
                if (stn == null)
                {
                    return;
                }
                // Contacts in the blacklist group are not removed through this path.
                if (UserIsBlackUser(stn))
                {
                    return;
                }
                this.UserDeleteFriend(stn);
            }
            catch
            {

            }
        }

        private void UserDeleteFriend(CysabexUserTreeNode utn)
        {
            try
            {
                // Marshals to the UI thread and waits, since the tree may only be changed there.
                if (this.InvokeRequired)
                {
                    IAsyncResult result = this.BeginInvoke(new MyTreeNodeFun(UserDeleteFriend), utn);
                    this.EndInvoke(result);
                    return;
                }
                // The parent is captured before Remove, because Remove detaches the node and
                // clears its Parent. The contact's open windows are closed first so none outlive
                // its node.
                CysabexUserTreeNode gtn = utn.Parent as CysabexUserTreeNode;
                utn.CloseAllForm();
                utn.Remove();
                if (gtn != null)
                {
                    SetFriendNumCount(gtn);
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("用户删除联系人异常:" + err.ToString());
            }
        }
        #endregion


        //备注名称
        #region 备注名称
        private void 备注名称ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only acts when a node is selected.
                if (TreeFriendList.SelectedNode == null)
                {
                    return;
                }
                UserSetRemarkName f_UserSetRemarkName = new UserSetRemarkName();
                f_UserSetRemarkName.MT = this;
                f_UserSetRemarkName.Stn = TreeFriendList.SelectedNode as CysabexUserTreeNode;
                f_UserSetRemarkName.Icon = CysabexImageClass.ImageToIcon(CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images[f_UserSetRemarkName.Stn.ImageKey]));
                // The dialog is titled with the contact's current display text and reaches the
                // main window through MT. The contact's open windows are closed before it shows.
                f_UserSetRemarkName.Text = f_UserSetRemarkName.Stn.Text;
                f_UserSetRemarkName.Stn.CloseAllForm();
                f_UserSetRemarkName.ShowDialog();
                f_UserSetRemarkName.Dispose();
            }
            catch
            {
            }
        }
        #endregion

        #region 查找用户
        private void drpSearchUserNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored until a user number is set.
                if (ClientStaticDataClass.UserNo == null)
                {
                    return;
                }
                // Blank text tears down the search panel and its user table and shows
                // flowLayoutPanel3 again. Clearing the box is therefore how every other handler
                // closes the search.
                if (drpSearchUserNo.Text.Trim() == "")
                {
                    if (finduserform != null)
                    {
                        if (finduserform.UserDtList != null)
                        {
                            finduserform.UserDtList.Dispose();
                        }
                        finduserform.Visible = false;
                        finduserform.Dispose();
                        finduserform = null;
                    }
                    flowLayoutPanel3.Visible = true;
                    return;
                }
                // The panel is created on the first non-blank text, docked over the chat tab and
                // loaded once. Its TextChanged event is the signal that a user was picked.
                if (finduserform == null)
                {
                    finduserform = new FindFriendPanel();
                    finduserform.MT = this;
                    finduserform.Dock = DockStyle.Fill;
                    tpage聊天通讯.Controls.Add(finduserform);
                    finduserform.BringToFront();
                    finduserform.LoadUserList();
                    finduserform.TextChanged += new EventHandler(finduserform_TextChanged);
                }
                // Text over 50 characters is not searched, but the panel created above stays open.
                if (drpSearchUserNo.Text.Length > 50)
                {
                    return;
                }
                finduserform.SearchUser(drpSearchUserNo.Text.Trim());
            }
            catch { }
        }

        private void drpSearchUserNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Swallows the Enter character after KeyDown has already acted on the key.
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                }
            }
            catch { }
        }

        private void drpSearchUserNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter picks a user, and Down moves focus into the result list. Up is swallowed.
                // Escape clears the box, which through TextChanged closes the panel.
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        drpSearchUserNo_KeyDown_SelectUser();
                        break;
                    case Keys.Down:
                        e.Handled = true;
                        drpSearchUserNo_KeyDown_DownSelect();
                        break;
                    case Keys.Up:
                        e.Handled = true;
                        break;
                    case Keys.Escape:
                        e.Handled = true;
                        drpSearchUserNo_SetSpace();
                        break;

                }
            }
            catch { }
        }

        void finduserform_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (finduserform != null)
                {
                    int i = 0;
                    try
                    {
                        // The picked user's state comes from the panel as number text. A value
                        // that does not parse leaves 0.
                        i = int.Parse(finduserform._SelectUserOnline);
                    }
                    catch { }
                    // A node is built from the picked number, name and state, and its message
                    // window is opened.
                    CysabexUserTreeNode Rutn = CreateNewUserTreeNode(finduserform._SelectUserNo, finduserform._SelectUserTName, (UserOnlineState)i);
                    OpenUserMsgForm(Rutn);
                }
                // Cleared last because it disposes the panel through drpSearchUserNo_TextChanged,
                // and the panel's fields must be read before that.
                drpSearchUserNo.Text = "";

            }
            catch
            {

            }
        }

        /// <summary>
        /// 查找用户下拉项回车选择
        /// </summary>
        private void drpSearchUserNo_KeyDown_SelectUser()
        {
            try
            {
                if (finduserform != null)
                {
                    // With no results Enter does nothing.
                    if (finduserform.list_UserList.Items.Count == 0)
                    {
                        return;
                    }
                    // A single result is taken at once. Name carries the user number, Text the
                    // name and ToolTipText the state. Setting the panel's Text raises its
                    // TextChanged, which opens the chat.
                    if (finduserform.list_UserList.Items.Count == 1)
                    {
                        finduserform._SelectUserNo = finduserform.list_UserList.Items[0].Name;
                        finduserform._SelectUserTName = finduserform.list_UserList.Items[0].Text;
                        finduserform._SelectUserOnline = finduserform.list_UserList.Items[0].ToolTipText;
                        finduserform.Text = finduserform.list_UserList.Items[0].Name;
                        return;
                    }
                    // With several results the first is highlighted and focus moves to the list
                    // for the user to choose.
                    if (finduserform.list_UserList.Items.Count > 1)
                    {
                        finduserform.list_UserList.Items[0].Selected = true;
                        finduserform.list_UserList.Focus();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 查找用户输入框下移选择
        /// </summary>
        private void drpSearchUserNo_KeyDown_DownSelect()
        {
            try
            {
                if (finduserform != null)
                {
                    // Down with results highlights the first one and hands focus to the list.
                    // Without results it does nothing.
                    if (finduserform.list_UserList.Items.Count > 0)
                    {
                        finduserform.list_UserList.Items[0].Selected = true;
                        finduserform.list_UserList.Focus();
                    }
                }
            }
            catch { }
        }


        public void drpSearchUserNo_SetSpace()
        {
            try
            {
                // Clearing the text closes the search panel through drpSearchUserNo_TextChanged.
                drpSearchUserNo.Text = "";
            }
            catch { }

        }
        #endregion


        /// <summary>
        /// 获取分组下所有用户列表
        /// </summary>
        /// <param name="Gtn"></param>
        public void GetFriendGroupAllUserList(CysabexUserTreeNode Gtn, List<CysabexUserTreeNode> stnlist)
        {
            // Walks the group depth-first in tree order and appends every user node to the
            // caller's list, which is never cleared here. Nodes of other tree types are skipped.
            foreach (CysabexUserTreeNode stn in Gtn.Nodes)
            {
                switch (stn._TreeType)
                {
                    case 0://分组
                        this.GetFriendGroupAllUserList(stn, stnlist);
                        break;
                    case 1://用户
                        stnlist.Add(stn);
                        break;
                }
            }
        }
        public bool UserIsBlackUser(String userNo)
        {
            // An unknown user number finds no node, and the overload below returns false.
            CysabexUserTreeNode stn = FindTreeNode(userNo, 1);
            return UserIsBlackUser(stn);
        }

        public bool UserIsBlackUser(CysabexUserTreeNode stn)
        {
            try
            {
                if (stn == null)
                {
                    return false;
                }
                if (stn.Parent == null)
                {
                    return false;
                }
                // Only a direct child of the blacklist group counts, compared by group Name; a
                // user nested deeper is not treated as blacklisted.
                if (stn.Parent.Name == MyBlackUser.Name)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        //修正用户状态,超时后置为离线--后期改成UDP广播时用
        private void UserOnlineRevise()
        {
            try
            {
                // Skipped while the server is offline, because the local list may then be stale.
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                // Resyncs the whole tree from the local user list without any network call.
                UserOnline_Set(TreeFriendList.Nodes);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("修正用户在线状态异常:" + err.ToString());
            }
        }

        private void UserOnline_Set(TreeNodeCollection tconn)
        {
            foreach (CysabexUserTreeNode stn in tconn)
            {
                try
                {
                    //修改无鼠标穿越显示图片
                    stn.ImageKey = stn.ImageKey;
                    // The selected image follows the normal image, as in the click handler, so
                    // selection never hides the status picture.
                    stn.SelectedImageKey = stn.ImageKey;
                    // The own node is skipped only after its image keys were refreshed.
                    if (stn._UserNo == ClientStaticDataClass.UserNo)
                    {
                        continue;
                    }
                    if (stn._TreeType == 0)
                    {
                        // Groups are recursed first and recounted afterwards, so the counts
                        // reflect the states just corrected.
                        UserOnline_Set(stn.Nodes);
                        SetFriendNumCount_Pro(stn);
                    }
                    else if (stn._TreeType == 1)
                    {
                        int UserOnline = ClientServerDataClass.ClientGetWorkGroupUserList_GetUserOnline(stn._UserNo);
                        // -100 is the local list's answer for a user it does not hold, and such a
                        // node is left as it is.
                        if (UserOnline == -100)
                        {
                            continue;
                        }
                        // Only a changed state gets a new icon. Unlike the message path, this does
                        // no re-sort, no notification, no plug-in update and no OnUserUpdate.
                        if (((int)stn._UserOnline) != UserOnline)
                        {
                            stn._UserOnline = (UserOnlineState)UserOnline;
                            SetUserIcon(stn); //更新显示图片
                        }
                    }
                }
                catch
                { }
            }
        }
        #region 用户列表拖放代码

        private void TreeFriendList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only left-button drags start. The tree node itself is the drag data, offered for
                // Move.
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void TreeFriendList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // File drops arrive as "FileNameW" names. A dragged tree node is looked up by its
                // type's full name, which is the format DoDragDrop above stores it under.
                String[] str = e.Data.GetData("FileNameW") as String[];
                CysabexUserTreeNode stn = e.Data.GetData("SelnoRex.CysabexUserTreeNode") as CysabexUserTreeNode;
                try
                {
                    // If the node comes from the blacklist or recent-contacts group and is not
                    // expanded, that parent group is collapsed.
                    if (stn.Parent == MyBlackUser || stn.Parent == MyOtherLinkUser)//如果用黑名单节点或近访用户节点
                    {
                        if (!stn.IsExpanded)
                        {
                            stn.Parent.Collapse();
                        }
                    }
                }
                catch { }
                // Files take priority and show Copy. The three root groups and the own node refuse
                // a drop, and any other node shows Move.
                if (str != null)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if (stn.Name == MyFriend.Name ||
                    stn.Name == MyOtherLinkUser.Name ||
                    stn.Name == MyBlackUser.Name || stn == ClientStaticDataClass.UserNode)
                {
                    e.Effect = DragDropEffects.None;
                }
                else if (stn != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch { }
        }
        #endregion
    }
}
