/*
 * Keeps the contact tree's group totals, node images and display text in step with each user's
 * state and profile, and keeps per-user profile and avatar files on disk in step with the server.
 * A group's [online/total] label is computed from its user children and subgroups, and
 * SetFriendNumCount then walks upward so every ancestor is recounted. Profiles flow from
 * ClientServerDataClass into XML files under GetUserInfoFolder, and later reads use those files
 * rather than the server. Avatars are saved as userNo-1 to userNo-4 .jpg files and loaded into the
 * UsFaceList and UsFaceSmallList image lists under matching keys. SetUserInfos puts nodes whose
 * cache is missing or outdated on UserIconUpdateList, and UpdateUserListInfos drains that list one
 * node at a time under a lock shared with the enqueuers. GetMyInfo applies the same
 * cache-then-server steps to the own user, whose faces are also kept under GetUserFolder.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Net.Sockets;
using System.IO;
using System.Drawing;
using System.Threading;
using BririTo;
using System.Media;
using System.Data.OleDb;
using Microsoft.Win32;
using SelnoRex;
using System.Web;
using System.Management;
using System.Security.Cryptography;
using ObvoNo;

namespace SelnoRex
{
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        /// <summary>
        /// 设置分组内在线人数
        /// </summary>
        public void SetFriendNumCount(CysabexUserTreeNode gtn)
        {
            try
            {
                if (gtn == null)
                    return;

                // Both counters are reset before summing, so repeated calls recompute from the
                // children instead of accumulating. A subgroup contributes its stored totals, so
                // those must be current before the parent is counted; the upward recursion below
                // keeps ancestors current after a child changes.
                gtn._GroupUserCount = 0;
                gtn._GroupUserOnlineCount = 0;
                foreach (CysabexUserTreeNode temtn in gtn.Nodes)
                {
                    switch (temtn._TreeType)
                    {
                        // A subgroup (type 0) adds its already stored totals and is not walked
                        // again, so deep nesting adds no work at this level.
                        case 0://分组
                            gtn._GroupUserCount += temtn._GroupUserCount;
                            gtn._GroupUserOnlineCount += temtn._GroupUserOnlineCount;
                            break;
                        // A user node (type 1) adds one to the total, and adds one to the online
                        // count only for Online, Busy, Web or Mobile. None, Hide and any other
                        // state leave the online count unchanged. Example: children in the states
                        // Online, Busy and None give online 2 and total 3.
                        case 1://用户
                            gtn._GroupUserCount++;
                            switch (temtn._UserOnline)
                            {
                                case UserOnlineState.None:
                                    break;
                                case UserOnlineState.Online:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Busy:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Web:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Mobile:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                default:
                                    break;
                            }

                            break;

                        // Group-chat nodes (type 2) are skipped and add to neither count.
                        case 2://群
                            break;
                    }
                }
                // The label is rebuilt from _TempText, which holds the bare group name. For
                // example, "Sales" with 2 of 3 online becomes "Sales [2/3]". When the result
                // matches the current Text, the node is left untouched.
                string tem = gtn._TempText + " [" + gtn._GroupUserOnlineCount.ToString() + "/" + gtn._GroupUserCount.ToString() + "]";
                if (gtn.Text != tem)
                    gtn.Text = tem;

                // The group is re-sorted by SetUserSort only after its counts are in place.
                SetUserSort(gtn);

                // Recursing into the parent recounts every ancestor up to the root, so one user's
                // state change reaches all enclosing totals. A parent that is not of the tree node
                // type becomes null through the as cast, and the walk stops at the null guard.
                if (gtn.Parent != null)
                    this.SetFriendNumCount(gtn.Parent as CysabexUserTreeNode);
            }
            catch (Exception e)
            {
                // The failure is logged and swallowed, so the caller gets no signal, and the
                // counts may be left partly updated.
                ClientStaticDataClass.LogWrite("设置分组在线人数异常:" + e.ToString());
            }
        }

        /// <summary>
        /// 设置分组内在线人数，无递归
        /// </summary>
        public void SetFriendNumCount_Pro(CysabexUserTreeNode gtn)
        {
            try
            {
                if (gtn == null)
                    return;

                // Counting matches SetFriendNumCount, but there is no walk to the parent. Only
                // this node's totals and text change, and ancestors keep their previous totals
                // until they are recounted.
                gtn._GroupUserCount = 0;
                gtn._GroupUserOnlineCount = 0;

                foreach (CysabexUserTreeNode temtn in gtn.Nodes)
                {
                    switch (temtn._TreeType)
                    {
                        case 0://分组
                            gtn._GroupUserCount += temtn._GroupUserCount;
                            gtn._GroupUserOnlineCount += temtn._GroupUserOnlineCount;
                            break;
                        case 1://用户
                            gtn._GroupUserCount++;
                            switch (temtn._UserOnline)
                            {
                                case UserOnlineState.None:
                                    break;
                                case UserOnlineState.Online:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Busy:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Web:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                case UserOnlineState.Mobile:
                                    gtn._GroupUserOnlineCount++;
                                    break;
                                default:
                                    break;
                            }

                            break;

                        case 2://群
                            break;
                    }
                }

                // The label format and the change check are the same as in SetFriendNumCount.
                string tem = gtn._TempText + " [" + gtn._GroupUserOnlineCount.ToString() + "/" + gtn._GroupUserCount.ToString() + "]";
                if (gtn.Text != tem)
                    gtn.Text = tem;

                SetUserSort(gtn);
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("设置分组在线人数异常:" + e.ToString());
            }
        }

        /// <summary>
        /// 查找用户树节点
        /// </summary>
        /// <param name="type">节点类型,1:用户</param>
        public CysabexUserTreeNode FindTreeNode(string id, int type)
        {
            try
            {
                //特殊处理，查找我的节点
                if (type == 1 && id == ClientStaticDataClass.UserNo)
                {
                    // A user lookup for the own number returns the stored UserMobileNode rather
                    // than a node found in the tree. Callers that update the own entry therefore
                    // touch that node.
                    return ClientStaticDataClass.UserMobileNode;
                }

                //操作用户用丘表的锁，与用户列表数据不冲突
                lock (userListObj)
                {
                    // Find with searchAllChildren set to true matches the Name key at any depth,
                    // so a user placed in several groups yields several nodes. The first node
                    // whose _TreeType equals type is returned, which keeps a group and a user that
                    // share a key apart.
                    TreeNode[] tns = TreeFriendList.Nodes.Find(id, true);
                    foreach (TreeNode tn in tns)
                    {
                        CysabexUserTreeNode stn = tn as CysabexUserTreeNode;
                        if (stn != null && stn._TreeType == (int)type)
                        {
                            return stn;
                        }
                    }
                }
            }
            catch { }
            // A failed search and an exception thrown during the search both end here with null.
            return null;
        }

        /// <param name="name">GroupNo</param>
        public CysabexUserTreeNode CreateNewGroupTreeNode(string name, string text, string ShowText, int sort)
        {
            // Group nodes get _TreeType 0 and the shared Group image. The name is the key that
            // FindTreeNode matches, _TempText keeps the bare label that the counters append to,
            // and ShowText is only the initial display until the first recount.
            CysabexUserTreeNode gtn = new CysabexUserTreeNode()
            {
                MT = this,
                Name = name,
                _GroupSort = sort,
                _TreeType = 0,
                ImageKey = "Group"
            };

            // SelectedImageKey copies ImageKey, so the icon stays the same when the node is
            // selected.
            gtn.SelectedImageKey = gtn.ImageKey;
            gtn._TempText = text;
            gtn.Text = ShowText;
            return gtn;
        }

        /// <summary>
        /// 创建一个新的用户树形节点
        /// </summary>
        public CysabexUserTreeNode CreateNewUserTreeNode(string name, string text, UserOnlineState useronline)
        {
            // Name and _UserNo both take the user number so that FindTreeNode can find the node by
            // it. This overload fixes _TreeType at 1.
            CysabexUserTreeNode utn = new CysabexUserTreeNode();
            utn.MT = this;
            utn.Name = name;
            utn._UserNo = name;
            utn._UserTName = text;
            utn._TreeType = 1;
            utn._UserOnline = useronline;
            // The image key follows the online state. Online, Busy, Mobile and Web have their own
            // shared keys; None, Hide and any other value fall back to the offline key 下线.
            switch (useronline)
            {
                case UserOnlineState.Online:
                    utn.ImageKey = "在线";
                    break;
                case UserOnlineState.Busy:
                    utn.ImageKey = "正忙";
                    break;
                case UserOnlineState.Mobile:
                    utn.ImageKey = "手机";
                    break;
                case UserOnlineState.Web:
                    utn.ImageKey = "Web";
                    break;
                default:
                    utn.ImageKey = "下线";
                    break;
            }
            utn.SelectedImageKey = utn.ImageKey;

            // The display text goes through SetUserShowText, which swallows any error raised by
            // the node.
            SetUserShowText(utn, text);
            return utn;
        }

        /// <summary>
        /// 创建一个新的用户树形节点
        /// </summary>
        public CysabexUserTreeNode CreateNewUserTreeNode(string name, string text, UserOnlineState useronline, int TreeType)
        {
            // This overload matches the three-argument one, except that the caller chooses
            // _TreeType. It can therefore build nodes of other types, such as type 2, which the
            // counters skip.
            CysabexUserTreeNode utn = new CysabexUserTreeNode();
            utn.MT = this;
            utn.Name = name;
            utn._UserNo = name;
            utn._UserTName = text;
            utn._TreeType = TreeType;
            utn._UserOnline = useronline;
            switch (useronline)
            {
                case UserOnlineState.Online:
                    utn.ImageKey = "在线";
                    break;
                case UserOnlineState.Busy:
                    utn.ImageKey = "正忙";
                    break;
                case UserOnlineState.Web:
                    utn.ImageKey = "Web";
                    break;
                case UserOnlineState.Mobile:
                    utn.ImageKey = "手机";
                    break;
                default:
                    utn.ImageKey = "下线";
                    break;
            }
            utn.SelectedImageKey = utn.ImageKey;

            SetUserShowText(utn, text);
            return utn;
        }

        /// <summary>
        /// 得到当前用户的分组信息、资料信息和头像信息
        /// </summary>
        public void GetMyInfo()
        {
            try
            {
                // The local XML cache is read first. When there is no cache, the profile is
                // fetched from the server and both avatar sets are downloaded unconditionally.
                DataTable dt = GetMyLocalInfo();
                if (dt == null)
                {
                    dt = GetMyRemoteInfo();
                    GetRemoteUserIcon(ClientStaticDataClass.UserNode);
                    GetRemoteUserPhoto(ClientStaticDataClass.UserNode);
                }
                else
                {
                    // With a cached copy, the old UserIcon value is kept, and the avatars are
                    // downloaded again only when the fresh server copy differs. For example,
                    // cached icon 5 against server icon 6 triggers a download, while 5 against 5
                    // does not.
                    string iconid = dt.Rows[0]["UserIcon"].ToString();
                    DataTable remotedt = GetMyRemoteInfo();
                    if (remotedt != null)
                    {
                        dt.Dispose();
                        dt = remotedt;
                        if (dt.Rows[0]["UserIcon"].ToString() != iconid)
                        {
                            GetRemoteUserIcon(ClientStaticDataClass.UserNode);
                            GetRemoteUserPhoto(ClientStaticDataClass.UserNode);
                        }
                    }
                }
                // A failed server read with no local copy leaves dt null and ends the method here;
                // when a local copy existed, that copy is used instead.
                if (dt == null)
                    return;
                
                // UserNode and UserMobileNode receive the same name, level and detail, so both own
                // entries stay in step. int.Parse throws on an empty or non-numeric UserLevel; the
                // outer catch then skips every later step.
                ClientStaticDataClass.UserNode._UserTName = dt.Rows[0]["UserTName"].ToString();
                ClientStaticDataClass.UserMobileNode._UserTName = dt.Rows[0]["UserTName"].ToString();
                ClientStaticDataClass.UserNode._UserLevel = int.Parse(dt.Rows[0]["UserLevel"].ToString());
                ClientStaticDataClass.UserMobileNode._UserLevel = int.Parse(dt.Rows[0]["UserLevel"].ToString());
                ClientStaticDataClass.UserNode.RemarkText = dt.Rows[0]["UserDetail"].ToString();
                ClientStaticDataClass.UserMobileNode.RemarkText = dt.Rows[0]["UserDetail"].ToString();
                // UserRole has its own try, so a table without that column leaves the previous
                // role in place. An empty value defaults to "Users".
                try
                {
                    ClientStaticDataClass.UserRole = dt.Rows[0]["UserRole"].ToString();
                    if (ClientStaticDataClass.UserRole == "")
                        ClientStaticDataClass.UserRole = "Users";
                }
                catch { }
                // The level colour is applied to UserNode only. Both own nodes get their display
                // text through SetUserShowText.
                SetUserLevelShowColor(ClientStaticDataClass.UserNode);
                SetUserShowText(ClientStaticDataClass.UserNode, ClientStaticDataClass.UserNode._UserTName);
                SetUserShowText(ClientStaticDataClass.UserMobileNode, ClientStaticDataClass.UserMobileNode._UserTName);
                // The header label joins the display text just set with the user number, for
                // example "Name(1001)".
                this.LabUserName.Text = ClientStaticDataClass.UserNode.Text + "(" + ClientStaticDataClass.UserNode._UserNo + ")";
                
                //读取我的详细信息信息
                ShowUserDetail_Fun();

                //获取用户头像
                LoadUserIcon(ClientStaticDataClass.UserNode);
                // The own face comes from the state-specific file for the current status. When
                // none is found, the picture box keeps whatever image it already had.
                Image userface = GetMyUserFace();
                if (userface != null)
                    this.PicShowFace.Image = CysabexImageClass.ImageGetThumbnailImage(userface);
                // The white background is set only when the picture box has an image, whether new
                // or earlier.
                if (this.PicShowFace.Image != null)
                    this.PicShowFace.BackColor = System.Drawing.Color.White;
                this.LabUserName.Cursor = System.Windows.Forms.Cursors.Hand;
                this.PicShowFace.Cursor = System.Windows.Forms.Cursors.Hand;

                // dt is disposed only on the success path; an exception above leaves disposal to
                // the garbage collector.
                dt.Dispose();
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("获取用户数据异常:" + e.ToString());
            }
        }

        /// <summary>
        /// 获取当前用户头像
        /// </summary>
        private Image GetMyUserFace()
        {
            // The status selects a file suffix. None uses 2; Online, Web and Mobile use 1; Busy
            // and unknown states use 3. Hide takes the suffix-1 image and passes it to
            // ImageAddImage together with atew's BackgroundImage.
            switch (ClientStaticDataClass.UserOnline)
            {
                case UserOnlineState.None://离线状态
                    return GetMyUserFace_Fun(2);
                case UserOnlineState.Online://在线状态
                    return GetMyUserFace_Fun(1);
                case UserOnlineState.Busy://忙碌状态
                    return GetMyUserFace_Fun(3);
                case UserOnlineState.Hide://隐身状态
                    return CysabexImageClass.ImageAddImage(GetMyUserFace_Fun(1), _TempObjForm.atew.BackgroundImage);
                case UserOnlineState.Web:
                    return GetMyUserFace_Fun(1);
                case UserOnlineState.Mobile:
                    return GetMyUserFace_Fun(1);
                default:
                    return GetMyUserFace_Fun(3);
            }
        }

        public Image GetMyUserFace_Fun(int state_no)//获取我的头像
        {
            // The path is GetUserFolder\{UserNo}-{state_no}.jpg, the own-user files that
            // UserIconSaveToLocal writes. A missing file returns null at once.
            string iconpath = ClientStaticDataClass.GetUserFolder + @"\" + ClientStaticDataClass.UserNo + "-" + state_no.ToString() + ".jpg";
            if (!File.Exists(iconpath))
                return null;

            Image img = null;
            try
            {
                FileStream fs = null;
                byte[] by = null;
                try
                {
                    // The whole file is read into a byte array, and the file stream is closed
                    // before decoding starts.
                    fs = new FileStream(iconpath, FileMode.Open, FileAccess.Read);
                    by = new byte[fs.Length];
                    fs.Read(by, 0, by.Length);
                }
                catch { }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                // A failed open or read leaves by null, and the method returns null.
                if (by == null)
                    return null;


                MemoryStream iconMemoryStream = new MemoryStream(by);
                iconMemoryStream.Position = 0;
                // A decoding error falls to the outer catch and returns null. The decoded image is
                // passed through ImageGetThumbnailImage and then disposed, so only the returned
                // image is kept.
                Image tem = System.Drawing.Image.FromStream(iconMemoryStream);
                img = CysabexImageClass.ImageGetThumbnailImage(tem);
                tem.Dispose();
                iconMemoryStream.Close();
                iconMemoryStream.Dispose();
            }
            catch { }

            return img;
        }

        /// <summary>
        /// 得到远程的用户资料
        /// </summary>
        public DataTable GetMyRemoteInfo()
        {
            //从服务器获取我的信息
            return GetUserRemoteInfo(ClientStaticDataClass.UserNo);
        }

        /// <summary>
        /// 得到远程的用户资料
        /// </summary>
        public DataTable GetUserRemoteInfo(string userNo)
        {
            try
            {
                // A successful result is also written to GetUserInfoFolder\{userNo}.xml, the file
                // that GetMyLocalInfo and GetUserLocalData read, so each good call refreshes that
                // cache.
                string userinfopath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, userNo + ".xml");
                DataTable dt = ClientServerDataClass.ClientGetMyInfo(userNo);
                // When no table comes back, or the table has no rows, null is returned and the
                // cached file is left as it was.
                if (dt == null)
                    return null;

                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return null;
                }

                //处理工作权限字段
                try
                {
                    // Restrictions are merged only for the own number. The UserRestrict value is
                    // split on semicolons, empty pieces are skipped, and only entries not yet
                    // listed are appended; for example, "a;b;" adds a and b once each. Entries are
                    // added here but never removed.
                    if (userNo == ClientStaticDataClass.UserNo)
                    {
                        foreach (string restrict in dt.Rows[0]["UserRestrict"].ToString().Split(';'))
                        {
                            if (restrict == "")
                                continue;

                            if (!ClientStaticDataClass.UserRestrictList.Contains(restrict))
                                ClientStaticDataClass.UserRestrictList.Add(restrict);
                        }
                    }
                }
                catch { }

                // The file is written to a temp file first, so a failed write keeps the old one. The
                // schema is written with the data so that a later ReadXml into a plain DataTable can
                // rebuild the columns.
                CysabexStudioClass.CysabexTools.WriteXmlReplace(dt, userinfopath);
                return dt;
            }
            catch {} 

            // Any exception, including one from the file write, returns null even when the server
            // call succeeded.
            return null;
        }

        /// <summary>
        /// 得到本地的用户资料
        /// </summary>
        public DataTable GetMyLocalInfo()
        {
            // This reads the own cached profile written by GetUserRemoteInfo. A missing or
            // unreadable file returns null, which GetMyInfo treats as having no cache.
            string userinfopath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, ClientStaticDataClass.UserNo + ".xml");
            if (!File.Exists(userinfopath))
                return null;

            try
            {
                DataTable dt = new DataTable();
                dt.ReadXml(userinfopath);
                return dt;
            }
            catch { }

            return null;
        }

        #region 单个用户信息获取

        /// <summary>
        /// 设置用户级别颜色
        /// </summary>
        public void SetUserLevelShowColor(CysabexUserTreeNode utn)
        {
            try
            {
                //设置级别颜色
                bool doolor = false;
                // Levels 1 to 4 get red, blue, green and sienna. Any other level leaves ForeColor
                // unchanged and clears IsNewColorShow.
                switch (utn._UserLevel)
                {
                    case 1://总经理
                        doolor = true;
                        utn.ForeColor = System.Drawing.Color.Red;
                        break;
                    case 2://副总
                        doolor = true;
                        utn.ForeColor = System.Drawing.Color.Blue;
                        break;
                    case 3://经理
                        doolor = true;
                        utn.ForeColor = System.Drawing.Color.Green;
                        break;
                    case 4://主管
                        doolor = true;
                        utn.ForeColor = System.Drawing.Color.Sienna;
                        break;
                }
                // SuperShowColor is written only for coloured levels. A node moved to an
                // uncoloured level keeps its earlier SuperShowColor, with IsNewColorShow set to
                // false.
                utn.IsNewColorShow = doolor;
                if (doolor)
                    utn.SuperShowColor = utn.ForeColor;
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("设置用户级别颜色异常:" + e.ToString());
            }
        }

        /// <summary>
        /// 设置用户显示文本
        /// </summary>
        public void SetUserShowText(CysabexUserTreeNode stn, string showtext)
        {
            try
            {
                // The call is handed to the node's own SetUserShowText, and a null node or any
                // error is swallowed here.
                stn.SetUserShowText(showtext);
            }
            catch { }
        }
        #endregion

        #region 获取单个用户信息
        /// <summary>
        /// 设置用户资料信息
        /// </summary>
        public void SetUserShowInfo(CysabexUserTreeNode stn, DataTable dt)
        {
            try
            {
                if (stn == null)
                    return;
                if (dt == null)
                    return;
                if (dt.Rows.Count == 0)
                    return;
                // The displayed text prefers the FriendRemarkName column. Its try covers tables
                // without that column, and an empty remark falls back to UserTName.
                string usertname = "";

                //设置备注名称
                try
                {
                    usertname = dt.Rows[0]["FriendRemarkName"].ToString();
                }
                catch { }

                if (usertname == "")
                    usertname = dt.Rows[0]["UserTName"].ToString();
                // _UserTName keeps the real name even when a remark is displayed.
                // ModifyUserRemarkName uses it to restore the display after a remark is cleared.
                stn._UserTName = dt.Rows[0]["UserTName"].ToString();
                stn.RemarkText = dt.Rows[0]["UserDetail"].ToString();
                // UserEmail is optional in the same way, and a missing column leaves _UserEmail
                // unchanged.
                try
                {
                    stn._UserEmail = dt.Rows[0]["UserEmail"].ToString();
                }
                catch { }
                SetUserShowText(stn, usertname);
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("用户(" + stn._UserNo + ")数据异常:" + e.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 设置用户资料--本地和服务器
        /// </summary>
        public void SetUserInfos(CysabexUserTreeNode stn, string iconid)
        {
            try
            {
                //获取本地用户头像
                LoadUserIcon(stn);

                // Cached avatars are applied first so that the node shows something at once. When
                // no profile cache exists, the node is queued for the background refresh in
                // UpdateUserListInfos and the method stops.
                DataTable gnidt = GetUserLocalData(stn);
                if (gnidt == null)
                {
                    // The queue is guarded by locking on itself, the same lock UpdateUserListInfos
                    // takes. The Contains check keeps a node from being queued twice while it is
                    // still waiting.
                    lock (this.UserIconUpdateList)
                    {
                        if (!this.UserIconUpdateList.Contains(stn))
                            this.UserIconUpdateList.Enqueue(stn);
                    }
                    return;
                }
                this.SetUserShowInfo(stn, gnidt);

                // iconid is the icon value the caller holds for this user. When it differs from
                // the cached UserIcon, the node is queued so that its profile and avatars are
                // downloaded again. For example, cached 3 against current 4 queues the node, while
                // 3 against 3 does nothing more.
                if (gnidt.Rows[0]["UserIcon"].ToString() != iconid)
                {
                    gnidt.Dispose();
                    lock (this.UserIconUpdateList)
                    {
                        if (!this.UserIconUpdateList.Contains(stn))
                            this.UserIconUpdateList.Enqueue(stn);
                    }
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("读取用户头像信息出错:" + e.ToString());
            }
        }

        /// <summary>
        /// 得到本机上的指定用户数据
        /// </summary>
        public DataTable GetUserLocalData(CysabexUserTreeNode stn)
        {
            // The lookup uses _UserNo, so stn must not be null.
            return GetUserLocalData(stn._UserNo);
        }

        /// <summary>
        /// 得到本机上的指定用户数据
        /// </summary>
        public DataTable GetUserLocalData(string userNo)
        {
            // This returns the cached profile for any user number, or null when the file is
            // missing or cannot be parsed.
            string gnpath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, userNo + ".xml");
            if (!File.Exists(gnpath))
                return null;

            try
            {
                DataTable gnidt = new DataTable();
                gnidt.ReadXml(gnpath);
                return gnidt;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// 得到远程端的用户资料
        /// </summary>
        public void GetUserRemoteData(CysabexUserTreeNode stn)
        {
            GetUserRemoteData(stn._UserNo);
        }

        /// <summary>
        /// 得到远程端的用户资料
        /// </summary>
        public void GetUserRemoteData(string userNo)
        {
            try
            {
                string gnpath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, userNo + ".xml");
                //判断自己是否有当前用户的操作权限，有就可以得到数据
                DataTable gnidt = ClientServerDataClass.ClientGetFriendInfo(ClientStaticDataClass.UserNo, userNo);
                if (gnidt == null)
                    return;
                if (gnidt.Rows.Count == 0)
                {
                    gnidt.Dispose();
                    return;
                }
                //保存本机上获取的用户资料
                // Unlike GetUserRemoteInfo, nothing is returned; callers read the fresh file back
                // with GetUserLocalData, as UpdateUserListInfos does. The file is written to a temp
                // file first, so a failed write keeps the old one.
                CysabexStudioClass.CysabexTools.WriteXmlReplace(gnidt, gnpath);
                gnidt.Dispose();
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("获取用户数据异常:" + e.ToString());
            }
        }
        /// <summary>
        /// 清空本地有关用户的资料，会在获取备注时被使用
        /// </summary>
        public void ClearUserLocalData(string userNo)
        {
            try
            {
                // When no profile file exists, nothing is cleared, and the user's avatars are kept
                // as well.
                string gnpath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, userNo + ".xml");
                if (!File.Exists(gnpath))
                    return;

                try
                {
                    // A failed deletion is ignored, and the avatar clearing below still runs.
                    File.Delete(gnpath);
                }
                catch { }

                UserIconClearLocal(userNo);

                //清空用户头像数据
                UserPhoteClearLocal(userNo);
            }
            catch { }
        }

        /// <summary>
        /// 修改用户在本地的备注名称
        /// </summary>
        public bool ModifyUserRemarkName(CysabexUserTreeNode stn, string remarkname)
        {
            try
            {
                // The server is changed first. When it refuses, nothing local changes and false is
                // returned.
                if (!ClientServerDataClass.ClientModifyFriendRemarkName(ClientStaticDataClass.UserNo, stn._UserNo, remarkname))
                    return false;

                // An empty remark restores the real name from _UserTName.
                if (remarkname == "")
                    SetUserShowText(stn, stn._UserTName);
                else
                    SetUserShowText(stn, remarkname);
                
                // Once the server has accepted the change, true is returned even when there is no
                // cached profile to update.
                DataTable gnidt = GetUserLocalData(stn);
                if (stn == null)
                    return true;
                if (gnidt == null)
                    return true;
                if (gnidt.Rows.Count == 0)
                    return true;

                //替换本地的用户资料
                gnidt.Rows[0]["FriendRemarkName"] = remarkname;
                // The cached row receives the new FriendRemarkName and is rewritten with its
                // schema, so SetUserShowInfo shows the remark the next time it reads the cache.
                string gnpath = Path.Combine(ClientStaticDataClass.GetUserInfoFolder, stn._UserNo + ".xml");
                CysabexStudioClass.CysabexTools.WriteXmlReplace(gnidt, gnpath);
                gnidt.Dispose();
                return true;
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("修改本地用户备注名称:" + e.ToString());
            }
            return false;
        }

        /// <summary>
        /// 更新异步更新在线好友头像列表线程函数
        /// </summary>
        private void UpdateUserListInfos()
        {
            // IsUpdateing is tested and set under the queue lock, so only one drain runs at a
            // time. A second call returns at once while the first keeps draining, including nodes
            // queued after it started.
            lock (this.UserIconUpdateList)
            {
                if (this.IsUpdateing)
                    return;
                this.IsUpdateing = true;
            }

            while (this.UserIconUpdateList.Count > 0)
            {
                try
                {
                    // Each node waits 500 ms before its requests are made. A queue of 20 nodes
                    // therefore takes at least 10 seconds to drain.
                    Thread.Sleep(500);

                    CysabexUserTreeNode stn = null;

                    lock (this.UserIconUpdateList)
                    {
                        // Dequeue runs under the lock because SetUserInfos enqueues from other
                        // calls. The node leaves the queue before its downloads run, so it can be
                        // queued again in the meantime.
                        stn = this.UserIconUpdateList.Dequeue();
                    }

                    //防止为空
                    if (stn == null)
                        continue;

                    // The order matters. The profile, icon and photo are first fetched to local
                    // files, and LoadUserIcon and GetUserLocalData then read those files back into
                    // the image lists and the node text.
                    this.GetUserRemoteData(stn);
                    GetRemoteUserIcon(stn);
                    GetRemoteUserPhoto(stn);
                    LoadUserIcon(stn);
                    DataTable dt = GetUserLocalData(stn);
                    if (dt != null)
                        SetUserShowInfo(stn, dt);
                }
                catch { }
            }
            // Once the queue is seen empty, the flag is cleared so that the next call starts a new
            // drain.
            this.IsUpdateing = false;
        }
        #region 头像操作
        /// <summary>
        /// 本地化用户头像
        /// </summary>
        public void LoadUserIcon(CysabexUserTreeNode stn)
        {
            if (stn == null)
                return;

            try
            {
                // States 1, 2 and 3 are read from GetUserIconFolder. The user's own faces are used
                // only when all three exist; otherwise the node falls back to the shared status
                // images.
                Image onlineiconimg = GetLocalUserFace(stn._UserNo, 1);
                Image offlineiconimg = GetLocalUserFace(stn._UserNo, 2);
                Image busyiconimg = GetLocalUserFace(stn._UserNo, 3);

                if (onlineiconimg != null && offlineiconimg != null && busyiconimg != null)
                {
                    // Old entries are removed by key before the new ones are added, so earlier
                    // faces for the same user are replaced. Both the large and the small list are
                    // guarded by locking on UsFaceList.
                    lock (this.UsFaceList)
                    {
                        this.UsFaceList.Images.RemoveByKey(stn._UserNo + "-1");
                        this.UsFaceList.Images.RemoveByKey(stn._UserNo + "-2");
                        this.UsFaceList.Images.RemoveByKey(stn._UserNo + "-3");
                        this.UsFaceSmallList.Images.RemoveByKey(stn._UserNo + "-1");
                        this.UsFaceSmallList.Images.RemoveByKey(stn._UserNo + "-2");
                        this.UsFaceSmallList.Images.RemoveByKey(stn._UserNo + "-3");
                        this.UsFaceList.Images.Add(stn._UserNo + "-1", onlineiconimg);
                        this.UsFaceList.Images.Add(stn._UserNo + "-2", offlineiconimg);
                        this.UsFaceList.Images.Add(stn._UserNo + "-3", busyiconimg);
                        // The small list receives each image after another pass through
                        // ImageGetThumbnailImage.
                        this.UsFaceSmallList.Images.Add(stn._UserNo + "-1", CysabexImageClass.ImageGetThumbnailImage(onlineiconimg));
                        this.UsFaceSmallList.Images.Add(stn._UserNo + "-2", CysabexImageClass.ImageGetThumbnailImage(offlineiconimg));
                        this.UsFaceSmallList.Images.Add(stn._UserNo + "-3", CysabexImageClass.ImageGetThumbnailImage(busyiconimg));
                    }
                    // Online uses the -1 key and Busy uses -3, while None, Hide and unknown states
                    // use -2. Web and Mobile keep the shared Web and 手机 keys even when the user's
                    // own faces are loaded.
                    switch (stn._UserOnline)
                    {
                        case UserOnlineState.None://离线
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                        case UserOnlineState.Online://在线
                            stn.ImageKey = stn._UserNo + "-1";
                            break;
                        case UserOnlineState.Busy://忙碌
                            stn.ImageKey = stn._UserNo + "-3";
                            break;
                        case UserOnlineState.Hide://隐身
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                        case UserOnlineState.Web:
                            stn.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            stn.ImageKey = "手机";
                            break;
                        default:
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                    }
                }
                else
                {
                    // Without the user's own faces, the shared keys follow the same state mapping,
                    // and Hide is shown with the offline key.
                    switch (stn._UserOnline)
                    {
                        case UserOnlineState.None://离线
                            stn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Online://在线
                            stn.ImageKey = "在线";
                            break;
                        case UserOnlineState.Busy://忙碌
                            stn.ImageKey = "正忙";
                            break;
                        case UserOnlineState.Hide://隐身
                            stn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Web:
                            stn.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            stn.ImageKey = "手机";
                            break;
                        default:
                            stn.ImageKey = "下线";
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("设置用户头像异常:" + e.ToString());
            }

            try
            {
                // This runs outside the first try, so the selected image follows ImageKey even
                // after a logged failure. Its own catch covers a failure in this assignment.
                stn.SelectedImageKey = stn.ImageKey;
            }
            catch { }
        }

        /// <summary>
        /// 用户图像添加到列表
        /// </summary>
        /// <param name="img">大小48*48</param>
        /// <param name="imagKey">键值</param>
        public void UserIconAddToFaceList(Image img, string imagKey)
        {
            try
            {
                lock (this.UsFaceList)
                {
                    // Both lists receive the image under the same key after it is passed through
                    // ImageGetThumbnailImage. Any error is ignored.
                    this.UsFaceList.Images.Add(imagKey, CysabexImageClass.ImageGetThumbnailImage(img));
                    this.UsFaceSmallList.Images.Add(imagKey, CysabexImageClass.ImageGetThumbnailImage(img));
                }
            }
            catch { }
        }

        /// <summary>
        /// 设置用户头像
        /// </summary>
        public void SetUserIcon(CysabexUserTreeNode stn)
        {
            try
            {
                #region 加载新头像
                // Only the -1 key is checked. Its presence is taken to mean the user's faces are
                // loaded, since LoadUserIcon adds -1, -2 and -3 together.
                if (UsFaceList.Images.ContainsKey(stn._UserNo + "-1"))
                {
                    // The state mapping matches LoadUserIcon, but nothing is loaded from disk; the
                    // node is only pointed at existing keys after a status change.
                    switch (stn._UserOnline)
                    {
                        case UserOnlineState.None://离线
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                        case UserOnlineState.Online://在线
                            stn.ImageKey = stn._UserNo + "-1";
                            break;
                        case UserOnlineState.Busy://忙碌
                            stn.ImageKey = stn._UserNo + "-3";
                            break;
                        case UserOnlineState.Hide://隐身
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                        case UserOnlineState.Web:
                            stn.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            stn.ImageKey = "手机";
                            break;
                        default:
                            stn.ImageKey = stn._UserNo + "-2";
                            break;
                    }
                }
                else
                {
                    switch (stn._UserOnline)
                    {
                        case UserOnlineState.None://离线
                            stn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Online://在线
                            stn.ImageKey = "在线";
                            break;
                        case UserOnlineState.Busy://忙碌
                            stn.ImageKey = "正忙";
                            break;
                        case UserOnlineState.Hide://隐身
                            stn.ImageKey = "下线";
                            break;
                        case UserOnlineState.Web:
                            stn.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            stn.ImageKey = "手机";
                            break;
                        default:
                            stn.ImageKey = "下线";
                            break;
                    }
                }


                // For the own number, the header picture is also refreshed from the own face files
                // through GetMyUserFace.
                stn.SelectedImageKey = stn.ImageKey;
                if (stn._UserNo == ClientStaticDataClass.UserNo)
                {
                    //设置自己的头像
                    this.PicShowFace.Image = GetMyUserFace();
                }

                #endregion
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("设置用户头像异常:" + e.ToString());
            }
        }


        /// <summary>
        /// 用户头像保存入本地
        /// </summary>
        /// <param name="facebys">头像数据</param>
        public void UserIconSaveToLocal(string userid, byte[] facebys)
        {
            try
            {
                // Avatars received as bytes are stored per user under GetUserIconFolder as four
                // variants, with suffixes 1 to 4. GetLocalUserFace reads them back by state
                // number.
                string localfolder = ClientStaticDataClass.GetUserIconFolder + @"\";
                // Bytes that ByteToImage cannot turn into an image end the method, and nothing is
                // written.
                Image toim = CysabexImageClass.ByteToImage(facebys);
                if (toim == null)
                    return;

                Image decoded = toim;
                toim = CysabexImageClass.ImageGetThumbnailImage(toim);
                decoded.Dispose();
                Image onlineim = null;
                Image offlineim = null;
                Image messim = null;
                try
                {
                    // For the own number, a second set is written to GetUserFolder for GetMyUserFace.
                    // -1 is the plain image, -2 the ColorToWB result, and -3 the image overlaid with
                    // atew's Image.
                    if (userid == ClientStaticDataClass.UserNo)
                    {
                        //保存经过处理的用户图像
                        Image userimg = CysabexImageClass.ImageAddImage(toim, _TempObjForm.atew.Image);
                        Image userimg2 = CysabexImageClass.ColorToWB(toim);
                        try
                        {
                            toim.Save(ClientStaticDataClass.GetUserFolder + @"\" + userid + "-1.jpg");
                            userimg2.Save(ClientStaticDataClass.GetUserFolder + @"\" + userid + "-2.jpg");
                            userimg.Save(ClientStaticDataClass.GetUserFolder + @"\" + userid + "-3.jpg");
                        }
                        finally
                        {
                            if (userimg != null)
                                userimg.Dispose();
                            if (userimg2 != null)
                                userimg2.Dispose();
                        }
                    }
                    //添加水印，得到各种处理状态的图片
                    onlineim = CysabexImageClass.ImageAddImage(toim, _TempObjForm.atew.Image);
                    offlineim = CysabexImageClass.ColorToWB(toim);
                    messim = CysabexImageClass.ImageAddImage(toim, _TempObjForm.msgshow.Image);

                    // Only the atew overlay and the ColorToWB result are checked. If either is null,
                    // nothing is deleted or written and the previous files stay.
                    if (onlineim == null || offlineim == null)
                        return;

                    // The old files are deleted first, and File.Delete ignores absent files. The saved
                    // mapping is -1 for the plain image, -2 for the ColorToWB result, -3 for the atew
                    // overlay and -4 for the msgshow overlay, so the file read as busy holds the atew
                    // overlay.
                    File.Delete(localfolder + userid + "-1.jpg");
                    File.Delete(localfolder + userid + "-2.jpg");
                    File.Delete(localfolder + userid + "-3.jpg");
                    File.Delete(localfolder + userid + "-4.jpg");
                    toim.Save(localfolder + userid + "-1.jpg");
                    offlineim.Save(localfolder + userid + "-2.jpg");
                    onlineim.Save(localfolder + userid + "-3.jpg");
                    messim.Save(localfolder + userid + "-4.jpg");
                }
                finally
                {
                    //释放资源
                    if (toim != null)
                        toim.Dispose();
                    if (offlineim != null)
                        offlineim.Dispose();
                    if (onlineim != null)
                        onlineim.Dispose();
                    if (messim != null)
                        messim.Dispose();
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("获取用户头像时，产生异常:" + e.ToString());
            }
        }

        /// <summary>
        /// 得到本机用户头像图片
        /// </summary>
        /// <param name="state_no">状态键值1在线2离线3忙碌4消息</param>
        public Image GetUserIcon(string userid, int state_no)
        {
            Image img = null;
            try
            {
                // img starts as the shared 在线 image. A state number outside 1 to 4, or a failure
                // after this line, therefore returns that default instead of null.
                img = CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images["在线"]);
                // A user-specific image keyed userid-state_no takes priority. Otherwise states 1
                // to 4 map to the shared 在线, 下线, 正忙 and 消息 images. For example, user 1001 with
                // state 3 and no own faces gets the 正忙 image, passed through
                // ImageGetThumbnailImage.
                if (UsFaceList.Images.ContainsKey(userid + "-" + state_no.ToString()))
                {
                    return CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images[userid + "-" + state_no.ToString()]);
                }
                else
                {
                    switch (state_no)
                    {
                        case 1://在线
                            return CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images["在线"]);
                        case 2://离线
                            return CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images["下线"]);
                        case 3://忙碌
                            return CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images["正忙"]);
                        case 4://消息
                            return CysabexImageClass.ImageGetThumbnailImage(UsFaceList.Images["消息"]);
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("得到当前用户指指定状态的头像:" + e.ToString());
            }
            return img;
        }

        /// <summary>
        /// 得到本地的用户头像
        /// </summary>
        public Image GetLocalUserFace(string userid, int state_no)
        {
            // The path is GetUserIconFolder\{userid}-{state_no}.jpg, as written by
            // UserIconSaveToLocal. LoadUserIcon calls this method for states 1 to 3.
            string iconpath = ClientStaticDataClass.GetUserIconFolder + @"\" + userid + "-" + state_no.ToString() + ".jpg";
            if (!File.Exists(iconpath))
                return null;

            Image img = null;
            try
            {
                FileStream fs = null;
                byte[] by = null;
                try
                {
                    // The file is read fully into memory and closed before decoding, the same
                    // steps as GetMyUserFace_Fun.
                    fs = new FileStream(iconpath, FileMode.Open, FileAccess.Read);
                    by = new byte[fs.Length];
                    fs.Read(by, 0, by.Length);
                }
                catch { }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                // A failed open or read leaves by null, and null is returned.
                if (by == null)
                    return null;


                MemoryStream iconMemoryStream = new MemoryStream(by);
                iconMemoryStream.Position = 0;
                // A decoding error falls to the outer catch and returns null. Only the image
                // passed through ImageGetThumbnailImage is kept, and the decoded original is
                // disposed.
                Image tem = System.Drawing.Image.FromStream(iconMemoryStream);
                img = CysabexImageClass.ImageGetThumbnailImage(tem);
                tem.Dispose();
                iconMemoryStream.Close();
                iconMemoryStream.Dispose();
            }
            catch { }

            return img;
        }
        #endregion
    }
}
