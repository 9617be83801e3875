/*
 * Shows the list of meeting rooms and keeps it in step with the other clients through the _SNC
 * client object and the _SNCMeet room service. _SNC must be assigned before the form loads,
 * because Load subscribes to its OnReceive and OnUserOnLineChange events; OnFormClosed removes
 * them again. Toolbar clicks create or delete rooms through dialogs and _SNCMeet, then broadcast a
 * four-element string array whose first element is the command ("CRM" or "DRM"), then room id,
 * user id and user name. Double-clicking opens the login dialog or a room window, and at most one
 * room window is tracked in RMF. Incoming commands are marshalled onto the UI thread with Invoke
 * and dispatched to handlers that only act when element 1 matches RMF's room id.
 */
using PriteTix;
using MiviLix_Info_Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MiviLix;
using CysabexStudioClass;
using BririTo;

namespace MiviLix
{
    /// <summary>
    /// 会议室主界面
    /// </summary>
    public partial class NetmeetingMainHome : Form
    {
        #region Parameter
        /// <summary>
        /// 网络会议客户端
        /// </summary>
        public MiviLixClass _SNC;
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string _ServerIP;
        /// <summary>
        /// 会议室管理接口
        /// </summary>
        public MiviLix_Info_Interface.MiviLix_Info_Interface _SNCMeet;
        /// <summary>
        /// The room window the user is currently in, or null. It is set when a room window is shown
        /// and cleared by _RNMF_FormClosed, and it is what limits the user to one room at a time.
        /// </summary>
        public RoomInterface RMF;
        /// <summary>
        /// Signature used with Invoke for parameterless calls such as LoadRoomList.
        /// </summary>
        public delegate void DoInvokeVoid();

        /// <summary>
        /// Signature used with Invoke for handlers that take the received string array.
        /// </summary>
        public delegate void DoReceiveFun(string[] infos);
        #endregion

        /// <summary>
        /// 初始化对象
        /// </summary>
        public NetmeetingMainHome()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates the single group at index 0; this
            // replaces the header set by the designer.
            this.listRoomList.Groups[0].Header = "网络会议系统";
        }

        /// <summary>
        /// Throws if _SNC was not assigned before the form was shown.
        /// </summary>
        private void NetmeetingMainHome_Load(object sender, EventArgs e)
        {
            // Events from _SNC reach the handlers below, which use Invoke before touching any
            // controls.
            _SNC.OnReceive += new MiviLixClass.OnReceiveHandler(this._SNC_OnReceive);
            _SNC.OnUserOnLineChange += new MiviLixClass.OnUserOnLineChangeHandler(this._SNC_OnUserOnLineChange);
        }

