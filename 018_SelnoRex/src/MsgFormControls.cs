/*
 * Handles the side features of one chat window with a single contact (Stn): incoming file items,
 * server-sent commands and file-open requests, voice recording, remote assistance, voice and video
 * calls, screen shaking, message receipts, shared folders, plugin menu entries and saved quick
 * replies. Most features share one pattern: a toolbar button's CysabexChecked flag records whether
 * the feature is active, a matching panel is shown or hidden through set_panl_Right_show_control,
 * and a status line goes to ShowMsgToShowBox. Status text is Chinese by default and comes from
 * CysabexSetLanguage.GetShowString(index) for other languages. Calls that can arrive off the UI
 * thread are sent back to it with Invoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using BelreRio;
using System.Data;
using System.Web;
using System.Drawing;
using System.Net.Sockets;
using PriteTix;
using Plug_Ins;


namespace SelnoRex
{
    #region 文本类窗口类
    public partial class MsgForm : BririTo.CysabexForm.CysabexWindows
    {
        /// <summary>
        /// 加入接收文件项面板
        /// </summary>
        private void AddRecvFileItemToPan(
          string cmdid,
          string showtext,
          bool isFile,
          int count
            )
        {
            try
            {
                // The right-hand file panel is made visible before the duplicate check, so a
                // repeated cmdid still brings the panel into view.
                this.set_panl_Right_show_control(PanelSendfile_Space, true);

                // Controls[cmdid] looks up a child control by its Name; when one is found, no
                // second item is built for the same cmdid.
                if (this.PanelSendfile_Space.Controls[cmdid] != null) //已经存在了
                {
                    return;
                }
                // The new item gets the panel width minus 2 and copies the contact (Stn) and MT,
                // which it needs to receive the file on its own.
                UserRecvFileItemControl urfc = new UserRecvFileItemControl();
                urfc.Width = this.PanelSendfile_Space.Width - 2;

                urfc._SendId = cmdid;
                urfc.ShowText = showtext;
                urfc.ShowTempText = showtext;
                urfc.Stn = this.Stn;
                urfc.MT = this.MT;
                urfc._IsSendFile = isFile;
                urfc._FileCount = count;
                // urfc_OnFileRecved is hooked up before the item is added, so a receive that
                // finishes straight away still reaches this form.
                urfc.OnFileRecved += new UserRecvFileItemControl.OnFileRecvedEventArgsHandler(urfc_OnFileRecved);
                // Invoke adds the item on the UI thread, and this method may run on another
                // thread. Invoke blocks until the add completes, so the item is in the panel
                // before any automatic receive starts.
                this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), urfc);
                if (ClientStaticDataClass.AutoRecvFiles == true)
                {
                    // With AutoRecvFiles on, AutoRecvFile_fun runs on a thread-pool thread with
                    // the item as its state, so this caller does not wait for the transfer.
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(AutoRecvFile_fun), urfc);
                }
            }
            catch (Exception er)
            {
                // Any failure is only written to the log; the caller gets no exception and no
                // return value.
                ClientStaticDataClass.LogWrite("加入接收文件面板出现异常:" + er.ToString());
            }
        }

        /// <summary>
        /// 服务器命令拦截控制
        /// </summary>
        /// <param name="buttonid">命令ID</param>
        /// <param name="Command">命令参数</param>
        public void OnCysabexCommand(string buttonid, string Command)
        {
            try
            {
                // Unknown button ids fall through the switch and are ignored, and any exception is
                // swallowed, so a bad server command has no visible effect.
                switch (buttonid)
                {
                    case "ReSendFile":
                        // The command carries a path with '?' in place of '\'. For example,
                        // "D:?files?a.txt" is restored to "D:\files\a.txt" before forwarding.
                        MT.ForwardingFile(Command.Replace("?", "\\"));
                        break;
                    case "dobackMsg":
                        // Control.MousePosition is in screen coordinates. Subtracting ShowBox's
                        // screen origin gives the point relative to ShowBox. For example, an
                        // origin at (100,200) and the mouse at (150,260) opens the menu at
                        // (50,60).
                        Point tp = ShowBox.PointToScreen(new Point(0, 0));
                        // The first two menu items both get the command text as their Tag, so
                        // their click handlers can read which message was picked.
                        menu_Msg.Items[0].Tag = Command;
                        menu_Msg.Items[1].Tag = Command;
                        menu_Msg.Show(ShowBox, ((Control.MousePosition).X - tp.X), (Control.MousePosition.Y - tp.Y));
                        break;
                    case "UndoSendFile":
                        userUndoSendFile(Command);
                        break;
                    case "showMoveMsgList":
                        // Simulates a left-button press on the dropdown button so the same code as
                        // a real click opens the list.
                        toolStripDropDownButton3_MouseDown(toolStripDropDownButton3, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// 服务器打开文件功能拦截控制
        /// </summary>
        /// <param name="filepath">文件路径</param>
        public void OnCysabexOpenFiles(string filepath)
        {
            try
            {
                // The path arrives with '?' standing for '\'. It is then checked three times
                // before anything is launched.
                string path = filepath.Replace("?", "\\");
                // A relative path would resolve against the process's current directory, so only
                // rooted paths such as "C:\..." pass.
                if (!Path.IsPathRooted(path))
                {
                    return;
                }
                string fullPath = Path.GetFullPath(path);
                // After GetFullPath, a result starting with two backslashes is a UNC network path,
                // such as "\\host\share", and is refused.
                if (fullPath.StartsWith("\\\\"))
                {
                    return;
                }
                // Only an existing file or directory is launched. Process.Start opens it with the
                // shell's default handler, and a directory opens in the file browser.
                if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
                {
                    return;
                }
                System.Diagnostics.Process.Start(fullPath);
            }
            catch { }
        }

        /// <summary>
        /// 开关录音工具
        /// </summary>
        /// <param name="isOpen"></param>
        public void OpenRecordSound(bool isOpen)
        {
            try
            {
                // Callers may be on a worker thread. The call is re-issued on the UI thread
                // through Invoke, and this pass returns.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyBoolFun(OpenRecordSound), isOpen);
                    return;
                }
                // The toolbar button mirrors the requested state first.
                // _RecordSoundControls_Disposed clears it again whenever the recorder is disposed
                // by some other path.
                this.toolStripButton6.Checked = isOpen;
                if (isOpen == true)
                {
                    // One recorder control is kept at a time. A new one is built only if none
                    // exists or the previous one was disposed; a live one is just told to start a
                    // new recording.
                    if (_RecordSoundControls == null)
                    {
                        this.toolStripButton6.Checked = true;
                        _RecordSoundControls = new RecordSoundControls();
                        // The recorder is 138 pixels high and docked to the bottom of panel2.
                        // BringToFront places it at the front of panel2's z-order, which also sets
                        // its place in docking.
                        _RecordSoundControls.Height = 138;
                        _RecordSoundControls.MT = this.MT;
                        _RecordSoundControls._UserNo = this.Stn._UserNo;
                        _RecordSoundControls._Utn = this.Stn;
                        this.panel2.Controls.Add(_RecordSoundControls);
                        _RecordSoundControls.Dock = DockStyle.Bottom;
                        _RecordSoundControls.BringToFront();
                        _RecordSoundControls.Disposed += new EventHandler(_RecordSoundControls_Disposed);
                    }
                    else
                    {
                        if (this._RecordSoundControls.IsDisposed)
                        {
                            this.toolStripButton6.Checked = true;
                            _RecordSoundControls = new RecordSoundControls();
                            _RecordSoundControls.Height = 138;
                            _RecordSoundControls.MT = this.MT;
                            _RecordSoundControls._UserNo = this.Stn._UserNo;
                            _RecordSoundControls._Utn = this.Stn;
                            this.panel2.Controls.Add(_RecordSoundControls);
                            _RecordSoundControls.Dock = DockStyle.Bottom;
                            _RecordSoundControls.BringToFront();
                            _RecordSoundControls.Disposed += new EventHandler(_RecordSoundControls_Disposed);
                        }
                        else
                        {
                            // A recorder is already open, so the method reuses it rather than
                            // stacking a second control in panel2.
                            _RecordSoundControls.RecveNewRecord();
                        }

                    }
                }
                else if (_RecordSoundControls != null && (!_RecordSoundControls.IsDisposed))
                {
                    // The Disposed handler is removed before Dispose, so closing here does not run
                    // _RecordSoundControls_Disposed; the button was already unchecked above.
                    _RecordSoundControls.Disposed -= new EventHandler(_RecordSoundControls_Disposed);
                    _RecordSoundControls.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the record button whenever the recorder control is disposed, including when it
        /// closes itself.
        /// </summary>
        private void _RecordSoundControls_Disposed(object sender, EventArgs e)
        {
            this.toolStripButton6.Checked = false;
        }

        #region 发送远程协助相关代码

        private void btn_Remote_MouseClick(object sender, MouseEventArgs e)
        {
            // A checked button means a remote request or session is already running, so a second
            // click does nothing.
            if (btn_Remote.CysabexChecked == true)
            {
                return;
            }
            // The user's role must include the remote assistance right; otherwise the shared
            // refusal message box is shown.
            if (SelnoRex_UserRole_Class.GetRoleItemBoolValue("远程协助") == false)
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            string m12text = "没有可用的数据服务器...";
            string m13text = "您已发送远程协助请求...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m12text = CysabexSetLanguage.GetShowString(755);
                m13text = CysabexSetLanguage.GetShowString(756);
            }
            // SendRemoteRequest returns 0 when no data server is available and 1 when the request
            // went out. Any other value leaves the UI as it is, apart from the SetType(0) call
            // just after.
            int sft = panl_remote.SendRemoteRequest();
            panl_remote.SetType(0);
            switch (sft)
            {
                case 0:
                    ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m12text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
                    break;
                case 1:
                    ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m13text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
                    // Only a sent request marks the panel selected, checks the button and shows
                    // the panel. That blocks further clicks until the session ends or is refused.
                    panl_remote._IsSelected = true;
                    btn_Remote.CysabexChecked = true;
                    this.set_panl_Right_show_control(panl_remote, true);
                    break;
                default:
                    break;
            }
        }

        private void 远程协助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item runs the toolbar path with a synthetic left click, so the checks in
            // btn_Remote_MouseClick also apply here.
            btn_Remote_MouseClick(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }


        /// <summary>
        /// 拒绝远程协助请求
        /// </summary>
        public void RemoteRequestRefuse(string cmdid)
        {
            // The peer refused. The button is unchecked and the request panel hidden, so the user
            // can send a new request.
            btn_Remote.CysabexChecked = false;
            string m1text = "拒绝接受远程协助请求...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m1text = CysabexSetLanguage.GetShowString(757);
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m1text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            panl_remote._IsSelected = false;
            this.set_panl_Right_show_control(panl_remote, false);
        }

        /// <summary>
        /// 接收远程协助请求
        /// </summary>
        /// <param name="cmdid"></param>
        public void AcceptRemote(string cmdid, string other)
        {
            string m2text = "正在进行远程协助...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m2text = CysabexSetLanguage.GetShowString(758); ;
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m2text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            // SetType(2) switches the request panel into its running mode before StartRemote is
            // handed the extra connection data sent with the acceptance.
            panl_remote.SetType(2);
            panl_remote.StartRemote(other);

        }
        /// <summary>
        /// 远程协助关闭面板事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panl_remote_OnClose(object sender, EventArgs e)
        {
            string m3text = "远程协助已停止...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m3text = CysabexSetLanguage.GetShowString(759);
            }
            // Runs when the request panel closes itself. It returns the button and panel to idle,
            // as a refusal does, but with the stopped message.
            btn_Remote.CysabexChecked = false;
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m3text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            panl_remote._IsSelected = false;
            this.set_panl_Right_show_control(panl_remote, false);
        }

        /// <summary>
        /// 接收到远程协助切换到远程协助界面
        /// </summary>
        /// <param name="cmdid"></param>
        public void RecvRemote(string cmdid, string serverip, string port)
        {
            remoteDesktop._TempCommandID = cmdid;
            // When a mapping-port server exists, the server address sent with the command is used;
            // otherwise the client's configured ServerIp is used. RecvVoice and RecvVideo choose
            // their address the same way.
            if (ClientServerDataClass.ClientGetMappingPortServerIsExists())
            {
                remoteDesktop._TempServerIP = serverip;
            }
            else
            {
                remoteDesktop._TempServerIP = ClientStaticDataClass.ServerIp;
            }
            remoteDesktop._P2pServerIpPort = port;
            // Tag starts at 0 for an incoming request and is set to 200 by remoteDesktop_OnAccept
            // once the user accepts.
            remoteDesktop.Tag = 0;
            btn_Remote.CysabexChecked = true;
            // SetState(-1) puts the desktop panel into its incoming-request state before it is
            // shown.
            remoteDesktop.SetState(-1);
            remoteDesktop._IsSelected = true;
            this.set_panl_Right_show_control(remoteDesktop, true);
        }

        /// <summary>
        /// 远程协助客户端拒绝处理
        /// </summary>
        /// <param name="cmdid"></param>
        public void RemoteRequestClose(string cmdid)
        {
            // Closes the incoming-side desktop panel and unchecks the button.
            // remoteDesktop_OnClose also calls it, with an empty cmdid.
            string m3text = "远程协助已停止...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m3text = CysabexSetLanguage.GetShowString(759);
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m3text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            btn_Remote.CysabexChecked = false;
            remoteDesktop._IsSelected = false;
            this.set_panl_Right_show_control(remoteDesktop, false);
        }

        private void remoteDesktop_OnAccept(object sender, EventArgs e)
        {
            string m2text = "正在进行远程协助...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m2text = CysabexSetLanguage.GetShowString(758);
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m2text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            // Tag 200 marks the desktop panel as accepted, in contrast to the 0 set in RecvRemote.
            remoteDesktop.Tag = 200;
            remoteDesktop._IsSelected = true;
            this.set_panl_Right_show_control(remoteDesktop, true);
        }
        private void remoteDesktop_OnClose(object sender, EventArgs e)
        {
            // Reuses RemoteRequestClose for the message and panel hiding. The two assignments
            // after it repeat state that call has already set.
            this.RemoteRequestClose("");
            btn_Remote.CysabexChecked = false;
            remoteDesktop._IsSelected = false;
        }

        #endregion


    
        #region 用户右键菜单扩展方法

        private void LoadUserDorpMenuPlugins()
        {
            try
            {
                // The extension menu is visible only when at least one plugin has registered a
                // user menu entry. The check counts registrations, not loaded plugin instances.
                if (Plug_Ins_Controls._Plug_UserDorpMenu_List.Count > 0)
                {
                    扩展XToolStripMenuItem.Visible = true;
                }
                else
                {
                    扩展XToolStripMenuItem.Visible = false;
                }
                foreach (SelnoRex_Tools_UserDropMenu_Interface _UserDorpMenu_Interface in Plug_Ins_Controls._Plug_UserDorpMenu_List)
                {
                    // A registration is skipped when no plugin instance exists for its _ID, so no
                    // menu item is made for it.
                    SelnoRex_Tools_Interface _Plugs_Instance = Plug_Ins_Controls._Get_Plug_Ins(_UserDorpMenu_Interface._ID);
                    if (_Plugs_Instance != null)
                    {
                        ToolStripMenuItem tsm = new ToolStripMenuItem();
                        // The item's Name holds the plugin id and its Tag holds the registration;
                        // tsm_Click reads both back.
                        tsm.Name = _UserDorpMenu_Interface._ID;
                        tsm.Text = _UserDorpMenu_Interface._ShowText;
                        tsm.Image = _Plugs_Instance._Icon;
                        tsm.Tag = _UserDorpMenu_Interface;
                        tsm.Click+=new EventHandler(tsm_Click);
                        扩展XToolStripMenuItem.DropDownItems.Add(tsm);
                    }
                }
            }
            catch { }
        }


        private void tsm_Click(object sender, EventArgs e)
        {
            try
            {
                // Handles any plugin menu item built in LoadUserDorpMenuPlugins, so the sender and
                // its Tag are type-checked before use.
                ToolStripMenuItem tsm_Click = sender as ToolStripMenuItem;
                if (tsm_Click == null)
                {
                    return;
                }
                PriteTix.SelnoRex_Tools_UserDropMenu_Interface _UserDorpMenu_Interface = tsm_Click.Tag as PriteTix.SelnoRex_Tools_UserDropMenu_Interface;
                if (_UserDorpMenu_Interface == null)
                {
                    return;
                }

                SelnoRex_Tools_Interface _Plugs_Instance = Plug_Ins_Controls._Get_Plug_Ins(tsm_Click.Name);
                if (_Plugs_Instance == null)
                {
                    return;
                }
                // The plugin receives the current contact's id, display name and number through
                // the registration object before it is shown.
                _UserDorpMenu_Interface._SelectedUserId = Stn.Name;
                _UserDorpMenu_Interface._SelectedUserName = Stn._UserTName;
                _UserDorpMenu_Interface._SelectedUserNo = Stn._UserNo;
                try
                {
                    // Locally cached user data is preferred. If none exists, the data is fetched
                    // with ClientServerDataClass.ClientGetMyInfo for the same user number.
                    DataTable dt = MT.GetUserLocalData(Stn._UserNo);
                    if (dt == null)
                    {
                        dt = ClientServerDataClass.ClientGetMyInfo(Stn._UserNo);
                    }
                    _UserDorpMenu_Interface._SelectedUserData = dt;
                }
                catch { }
                _Plugs_Instance._Show();
            }
            catch { }
        }

        #endregion

        #region 发送文件

        private void btn_Sendfile_MouseClick(object sender, MouseEventArgs e)
        {

            // Opens the send-file menu just below the button: x 0, y equal to the button's height.
            menu_sendFile.Show(btn_Sendfile, 0, btn_Sendfile.Height);
        }
        #endregion

        #region 加载对话框


        private void btn_AddUser_MouseClick(object sender, MouseEventArgs e)
        {
            // The toolbar buttons reuse the matching menu item handlers, so each action has one
            // code path.
            多人通讯ToolStripMenuItem_Click(多人通讯ToolStripMenuItem, new EventArgs());
        }

        private void btn_ShowMsgDetail_MouseClick(object sender, MouseEventArgs e)
        {
            查看聊天记录ToolStripMenuItem1_Click(查看聊天记录ToolStripMenuItem1, new EventArgs());
        }
        #endregion
        #region 闪屏处理
        /// <summary>
        /// 点击后发送闪屏消息通知对方
        /// </summary>
        private void FlashScreenSend()
        {
            try
            {
                SelnoRex_Msg_Sturct CysabexMsg = new SelnoRex_Msg_Sturct();
                // Each flash message gets a new id. The "N" format gives 32 hex digits with no
                // hyphens.
                CysabexMsg.Id = Guid.NewGuid().ToString("N");
                CysabexMsg.DataHead = "FLSH";
                CysabexMsg.UserNo = ClientStaticDataClass.UserNo;
                CysabexMsg.ToUserNo = Stn._UserNo;
                // If the send fails, nothing is shown and the window does not shake.
                if (!MT.SendDataToUser(CysabexMsg, Stn))
                {
                    return;
                }
                string m7text = "您发送了一个闪屏。";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m7text = CysabexSetLanguage.GetShowString(345);
                }
                ShowMsgToShowBox(
                    m7text,
                    SelnoRex_UserMsg_Type.UserConect);
                // The shake runs on a background thread, because _windowflash sleeps for more than
                // three seconds and would freeze the UI.
                Thread t = new Thread(_windowflash);
                t.IsBackground = true;
                t.Start();
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("发送闪屏异常:" + er.ToString());
            }
        }
        /// <summary>
        /// 本地收到闪屏消息进行处理
        /// </summary>
        public void FlashScreen()
        {
            // Waits for the window to finish opening, polling every 10 ms. The loop stops after
            // 501 polls, about 5 seconds, and the message is shown even if the window is still not
            // open.
            int opencount = 0;
            while (this.IsOpended == false)
            {
                Thread.Sleep(10);
                opencount++;
                if (opencount > 500)
                {
                    break;
                }
            }
            string m6text = "您收到了一个闪屏。";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m6text = CysabexSetLanguage.GetShowString(344);
            }
            ShowMsgToShowBox(
                m6text,
                SelnoRex_UserMsg_Type.UserConect);
            Thread t = new Thread(_windowflash);
            t.IsBackground = true;
            t.Start();
        }
        /// <summary>
        /// 闪屏抖动处理
        /// </summary>
        private void _windowflash()
        {
            try
            {
                // Runs on a worker thread. Every change to the form goes through Invoke so it
                // happens on the UI thread. The window is restored from minimized or maximized,
                // and the flash button is disabled for the whole shake.
                this.Invoke(new MethodInvoker(delegate
                {
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    btn_SendFlashScreen.Enabled = false;
                }));
                int hLeft = this.Left;
                int tTop = this.Top;
                System.Random rnd = new Random();
                // 30 steps, each about 5 ms apart. With xs and ys both 9 (odd), each step moves
                // the window 9 pixels left and up, then sets it back to its saved position.
                for (int i = 0; i < 30; i++)
                {
                    int xs = 9;
                    int ys = 9;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        if ((xs % 2) == 0)
                        {
                            this.Left += xs;
                        }
                        else
                        {
                            this.Left -= xs;
                        }
                        if ((ys % 2) == 0)
                        {
                            this.Top += ys;
                        }
                        else
                        {
                            this.Top -= ys;
                        }
                        this.Left = hLeft;
                        this.Top = tTop;
                    }));
                    System.Threading.Thread.Sleep(5);
                }
                // The 3 second wait keeps the flash button disabled after the shake, so flashes
                // cannot be sent in quick succession.
                System.Threading.Thread.Sleep(3000);
            }
            catch { }
            // Kept in its own try so the button is re-enabled even when the shake loop threw.
            try { this.Invoke(new MethodInvoker(delegate { btn_SendFlashScreen.Enabled = true; })); }
            catch { }
        }
        #endregion
        #region 消息签收

        /// <summary>
        /// 接收消息签收通知
        /// </summary>
        /// <param name="smss"></param>
        public void RecvCheckMsg(SelnoRex_UserMsg_Sturct smss)
        {
            try
            {
                // Receipts can arrive on a network thread. The call is re-issued on the UI thread
                // through Invoke, and this pass returns.
                if (this.InvokeRequired)
                {
                    this.Invoke(new VoidRecvCheckMsg(RecvCheckMsg), smss);
                    return;
                }
                this.set_panl_Right_show_control(panl_CheckMsg, true);

                try
                {
                    // Resets the title to the contact's text and stops the typing-indicator
                    // thread, if one is set, so an incoming receipt clears the typing display.
                    this.Text = Stn.Text;
                    if (SetInputInfos_thread != null)
                    {
                        SetInputInfos_thread.Abort();
                        IsShowInputing = false;
                    }
                }
                catch { }
                // Each receipt gets its own control in the receipt panel, 2 pixels narrower than
                // the panel. ucheck_OnChecked removes it once the user answers.
                UserCheckMsgControl ucheck = new UserCheckMsgControl();
                ucheck._Smss = smss;
                ucheck._Stn = this.Stn;
                ucheck.MT = MT;
                ucheck.Width = panl_CheckMsg.Width - 2;
                ucheck.OnChecked += new UserCheckMsgControl.OnCheckedEventArgsHandler(ucheck_OnChecked);
                this.panl_CheckMsg.Controls.Add(ucheck);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("收到签收消息生成签收对象异常:" + er.ToString());
            }
        }

        private void ucheck_OnChecked(object sender, int sendflag)
        {
            UserCheckMsgControl ucc = sender as UserCheckMsgControl;
            if (ucc == null)
            {
                return;
            }
            // The answered control is removed, and the panel is hidden once no receipts are left.
            this.panl_CheckMsg.Controls.Remove(ucc);
            if (panl_CheckMsg.Controls.Count == 0)
            {
                this.set_panl_Right_show_control(panl_CheckMsg, false);
            }
            switch (sendflag)
            {
                // sendflag 0 means the receipt was declined and only a local notice is shown. 1
                // shows the message and notifies the sender. Other values just remove the control.
                case 0:
                    string m5text = "消息被取消。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        m5text = CysabexSetLanguage.GetShowString(727);
                    }
                    ShowMsgToShowBox(
                        m5text,
                        SelnoRex_UserMsg_Type.UserConect);
                    break;
                case 1:
                    ShowMsgInfo(ucc._Smss, false);
                    // The notice to the sender carries the message as plain text, with HTML
                    // stripped, after a fixed identifier prefix. Text longer than 50 characters is
                    // cut to 49 plus "...". For example, 60 characters become 52.
                    string text = ClientStaticDataClass.ClearHTML(ucc._Smss.Detail);
                    if (text.Length > 50)
                    {
                        text = text.Substring(0, 49) + "...";
                    }
                    MT.SendOtherMsgToUser("3f852891-3a99-4dbf-bc27-2efd387e542e" + text, Stn);
                    break;
                default:
                    break;
            }
        }

        #endregion
        #region 签收设置
        /// <summary>
        /// 打开或关闭签收信息界面
        /// </summary>
        /// <param name="isShow"></param>
        public void SetCheckMsg(bool isShow)
        {
            // Only shows or hides the sign-for-receipt checkbox; its checked state is unchanged.
            chk_Sign_Msg.Visible = isShow;
        }
        #endregion
        #region 共享文件夹

        /// <summary>
        /// 点击打开或关闭共享文件夹对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UserShareFolder_MouseClick(object sender, MouseEventArgs e)
        {
            // Each click flips the button. Checking it registers the share panel with
            // UserShareStaticClass, asks the peer for its share list and shows the panel.
            // Unchecking runs the close handler.
            btn_UserShareFolder.CysabexChecked = !btn_UserShareFolder.CysabexChecked;
            if (btn_UserShareFolder.CysabexChecked == true)
            {
                UserShareStaticClass.UserControls_Add(userShareShowControls);
                userShareShowControls.SendRequest_GetShare();
                this.set_panl_Right_show_control(userShareShowControls, true);
            }
            else
            {
                userShareShowControls_OnClose(null, new EventArgs());
            }
        }

        /// <summary>
        /// 共享工具面板关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void userShareShowControls_OnClose(object sender, EventArgs e)
        {
            // Undoes the registration made on open, so the shared static class stops routing share
            // data to this window's panel.
            btn_UserShareFolder.CysabexChecked = false;
            UserShareStaticClass.UserControls_Remove(userShareShowControls);
            this.set_panl_Right_show_control(userShareShowControls, false);
        }
        #endregion
        #region 语音处理

        private void 语音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Voice_MouseClick(btn_Voice, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private void btn_Voice_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click starts a call. The menu item passes a synthetic left click so it
            // passes this check.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (SelnoRex_UserRole_Class.GetRoleItemBoolValue("语音视频") == false)
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            if (btn_Voice.CysabexChecked == true)
            {
                return;
            }
            // SendVoiceRequest returns 0 when no data server is available. Case 1 and every other
            // value open the voice panel in outgoing state 0.
            int sft = this.panl_voice.SendVoiceRequest();
            switch (sft)
            {
                case 0:
                    string m9text = "没有可用的数据服务器...";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        m9text = CysabexSetLanguage.GetShowString(755);
                    }
                    ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m9text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
                    break;
                case 1:
                default:
                    panl_voice.SetState(0);
                    btn_Voice.CysabexChecked = true;
                    panl_voice._IsSelected = true;
                    this.set_panl_Right_show_control(panl_voice, true);
                    break;
            }
        }

        /// <summary>
        /// 收到命令，对方需要进行语音对话
        /// </summary>
        public void RecvVoice(string cmdid, string serverip)
        {
            // An incoming call opens the voice panel in state 1, the incoming state, which differs
            // from the outgoing state 0 used in btn_Voice_MouseClick.
            panl_voice._TempCommandID = cmdid;
            if (ClientServerDataClass.ClientGetMappingPortServerIsExists())
            {
                panl_voice._TempServerIP = serverip;
            }
            else
            {
                panl_voice._TempServerIP = ClientStaticDataClass.ServerIp;
            }
            panl_voice.SetState(1);
            panl_voice._IsSelected = true;
            btn_Voice.CysabexChecked = true;
            this.set_panl_Right_show_control(panl_voice, true);
        }

        /// <summary>
        /// 同意接收语音
        /// </summary>
        /// <param name="cmdid"></param>
        public void RecvVoiceAccept(string cmdid)
        {
            panl_voice.AcceptVoice();
        }

        /// <summary>
        /// 拒绝接收语音处理
        /// </summary>
        /// <param name="cmdid"></param>
        public void VoiceRequestRefuse(string cmdid)
        {
            string m3text = "拒绝接受语音请求...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m3text = CysabexSetLanguage.GetShowString(757);
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m3text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            // Shows the refusal line, then the shared close handler, which adds the stopped line,
            // so the user sees two messages.
            panl_voice_OnClose(null, new EventArgs());
        }

        /// <summary>
        /// 通知关闭语音
        /// </summary>
        /// <param name="cmdid"></param>
        public void VoiceRequestClose(string cmdid)
        {
            panl_voice_OnClose(null, new EventArgs());
        }

        /// <summary>
        /// Shared close path for refusal, remote close and the panel's own close event. It unchecks
        /// the button, stops playback, hides the panel and posts the stopped message; errors are
        /// swallowed.
        /// </summary>
        private void panl_voice_OnClose(object sender, EventArgs e)
        {
            try
            {
                string m4text = "语音已停止...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m4text = CysabexSetLanguage.GetShowString(760);
                }
                btn_Voice.CysabexChecked = false;
                panl_voice._IsSelected = false;
                panl_voice.StopSound();
                this.set_panl_Right_show_control(panl_voice, false);
                ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m4text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            }
            catch { }
        }

        #endregion
        #region 视频处理

        private void 视频通讯ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Video_MouseClick(btn_Video, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Mirrors btn_Voice_MouseClick: left click only, the same right, one active call, and 0
        /// means no server.
        /// </summary>
        private void btn_Video_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (SelnoRex_UserRole_Class.GetRoleItemBoolValue("语音视频") == false)
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            if (btn_Video.CysabexChecked == true)
            {
                return;
            }
            int sft = this.panl_vedio.SendVedioRequest();
            switch (sft)
            {
                case 0:
                    string m9text = "没有可用的数据服务器...";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        m9text = CysabexSetLanguage.GetShowString(755);
                    }
                    ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m9text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
                    break;
                case 1:
                default:
                    panl_vedio.SetState(0);
                    btn_Video.CysabexChecked = true;
                    panl_vedio._IsSelected = true;
                    this.set_panl_Right_show_control(panl_vedio, true);
                    break;
            }
        }
        /// <summary>
        /// 收到命令，对方需要进行视频对话
        /// </summary>
        public void RecvVideo(string cmdid, string serverip, string other)
        {
            panl_vedio._TempCommandID = cmdid;
            // Stores the extra value sent with the call as the panel's local address and port
            // before the panel is shown.
            panl_vedio._LocalIpPort = other;
            if (ClientServerDataClass.ClientGetMappingPortServerIsExists())
            {
                panl_vedio._TempServerIP = serverip;
            }
            else
            {
                panl_vedio._TempServerIP = ClientStaticDataClass.ServerIp;
            }
            panl_vedio.SetState(1);
            panl_vedio._IsSelected = true;
            btn_Video.CysabexChecked = true;
            this.set_panl_Right_show_control(panl_vedio, true);
        }

        /// <summary>
        /// 同意接收视频
        /// </summary>
        /// <param name="cmdid"></param>
        public void RecvVideoAccept(string cmdid, string other)
        {
            try
            {
                // Passes the peer's extra connection data to the video panel. Failures are
                // swallowed, so the panel stays in its waiting state.
                panl_vedio.AcceptVideo(other);
            }
            catch { }
        }

        /// <summary>
        /// 拒绝接收视频处理
        /// </summary>
        /// <param name="cmdid"></param>
        public void VideoRequestRefuse(string cmdid)
        {
            string m3text = "拒绝接受视频请求...";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                m3text = CysabexSetLanguage.GetShowString(757);
            }
            ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m3text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            panl_vedio_OnClose(null, new EventArgs());
        }

        /// <summary>
        /// 通知关闭视频
        /// </summary>
        /// <param name="cmdid"></param>
        public void VideoRequestClose(string cmdid)
        {
            panl_vedio_OnClose(null, new EventArgs());

        }

        /// <summary>
        /// Same teardown as panl_voice_OnClose, but for the video panel and with its own stopped
        /// text.
        /// </summary>
        private void panl_vedio_OnClose(object sender, EventArgs e)
        {
            try
            {
                string m4text = "视频已停止...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m4text = CysabexSetLanguage.GetShowString(761);
                }
                btn_Video.CysabexChecked = false;
                panl_vedio._IsSelected = false;
                panl_vedio.StopSound();
                this.set_panl_Right_show_control(panl_vedio, false);
                ShowMsgToShowBox("<Font color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + m4text + "</Font>", SelnoRex_UserMsg_Type.UserConect);
            }
            catch { }

        }
        #endregion

        #region 自定义短语处理
        private void menu_Send_Opened(object sender, EventArgs e)
        {
            // The phrase list is rebuilt each time the send menu opens, so edits to the phrase
            // file appear without a restart.
            LoadTalkList();
        }

        /// <summary>
        /// 让发送菜单加载自定义短语
        /// </summary>
        private void LoadTalkList()
        {
            try
            {
                // Items are collected first and removed afterwards, because removing while
                // indexing forward would skip the item after each one removed.
                Queue<ToolStripItem> delqueue = new Queue<ToolStripItem>();
                for (int i = 0; i < menu_Send.Items.Count; i++)
                {
                    // Every phrase item and its separator are named with a "TalkList" prefix, so
                    // this pass clears all of them from the last build.
                    if (menu_Send.Items[i].Name.IndexOf("TalkList") != -1)
                    {
                        delqueue.Enqueue(menu_Send.Items[i]);
                    }
                }
                while (delqueue.Count > 0)
                {
                    menu_Send.Items.Remove(delqueue.Dequeue());
                }
                string cfgpath = ClientStaticDataClass.GetUserFolder + "\\CysabexTalkDetailConfig.xml";
                if (System.IO.File.Exists(cfgpath) == false)
                {
                    return;
                }
                DataTable dtTalk = new DataTable("TalkList");
                dtTalk.Columns.Add("Detail");
                try
                {
                    // A missing or unreadable file leaves the table empty. An empty table ends the
                    // method with no phrases and the custom-reply item in its existing place.
                    dtTalk.ReadXml(cfgpath);
                }
                catch { }
                if (dtTalk.Rows.Count == 0)
                {
                    dtTalk.Dispose();
                    return;
                }
                // The custom-reply item is removed and added back after the phrases and separator,
                // so it always ends up last.
                menu_Send.Items.Remove(自定义回复ToolStripMenuItem);
                for (int i = 0; i < dtTalk.Rows.Count; i++)
                {
                    string name = "TalkList" + i.ToString();
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = name;
                    item.Text = dtTalk.Rows[i]["Detail"].ToString();
                    item.Click += new EventHandler(talk_tsmi_Click);
                    menu_Send.Items.Add(item);
                }
                ToolStripSeparator line = new ToolStripSeparator();
                // The separator's name also starts with "TalkList", so the next rebuild removes it
                // with the phrases.
                line.Name = "TalkList" + dtTalk.Rows.Count.ToString();
                menu_Send.Items.Add(line);
                menu_Send.Items.Add((自定义回复ToolStripMenuItem));
            }
            catch { }
        }

        private void talk_tsmi_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    // Picking a phrase appends its text to the input box and sends at once, so any
                    // text already typed is sent together with it.
                    InputBox.CysabexAppendHTML(item.Text);
                    SendMsg();
                }
            }
            catch { }
        }

        private void 自定义回复ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the phrase editor. Its changes are read back the next time menu_Send opens.
            DefineReTalkForm.OpenConfig();
        }
        #endregion

        #region 皮肤切换方法
        private void MT_OnSkin()
        {
            // Runs when MT raises its skin event, so this window reloads its skin along with the
            // rest of the client.
            LoadSkin();
        }
        #endregion
    }
    #endregion

}
