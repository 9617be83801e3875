/*
 * Runs one meeting room window: it hosts an embedded Flash movie that talks to the media server,
 * keeps the participant table _UserPlayList bound to the grid, and relays chat and control
 * messages to the other participants through MT._SNC. Startup is a chain. Load copies and loads
 * the movie and hooks the proxy. The movie then reports "PageFinish", which runs ConnectFMS. Its
 * later "Connected" report runs StartNetmeeting, which announces this user to every other row and
 * asks the movie to play each of them. OnUserLogin adds or removes rows and hands out player
 * slots, and closing the form sends a leave notice and logs out of the room. In every row, UserId
 * decides who receives messages and UserPlayId picks the movie's player slot.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using PriteTix;
using BririTo;
using CysabexStudioClass;
using Flash.External;


using System.IO;

namespace MiviLix
{
    /// <summary>
    /// FMS语音室
    /// </summary>
    public partial class RoomNetMeetingFrom : Form, RoomInterface
    {
        #region 初始化程序
        /// <summary>
        /// Upper bound for the slot search in OnUserLogin, which tries slots 1 through 21 only.
        /// </summary>
        private int _usermaxnum = 22;
        public int _UserMaxNum
        {
            get
            {
                return _usermaxnum;
            }
        }
        /// <summary>
        /// Compared with the local user id in btn_RemoveUser_MouseClick; a removal is sent only
        /// when they match.
        /// </summary>
        private string _createuserid;
        public string _CreateUserId
        {
            set
            {
                _createuserid = value;
            }
            get
            {
                return _createuserid;
            }
        }
        private string _roomid;
        public string _RoomId
        {
            set
            {
                _roomid = value;
            }
            get
            {
                return _roomid;
            }
        }
        /// <summary>
        /// When true, Load shows the participant panel, widens panel1 and docks the movie to fill;
        /// ConnectFMS also sends the "Voice" command.
        /// </summary>
        public bool _IsVoice;
        /// <summary>
        /// Must be assigned before the movie reports "PageFinish", since ConnectFMS reads the
        /// server address and the local user from it.
        /// </summary>
        public NetmeetingMainHome MT;
        /// <summary>
        /// Read in Load for the room description, so it must be set before the form is shown.
        /// </summary>
        public RoomListViewItem _RLV;
        /// <summary>
        /// Created in LoadFlash; if that method fails, it stays null, and the callers that use it
        /// wrap the call in try blocks that discard the exception.
        /// </summary>
        Flash.External.ExternalInterfaceProxy proxy;
        /// <summary>
        /// Rows here are both the grid's data and the recipient list for every broadcast; the own
        /// user is skipped by comparing UserId.
        /// </summary>
        public System.Data.DataTable _UserPlayList;

        public RoomNetMeetingFrom()
        {
            InitializeComponent();
            // The table name must equal dataGridTableStyle1.MappingName ("_UserList"), or the grid
            // ignores the column styles that hide UserId and UserPlayId (width 0) and show only
            // UserName.
            _UserPlayList = new DataTable("_UserList");
            _UserPlayList.Columns.Add("UserId");
            _UserPlayList.Columns.Add("UserName");
            _UserPlayList.Columns.Add("UserPlayId");
        }
        #endregion

        #region 打开关闭触发事件
        /// <summary>
        /// Sends the leave notice and logs out; any exception is discarded and e.Cancel is never
        /// set, so a failed send does not keep the window open.
        /// </summary>
        private void RoomNetMeetingFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                StopNetmeeting();
            }
            catch { }
        }

        /// <summary>
        /// True while sound is on; btn_Sound_MouseClick flips it and passes the new value to the
        /// movie.
        /// </summary>
        private bool IsSound = true;


        /// <summary>
        /// Placeholder shown in the input box; txtInputMsg_Enter clears the box only while its text
        /// still equals this string.
        /// </summary>
        private string TesText = "可在此处输入信息,发送给与会人员...";
        private void RoomNetMeetingFrom_Load(object sender, EventArgs e)
        {
            if (_IsVoice)
            {
                panl_userPanl.Visible = true;
                panel1.Width = 600;
                myflashPlayer.Dock = DockStyle.Fill;
                myflashPlayer.AllowFullScreen = "true";
            }
            // Setting indents on an empty box makes them apply to the text inserted later at the
            // caret.
            showMsgInfoBox.SelectionIndent = 8;
            showMsgInfoBox.SelectionRightIndent = 8;
            txtInputMsg.SelectionIndent = 8;
            txtInputMsg.SelectionRightIndent = 8;
            txtRoomDetail.SelectionIndent = 8;
            txtRoomDetail.SelectionRightIndent = 8;

            txtInputMsg.Text = TesText;

            // _RLV is dereferenced here without a check, so it must be non-null.
            txtRoomDetail.Text = "会议室说明:\n" + _RLV._RoomDetail;

            dataUserList.DataSource = _UserPlayList;


            RecvMsg("提醒:建议参与会议人员使用耳机和麦克风进行通话，可有效消除杂音和混音。", Color.Red);

            //载入FLASH
            LoadFlash();



        }
        /// <summary>
        /// 载入FLASH
        /// </summary>
        private void LoadFlash()
        {
            try
            {
                // The movie is copied over any earlier copy on every load and then loaded from the
                // copy. If the copy or the load throws, the proxy is never created and no status
                // event will arrive.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plug_Ins", "Abet_File", "MiviLix.swf"), Path.Combine(MiviLixClass.GetSelnoRexFolder, "MiviLix.swf"), true);//加载界面
                myflashPlayer.LoadMovie(0, Path.Combine(MiviLixClass.GetSelnoRexFolder, "MiviLix.swf"));

                // The proxy wraps the player, and its event delivers the calls the movie makes
                // into this form.
                proxy = new Flash.External.ExternalInterfaceProxy(myflashPlayer);
                proxy.ExternalInterfaceCall += new ExternalInterfaceCallEventHandler(proxy_ExternalInterfaceCall);

            }

            catch
            {

            }
        }
        /// <summary>
        /// FLASH向windows发送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        object proxy_ExternalInterfaceCall(object sender, ExternalInterfaceCallEventArgs e)
        {
            try
            {
                // Only "OutputInfo" does anything, using the first argument as a status string;
                // "OutputCmd" and unknown names are ignored, and the movie always gets null back.
                switch (e.FunctionCall.FunctionName)
                {
                    case "OutputCmd":
                        break;

                    case "OutputInfo":
                        Do_OutputInfo(((object[])e.FunctionCall.Arguments)[0].ToString());
                        break;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The two statuses drive startup in order: "PageFinish" connects, "Connected" starts the
        /// meeting. Invoke runs each step on the form's thread and waits for it to finish.
        /// </summary>
        private void Do_OutputInfo(string info)
        {
            switch (info)
            {
                case "PageFinish":
                    //页面加载完毕
                    this.Invoke(new DoInvokeVoid(ConnectFMS));
                    break;

                case "Connected":
                    // Setting this makes any later "PageFinish" return early in ConnectFMS, so a
                    // reloaded page does not connect a second time.
                    isconfms = true;
                    ShowTs("语音服务器已连接.");
                    this.Invoke(new DoInvokeVoid(StartNetmeeting));
                    break;
            }
        }
        private bool isconfms = false;
        public delegate void DoInvokeVoid();
       
        /// <summary>
        /// 连接FMS
        /// </summary>
        private void ConnectFMS()
        {
            if (isconfms)
            {
                return;
            }

            try
            {
                // Commands are pipe-separated strings. The id is the form Name followed directly
                // by the user id, e.g. Name "R1" and user "u7" give "NID|R1u7". PlayUserVideo
                // builds the ids of other users the same way.
                proxy.Call("InputCommand", "NID|" + this.Name + MT._SNC._UserId);

                if (_IsVoice)
                {
                    proxy.Call("InputCommand", "Voice");
                }

                // Mode and frame-rate settings are sent before Connect so they are in place when
                // the connection opens.
                proxy.Call("InputCommand", "SendType");
                proxy.Call("InputCommand", "FPS|15");

                // RTMP on port 1935, application "CysabexMeeting" on the messenger server's host.
                proxy.Call("InputCommand", "Connect|rtmp://" + MT._ServerIP + ":1935/CysabexMeeting");

                ShowTs("正在连接语音服务器...");
            }
            catch
            {
            }
        }

        #endregion


        #region 播放与卸载播放者视频

        /// <summary>
        /// 启动网络电话
        /// </summary>
        public void StartNetmeeting()
        {
            // Announces this user ("LRM") to each participant except itself, then starts playing
            // that participant. Example: rows u1 (self) and u2 in slot 2 give one SendDate to u2
            // and "PlayUser|2|R1u2|name".
            string[] darr = new string[4];
            darr[0] = "LRM";
            darr[1] = _RoomId;
            darr[2] = MT._SNC._UserId;
            darr[3] = MT._SNC._UserName;
            for (int i = 0; i < _UserPlayList.Rows.Count; i++)
            {
                if (_UserPlayList.Rows[i]["UserId"].ToString() != MT._SNC._UserId)
                {
                    MT._SNC.SendDate(darr, CysabexSendtoType.SendToUser, _UserPlayList.Rows[i]["UserId"].ToString());
                    PlayUserVideo(_UserPlayList.Rows[i]["UserPlayId"].ToString(), _UserPlayList.Rows[i]["UserId"].ToString(), _UserPlayList.Rows[i]["UserName"].ToString());
                }
            }
        }
        /// <summary>
        /// 退出网络电话
        /// </summary>
        public void StopNetmeeting()
        {
            // Same fan-out as StartNetmeeting with "LOM" and no playback. The rows themselves stay
            // in the table; the room logout follows the notices.
            string[] darr = new string[4];
            darr[0] = "LOM";
            darr[1] = _RoomId;
            darr[2] = MT._SNC._UserId;
            darr[3] = MT._SNC._UserName;
            for (int i = 0; i < _UserPlayList.Rows.Count; i++)
            {
                if (_UserPlayList.Rows[i]["UserId"].ToString() != MT._SNC._UserId)
                {
                    MT._SNC.SendDate(darr, CysabexSendtoType.SendToUser, _UserPlayList.Rows[i]["UserId"].ToString());
                }
            }
            MT._SNCMeet.LogoutRoom(_RoomId, MT._SNC._UserId);
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="no"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        private void PlayUserVideo(string no, string userId, string userName)
        {
            try
            {
                // Pipes are stripped from the display name so it cannot add fields to the command,
                // e.g. "a|b" becomes "ab".
                proxy.Call("InputCommand", new object[] { "PlayUser|" + no.ToString() + "|" + this.Name + userId + "|" + userName.Replace("|", "") });
            }
            catch
            {
            }
        }
        /// <summary>
        /// 设置播放者的用户信息(文本)
        /// </summary>
        /// <param name="no"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        private void SetPlayUserText(string no, string userId, string userName)
        {
            try
            {
                // Sends the same PlayUser command as PlayUserVideo; OnUserLogin uses it to replace
                // a leaving user's label with "已退出".
                proxy.Call("InputCommand", new object[] { "PlayUser|" + no.ToString() + "|" + this.Name + userId + "|" + userName.Replace("|", "") });
            }
            catch
            {
            }
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="username"></param>
        /// <param name="IsLogin"></param>
        public void OnUserLogin(string userid, string username, bool IsLogin)
        {
            // Single quotes are doubled for the DataTable.Select filter expression, and null
            // becomes empty, e.g. o'n becomes o''n.
            string filterUserId = (userid ?? "").Replace("'", "''");
            if (IsLogin)
            {
                ShowTs(username + "进入会议室。");
                // A repeated login only shows the notice and keeps the existing row and slot.
                if (_UserPlayList.Select("UserId='" + filterUserId + "'").Length > 0)
                {
                    return;
                }
                System.Data.DataRow dr = _UserPlayList.NewRow();
                dr["UserId"] = userid;
                dr["UserName"] = username;
                // Takes the lowest free slot, e.g. with slots 1 and 3 in use a new user gets 2. If
                // slots 1 to 21 are all taken, UserPlayId is left unset and an empty slot string
                // reaches PlayUserVideo.
                for (int i = 1; i < _UserMaxNum; i++)
                {
                    if (_UserPlayList.Select("UserPlayId='" + i.ToString() + "'").Length == 0)
                    {
                        dr["UserPlayId"] = i.ToString();
                        break;
                    }
                }
                _UserPlayList.Rows.Add(dr);
                PlayUserVideo(dr["UserPlayId"].ToString(), dr["UserId"].ToString(), dr["UserName"].ToString());
            }
            else
            {
                // Fields are read before Delete because a deleted row's values can no longer be
                // read. AcceptChanges then drops the row from Rows, which frees its slot for the
                // next login.
                System.Data.DataRow[] _UserState = _UserPlayList.Select("UserId='" + filterUserId + "'");
                if (_UserState.Length > 0)
                {
                    SetPlayUserText(_UserState[0]["UserPlayId"].ToString(), _UserState[0]["UserId"].ToString(), "已退出");
                    ShowTs(_UserState[0]["UserName"].ToString() + "退出会议室。");
                    _UserState[0].Delete();
                    _UserPlayList.AcceptChanges();
                }
            }
        }
        #endregion

        #region 发送与接收消息

        /// <summary>
        /// Clearing the placeholder here keeps it out of sent messages; the IME switch applies to
        /// the box that raised the event.
        /// </summary>
        private void txtInputMsg_Enter(object sender, EventArgs e)
        {
            if (txtInputMsg.Text == TesText)
            {
                txtInputMsg.Text = "";
            }
            //进来后默认输入法为中文
            MiviLixStaticClass.SetIMEInput(sender);
        }

        /// <summary>
        /// Moving the selection to the end before setting SelectionColor makes the appended text
        /// take that color; the caret is then moved to the end again and scrolled into view.
        /// </summary>
        public void RecvMsg(string msg, Color msgcolor)
        {
            //聊天内容
            this.showMsgInfoBox.SelectionStart = this.showMsgInfoBox.TextLength;
            this.showMsgInfoBox.SelectionColor = msgcolor;
            showMsgInfoBox.AppendText(msg + "\n");
            showMsgInfoBox.SelectionStart = this.showMsgInfoBox.TextLength;

            this.showMsgInfoBox.ScrollToCaret();
        }

        private void txtInputMsg_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt or Shift with Enter is passed through so the box inserts a new line; plain
            // Enter, and also Ctrl+Enter, sends.
            if (e.Alt || e.Shift)
            {
                return;
            }

            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key stops the Enter from being typed into the box before it is
                // cleared.
                e.SuppressKeyPress = true;
                SendMsg();
            }
        }

        private void btn_SendMsg_Click(object sender, EventArgs e)
        {
            //发送消息
            SendMsg();
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        private void SendMsg()
        {
            // The "MSG" array carries the trimmed text as a fifth field and goes to every other
            // row. The message is then echoed locally as two lines, the sender name in light blue
            // and the text in black. Empty text is sent and echoed too.
            string[] darr = new string[5];
            darr[0] = "MSG";
            darr[1] = _RoomId;
            darr[2] = MT._SNC._UserId;
            darr[3] = MT._SNC._UserName;
            darr[4] = txtInputMsg.Text.Trim();
            for (int i = 0; i < _UserPlayList.Rows.Count; i++)
            {
                if (_UserPlayList.Rows[i]["UserId"].ToString() != MT._SNC._UserId)
                {
                    MT._SNC.SendDate(darr, CysabexSendtoType.SendToUser, _UserPlayList.Rows[i]["UserId"].ToString());
                }
            }
            RecvMsg(MT._SNC._UserName + ":", Color.FromArgb(102, 204, 255));
            RecvMsg(" " + txtInputMsg.Text.Trim(), Color.Black);
            txtInputMsg.Text = "";
            txtInputMsg.Focus();
        }

        private void showMsgInfoBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            //打开链接
            try
            {
                Uri linkUri;
                if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out linkUri)
                    && !Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + e.LinkText, UriKind.Absolute, out linkUri))
                {
                    return;
                }
                // Only http, https, ftp and mailto links are passed to the shell; anything else is
                // ignored.
                if (!IsBrowsableLink(linkUri))
                {
                    return;
                }
                System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
            }
            catch
            {
            }
        }

        private static bool IsBrowsableLink(Uri linkUri)
        {
            string scheme = linkUri.Scheme;
            return scheme == Uri.UriSchemeHttp
                || scheme == Uri.UriSchemeHttps
                || scheme == Uri.UriSchemeFtp
                || scheme == Uri.UriSchemeMailto;
        }

        /// <summary>
        /// Each notice goes both to the chat log in green and to the status label at the bottom.
        /// </summary>
        private void ShowTs(string txt)
        {
            RecvMsg("系统提示:" + txt, Color.Green);
            labTs.Text = "提示:" + txt;
        }
        #endregion

        private void btn_UserSet_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Toggles the participant panel, which Load already shows in voice mode.
            panl_userPanl.Visible = !panl_userPanl.Visible;
        }

        private void btn_Exit_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.Close();
        }

        private void btn_Sound_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    return;
                }
                // The button shows as checked while muted. bool.ToString sends "Sound|True" or
                // "Sound|False".
                IsSound = !IsSound;
                btn_Sound.CysabexChecked = !IsSound;

                proxy.Call("InputCommand", new object[] { "Sound|" + IsSound.ToString() });
            }
            catch { }

        }
        /// <summary>
        /// 用户列表选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataUserList_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // Moves the current cell to column 0 of the clicked row and selects the whole row,
                // so the highlight covers the row wherever it was clicked.
                DataGridCell c = dataUserList.CurrentCell;
                DataGridCell cell = new DataGridCell(c.RowNumber, 0);
                dataUserList.CurrentCell = cell;
                dataUserList.Select(dataUserList.CurrentCell.RowNumber);
            }
            catch
            {
            }
        }

        private void dataUserList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Column 0 is the hidden UserId column, so this reads the selected participant's
                // id.
                string UserID = dataUserList[dataUserList.CurrentCell.RowNumber, 0].ToString();
                MT._SNC.OpenUserMsgForm(UserID);
            }
            catch { }
        }

        private void btn_OpenUserMsgForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            try
            {
                string UserID = dataUserList[dataUserList.CurrentCell.RowNumber, 0].ToString();
                MT._SNC.OpenUserMsgForm(UserID);
            }
            catch { }
        }



        private void btn_RemoveUser_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            // Only the room creator may remove someone; anyone else gets a message box and nothing
            // is sent.
            if (MT._SNC._UserId != _CreateUserId)
            {
                CysabexStudioClass.Dialog.ShowMsgBox("您不是当前会议室的创建人。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                string UserID = dataUserList[dataUserList.CurrentCell.RowNumber, 0].ToString();
                // The "RRM" notice goes only to the selected user, with the fifth field left
                // empty.
                string[] as_smg = new string[5];
                as_smg[0] = "RRM";//移除
                as_smg[1] = _RoomId;
                as_smg[2] = MT._SNC._UserId;
                as_smg[3] = MT._SNC._UserName;
                as_smg[4] = "";
                MT._SNC.SendDate(as_smg, CysabexSendtoType.SendToUser, UserID);
            }
            catch { }
        }
        /// <summary>
        ///发送文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SendFile_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            try
            {
                //选择的好友ID
                string UserID = dataUserList[dataUserList.CurrentCell.RowNumber, 0].ToString();

                // The dialog is disposed on both the cancel and the OK path; the chosen path and
                // the selected user id are handed to SendFile.
                OpenFileDialog d = new OpenFileDialog();
                if (d.ShowDialog() != DialogResult.OK)
                {
                    d.Dispose();
                    return;
                }

                CysabexSendFileEventArgs e1 = new CysabexSendFileEventArgs();
                e1.ToUserID = UserID;
                e1.FilePath = d.FileName;
                d.Dispose();
                MT._SNC.SendFile(e1);
            }
            catch { }
        }



        #region RoomInterface 成员


        /// <summary>
        /// Explicit members let room code rename, close and activate the form through
        /// RoomInterface; the name also prefixes the ids sent to the movie in ConnectFMS and
        /// PlayUserVideo.
        /// </summary>
        string RoomInterface.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        void RoomInterface.Close()
        {
            this.Close();
        }

        void RoomInterface.Activate()
        {
            this.Activate();
        }

        #endregion
    }
}