        /// <summary>
        /// Detaches the handlers so the closed form no longer receives _SNC events.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_SNC != null)
            {
                // Removing a newly built delegate works because delegates compare equal when their
                // target and method match.
                _SNC.OnReceive -= new MiviLixClass.OnReceiveHandler(this._SNC_OnReceive);
                _SNC.OnUserOnLineChange -= new MiviLixClass.OnUserOnLineChangeHandler(this._SNC_OnUserOnLineChange);
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Out_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks act, as in the other toolbar handlers.
            if (e.Button != MouseButtons.Left) return;
            if (RMF != null)
            {
                // Closing the room window first raises its FormClosed event, which sets RMF back
                // to null before this form closes.
                RMF.Close();
            }
            this.Close();
        }

        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Hands the clicked link text to the shell; any failure to start it is ignored.
            try { Process.Start(e.LinkText); }
            catch { }
        }

        /// <summary>
        /// Creates a room: the CreateRoom dialog does the work, and this method then tells the
        /// other clients and refreshes the list.
        /// </summary>
        private void btn_AddRoom_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Nothing happens until the room service has been set.
            if (this._SNCMeet == null) return;
            if (!_SNC._IsLogined)
            {
                Dialog.ShowMsgBox("提示:请先登录布谷鸟。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            CreateRoom cr = new CreateRoom();
            // The room id is a new GUID in "N" format, 32 hex digits with no hyphens, so it can be
            // used as a ListView item key.
            cr.Name = Guid.NewGuid().ToString("N");
            cr.MT = this;
            // Cancelling disposes the dialog and returns without broadcasting.
            if (cr.ShowDialog() != DialogResult.OK)
            {
                cr.Dispose();
                return;
            }
            string[] p = new string[4];
            p[0] = "CRM";
            p[1] = cr.Name;
            p[2] = this._SNC._UserId;
            p[3] = this._SNC._UserName;
            // Other clients receive "CRM" and reload their lists. The sender skips its own message
            // because _SNC_OnReceive compares element 2 with its user id, so it reloads directly
            // below.
            this._SNC.SendDate(p, CysabexSendtoType.SendToAll, "");
            cr.Dispose();
            LoadRoomList();
        }

        /// <summary>
        /// Deletes the selected room after asking for its password, then tells the other clients
        /// and drops the item locally.
        /// </summary>
        private void btn_DelRoom_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (_SNCMeet == null) return;
            if (!_SNC._IsLogined)
            {
                Dialog.ShowMsgBox("提示:请先登录布谷鸟。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.listRoomList.SelectedItems.Count == 0) return;
            if (this.listRoomList.SelectedItems[0].Tag == null) return;
            // Only items tagged "Room" qualify, so the "Login" entry and an empty selection are
            // ignored.
            if (this.listRoomList.SelectedItems[0].Tag.ToString() != "Room") return;
            InputPasswordForm ipf = new InputPasswordForm();
            if (ipf.ShowDialog() != DialogResult.OK)
            {
                ipf.Dispose();
                return;
            }
            string pw = ipf.password;
            ipf.Dispose();
            // The item's Name holds the room id, which is the key LoadRoomList gave it.
            bool b = _SNCMeet.DeleteRoom(this.listRoomList.SelectedItems[0].Name, pw, _SNC._UserId);
            if (b)
            {
                string[] p = new string[4];
                p[0] = "DRM";
                // The broadcast is built before the item is removed, because removing it empties
                // SelectedItems and index 0 would no longer exist.
                p[1] = this.listRoomList.SelectedItems[0].Name;
                p[2] = _SNC._UserId;
                p[3] = _SNC._UserName;
                this._SNC.SendDate(p, CysabexSendtoType.SendToAll, "");
                this.listRoomList.SelectedItems[0].Remove();
                Dialog.ShowMsgBox("会议室已删除!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Dialog.ShowMsgBox("会议室删除失败!", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Dispatches on the Tag of the selected item: "Login" opens the server login, "Room"
        /// enters that room, and any other tag is ignored.
        /// </summary>
        private void listRoomList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // This check tests _UserId for null rather than _IsLogined, which the toolbar handlers
            // use.
            if (_SNC._UserId == null)
            {
                Dialog.ShowMsgBox("提示:请先登录布谷鸟。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.listRoomList.SelectedItems.Count == 0) return;
            if (this.listRoomList.SelectedItems[0].Tag == null) return;
            switch (this.listRoomList.SelectedItems[0].Tag.ToString())
            {
                case "Login":
                    this.LoginServer();
                    break;
                case "Room":
                    // The cast gives null for an item that is not a RoomListViewItem, and
                    // LoginRoom returns on null.
                    this.LoginRoom(this.listRoomList.SelectedItems[0] as RoomListViewItem);
                    break;
                default:
                    break;
            }
        }

        private void btn_Help_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            try
            {
                // If the help file is missing under the startup folder, the click does nothing.
                if (!File.Exists(Application.StartupPath + @"\Plug_Ins\Abet_File\MiviLix.CHM")) return;
                Process.Start(Application.StartupPath + @"\Plug_Ins\Abet_File\MiviLix.CHM");
            }
            catch { }
        }
        #region Function
        /// <summary>
        /// 加载会议室列表
        /// </summary>
        private void LoadRoomList()
        {
            // Merges the server's room table into the list: existing items are looked up by key
            // (RoomId), only missing ones are created, and every row's name is refreshed. Rooms
            // absent from the table are never removed here.
            DataTable rt = this._SNCMeet.GetRoomList();
            // A null table leaves the list unchanged.
            if (rt == null) return;
            for (int i = 0; i < rt.Rows.Count; i++)
            {
                // Items[string] finds an item by its Name, so a room already listed is reused
                // rather than added again.
                RoomListViewItem rlvi = this.listRoomList.Items[rt.Rows[i]["RoomId"].ToString()] as RoomListViewItem;
                if (rlvi == null)
                {
                    rlvi = new RoomListViewItem();
                    rlvi.Name = rt.Rows[i]["RoomId"].ToString();
                    rlvi.Group = this.listRoomList.Groups[0];
                    rlvi._CreateUser = rt.Rows[i]["CreateUserId"].ToString();
                    rlvi._RoomDetail = rt.Rows[i]["RoomDetail"].ToString();
                    rlvi.Tag = "Room";
                    // int.Parse throws if RoomType is not numeric. When this runs from
                    // LoginServer, that exception is caught there and the old list is restored.
                    rlvi._RoomType = int.Parse(rt.Rows[i]["RoomType"].ToString());
                    // Type 1 gets the "Class" icon and every other value gets "Room". For example,
                    // RoomId "a1" with RoomType "1" becomes an item named "a1" with ImageKey
                    // "Class".
                    switch (rlvi._RoomType)
                    {
                        case 0:
                            rlvi.ImageKey = "Room";
                            break;
                        case 1:
                            rlvi.ImageKey = "Class";
                            break;
                        default:
                            rlvi.ImageKey = "Room";
                            break;
                    }
                    ListViewItem.ListViewSubItem ls = new ListViewItem.ListViewSubItem();
                    // GetUserName returns the id unchanged, so the creator column shows the
                    // creator's user id.
                    ls.Text = this.GetUserName(rt.Rows[i]["CreateUserId"].ToString());
                    rlvi.SubItems.Add(ls);
                    this.listRoomList.Items.Add(rlvi);
                }
                // Runs for new and existing items alike, so a renamed room shows its current name.
                rlvi.Text = rt.Rows[i]["RoomName"].ToString();
            }
            rt.Dispose();
        }

        private string GetUserName(string userid)
        {
            return userid;
        }

        /// <summary>
        /// 登录服务器
        /// </summary>
        private void LoginServer()
        {
            // Snapshot of the current items, kept so a failed load can put them back.
            ListViewItem[] oldItems = null;
            try
            {
                LoginForm lf = new LoginForm();
                lf.MT = this;
                if (lf.ShowDialog() != DialogResult.OK)
                {
                    lf.Dispose();
                    return;
                }
                // Stores the server address the login dialog returned.
                this._ServerIP = lf.ServerIP;
                oldItems = new ListViewItem[this.listRoomList.Items.Count];
                this.listRoomList.Items.CopyTo(oldItems, 0);
                // After a successful reload only room items remain, so the "Login" entry is no
                // longer listed.
                this.listRoomList.Items.Clear();
                this.LoadRoomList();
            }
            catch
            {
                // oldItems is still null if the exception came before the snapshot was taken. In
                // that case the list is left alone and no message appears.
                if (oldItems != null)
                {
                    this.listRoomList.Items.Clear();
                    this.listRoomList.Items.AddRange(oldItems);
                    Dialog.ShowMsgBox("会议室列表加载失败!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// 登录会议室
        /// </summary>
        private void LoginRoom(RoomListViewItem rtn)
        {
            // Enforces one room at a time: the same room is brought to the front, and a different
            // room is refused with a message.
            if (rtn == null) return;
            if (RMF != null)
            {
                if (RMF.Name == rtn.Name) { RMF.Activate(); return; }
                Dialog.ShowMsgBox("已进入会议室!请退出当前的会议室再进行操作。");
                return;
            }
            this.LoginMeetingRoom(rtn);
        }

        #region 会议室
        /// <summary>
        /// 登录会议室
        /// </summary>
        private void LoginMeetingRoom(RoomListViewItem rtn)
        {
            // Joins a meeting room on the server, then builds its window with the other members
            // listed.
            InputPasswordForm ipf = new InputPasswordForm();
            if (ipf.ShowDialog() != DialogResult.OK)
            {
                ipf.Dispose();
                return;
            }
            string currpw = ipf.password;
            ipf.Dispose();
            // A false result means the server refused the password or the room is full. No window
            // is opened.
            bool b = this._SNCMeet.LoginRoom(_SNC._UserId, _SNC._UserName, rtn.Name, currpw);
            if (!b)
            {
                Dialog.ShowMsgBox("无法连接会议室!或会议室人员已满。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DataTable ut = this._SNCMeet.GetRoomUserList(rtn.Name);
            // Removes the user's own row. Single quotes are doubled to escape them in the
            // DataTable filter, and a null id becomes an empty string.
            DataRow[] drs = ut.Select("UserId='" + (_SNC._UserId ?? "").Replace("'", "''") + "'");
            if (drs.Length > 0) { drs[0].Delete(); ut.AcceptChanges(); }
            // If this item's window is still open, the method returns here, after the server login
            // has already been made.
            if (rtn._RNMF != null && !rtn._RNMF.IsDisposed) return;
            rtn._RNMF = new RoomNetMeetingFrom();
            rtn._RNMF.Name = rtn.Name;
            rtn._RNMF._RoomId = rtn.Name;
            rtn._RNMF._RLV = rtn;
            rtn._RNMF.Text = rtn.Text + "-网络会议系统";
            rtn._RNMF._CreateUserId = rtn._CreateUser;
            rtn._RNMF.MT = this;
            // Type 0 sets _IsVoice false and type 1 sets it true; any other type leaves the
            // window's default value.
            switch (rtn._RoomType)
            {
                case 0:    //会议室
                    rtn._RNMF._IsVoice = false;
                    break;
                case 1:    //教室
                    rtn._RNMF._IsVoice = true;
                    break;
            }
            // Play ids are numbered from 1 after the user's own row has been removed. For example,
            // members [A, me, B] become A = "1" and B = "2".
            for (int i = 0; i < ut.Rows.Count; i++)//初始化显示列表
            {
                DataRow dr = rtn._RNMF._UserPlayList.NewRow();
                dr["UserId"] = ut.Rows[i]["UserId"].ToString();
                dr["UserName"] = ut.Rows[i]["UserName"].ToString();
                dr["UserPlayId"] = (i + 1).ToString();
                rtn._RNMF._UserPlayList.Rows.Add(dr);
            }
            // The window icon comes from the same image list entry as the list item, so a room and
            // a class look different.
            Bitmap bimg = this.imageList1.Images[rtn.ImageKey] as Bitmap;
            if (bimg != null)
            {
                rtn._RNMF.Icon = CysabexStudioClass.Drawing.ImageConvert.BitmapToIcon(bimg);
            }
            // Subscribed before Show so that closing the window always clears RMF.
            rtn._RNMF.FormClosed += new FormClosedEventHandler(this._RNMF_FormClosed);
            rtn._RNMF.Show();
            // RMF is set only after the window is shown and the login has succeeded.
            this.RMF = rtn._RNMF;
            rtn._RNMF.Activate();
        }
        #endregion
        #region 教室
        /// <summary>
        /// 登录课堂教室
        /// </summary>
        private void LoginClassRoom(RoomListViewItem rtn)
        {
            // Entry is limited to the room named "CysabexDefaultClassRoom"; any other room only
            // shows a message.
            if (rtn.Name != "CysabexDefaultClassRoom")
            {
                Dialog.ShowMsgBox("当前为试用版本，只可以进入默认教室。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            InputPasswordForm ipf = new InputPasswordForm();
            if (ipf.ShowDialog() != DialogResult.OK)
            {
                ipf.Dispose();
                return;
            }
            string currpw = ipf.password;
            ipf.Dispose();
            bool b = this._SNCMeet.LoginRoom(_SNC._UserId, _SNC._UserName, rtn.Name, currpw);
            if (!b)
            {
                Dialog.ShowMsgBox("无法连接会议室!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DataTable rt = this._SNCMeet.GetRoomUserList(rtn.Name);
            // More than 22 rows counts as full. The count still includes the user's own row, and
            // LogoutRoom undoes the login that was just made.
            if (rt != null && rt.Rows.Count > 22)
            {
                this._SNCMeet.LogoutRoom(rtn.Name, _SNC._UserId);
                Dialog.ShowMsgBox("当前会议室已满。");
                return;
            }
            DataRow[] drs = rt.Select("UserId='" + (_SNC._UserId ?? "").Replace("'", "''") + "'");
            if (drs.Length > 0) { drs[0].Delete(); rt.AcceptChanges(); }//删除废数据

            // A window is created when none exists yet. The block below rebuilds it if the earlier
            // window has been disposed. A newly created window is not disposed, so the second
            // block is skipped.
            if (rtn._RNClassForm == null)
            {
                rtn._RNClassForm = new RoomNetClassMeetingForm();
                rtn._RNClassForm.Name = rtn.Name;
                rtn._RNClassForm._RoomId = rtn.Name;
                rtn._RNClassForm._RLV = rtn;
                rtn._RNClassForm.Text = rtn.Text + "-网络会议系统";
                rtn._RNClassForm._CreateUserId = rtn._CreateUser;
                rtn._RNClassForm.MT = this;
                for (int i = 0; i < rt.Rows.Count; i++)//初始化显示列表
                {
                    DataRow dr = rtn._RNClassForm._UserPlayList.NewRow();
                    dr["UserId"] = rt.Rows[i]["UserId"].ToString();
                    dr["UserName"] = rt.Rows[i]["UserName"].ToString();
                    dr["UserPlayId"] = (i + 1).ToString();
                    rtn._RNClassForm._UserPlayList.Rows.Add(dr);
                }
                Bitmap bimg = this.imageList1.Images[rtn.ImageKey] as Bitmap;
                if (bimg != null)
                {
                    // Builds the icon from an HICON created from the bitmap.
                    rtn._RNClassForm.Icon = Icon.FromHandle(bimg.GetHicon());
                }
                rtn._RNClassForm.FormClosed += new FormClosedEventHandler(this._RNMF_FormClosed);
                rtn._RNClassForm.Show();
            }
            if (rtn._RNClassForm.IsDisposed)
            {
                rtn._RNClassForm = new RoomNetClassMeetingForm();
                rtn._RNClassForm.Name = rtn.Name;
                rtn._RNClassForm._RoomId = rtn.Name;
                rtn._RNClassForm._RLV = rtn;
                rtn._RNClassForm._CreateUserId = rtn._CreateUser;
                rtn._RNClassForm.MT = this;
                for (int i = 0; i < rt.Rows.Count; i++)//初始化显示列表
                {
                    DataRow dr = rtn._RNClassForm._UserPlayList.NewRow();
                    dr["UserId"] = rt.Rows[i]["UserId"].ToString();
                    dr["UserName"] = rt.Rows[i]["UserName"].ToString();
                    dr["UserPlayId"] = (i + 1).ToString();
                    rtn._RNClassForm._UserPlayList.Rows.Add(dr);
                }
                rtn._RNClassForm.Text = rtn.Text + "-网络会议系统";
                Bitmap bimg = this.imageList1.Images[rtn.ImageKey] as Bitmap;
                if (bimg != null)
                {
                    rtn._RNClassForm.Icon = Icon.FromHandle(bimg.GetHicon());
                }
                rtn._RNClassForm.FormClosed += new FormClosedEventHandler(this._RNMF_FormClosed);
                rtn._RNClassForm.Show();
            }
            // Whether the window is new or reused, it becomes the tracked room and is brought to
            // the front.
            this.RMF = rtn._RNClassForm;
            rtn._RNClassForm.Activate();
        }
        #endregion

        /// <summary>
        /// Shared by both kinds of room window, so closing either one frees the user to enter
        /// another room.
        /// </summary>
        private void _RNMF_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.RMF = null;
        }

        /// <summary>
        /// Every online-state change is forwarded to the open room as a logout with an empty name,
        /// whatever UserState holds.
        /// </summary>
        private void _SNC_OnUserOnLineChange(string id, string UserState)
        {
            if (RMF == null) return;
            RMF.OnUserLogin(id, "", false);
        }

        #endregion

        #region SendData function

        /// <summary>
        /// 接受到插件消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SNC_OnReceive(object sender, MiviLixMsgEvents e)
        {
            // Ignores messages whose element 2, the sender's user id, is this user, so a client
            // does not react to its own broadcasts. Invoke runs each handler on the UI thread and
            // waits until it finishes.
            if (e.DataObj[2].ToString() == _SNC._UserId) return;
            switch (e.Command)
            {
                case "LRM"://用户登录会议室
                    Invoke(new DoReceiveFun(this.DoUserLoginRoom_Fun), new object[] { e.DataObj as string[] });
                    break;
                case "LOM"://用户退出会议室
                    Invoke(new DoReceiveFun(this.DoUserLogoutRoom_Fun), new object[] { e.DataObj as string[] });
                    break;
                case "MSG"://消息发送
                    Invoke(new DoReceiveFun(this.DoUserMsg_Fun), new object[] { e.DataObj as string[] });
                    break;
                case "CRM"://创建会议室
                    Invoke(new DoInvokeVoid(this.LoadRoomList));
                    break;
                case "DRM"://删除会议室
                    Invoke(new DoReceiveFun(this.DoUserDeleteRoom_Fun), new object[] { e.DataObj as string[] });
                    break;
                // "MRM" and "RRM" both go to DoRemoveUser_Fun, which closes the room window if the
                // message names the current room.
                case "MRM":
                    Invoke(new DoReceiveFun(DoRemoveUser_Fun), new object[] { e.DataObj as string[] });
                    break;
                case "RRM"://创建者删除用户
                    Invoke(new DoReceiveFun(this.DoRemoveUser_Fun), new object[] { e.DataObj as string[] });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 用户登录会议室
        /// </summary>
        /// <param name="uinfo"></param>
        private void DoUserLoginRoom_Fun(string[] uinfo)
        {
            try
            {
                // Login and logout notices only matter to the open room, so notices for other room
                // ids are dropped.
                if (uinfo == null || RMF == null) return;
                if (uinfo[1] != RMF._RoomId) return;
                RMF.OnUserLogin(uinfo[2], uinfo[3], true);
            }
            catch { }
        }

        /// <summary>
        /// 用户退出会议室
        /// </summary>
        /// <param name="uinfo"></param>
        private void DoUserLogoutRoom_Fun(string[] uinfo)
        {
            try
            {
                if (uinfo == null || RMF == null) return;
                if (uinfo[1] != RMF._RoomId) return;
                RMF.OnUserLogin(uinfo[2], uinfo[3], false);
            }
            catch { }
        }

        /// <summary>
        /// 用户删除了会议室
        /// </summary>
        /// <param name="uinfo"></param>
        private void DoUserDeleteRoom_Fun(string[] uinfo)
        {
            try
            {
                // The list item is removed by key (the room id) whether or not a room window is
                // open. The window is closed only if it shows the deleted room.
                this.listRoomList.Items.RemoveByKey(uinfo[1]);
                if (uinfo == null || RMF == null) return;
                if (uinfo[1] != RMF._RoomId) return;
                RMF.Close();
                Dialog.ShowMsgBox("当前会议室已被创建人:" + uinfo[3] + " 删除!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch { }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="uinfo"></param>
        private void DoRemoveUser_Fun(string[] uinfo)
        {
            try
            {
                if (uinfo == null || RMF == null) return;
                if (uinfo[1] != RMF._RoomId) return;
                // Closing raises FormClosed, which clears RMF.
                RMF.Close();
            }
            catch { }
        }

        /// <summary>
        /// 用户发送消息
        /// </summary>
        /// <param name="msginfo"></param>
        private void DoUserMsg_Fun(string[] msginfo)
        {
            if (msginfo == null || RMF == null) return;
            if (msginfo[1] != RMF._RoomId) return;
            // Element 3 is the sender's name, shown in blue with a colon. Element 4 is the text,
            // added after it in black.
            RMF.RecvMsg(msginfo[3] + ":", Color.FromArgb(0, 0, 255));
            RMF.RecvMsg(" " + msginfo[4], Color.Black);
        }
        #endregion
    }
}
