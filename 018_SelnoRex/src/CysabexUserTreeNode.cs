/*
 * Tree node for one contact. It holds profile fields and references to that user's windows: the
 * profile form, the hover info panel, the chat form, a notification item and an online popup. Each
 * Open method reuses its window while it is alive, or builds a new one when the field is null or
 * disposed. An incoming message is deserialized and either raised through OnRecvMsg to an open
 * chat form or queued in UserRecvMsgList while a background thread changes the node's icon.
 * Opening the chat form stops that thread, and UserReadRecvMsg later drains the queue. The node
 * also opens a direct TCP connection to the user on demand, tracked in MT's shared client list. MT
 * must be set before the message and connection paths run.
 */
using System;
using System.Collections.Generic;
using BririTo;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using BelreRio;

namespace SelnoRex
{
    public class CysabexUserTreeNode : CysabexTreeNode
    {
        public MainHome MT;
        public string _TempText;
        public int _TreeType;
        public string _UserNo;
        public string _UserTName;
        public string _UserEmail;
        public string _UserMobile;
        public UserOnlineState _UserOnline;
        public bool _OnlinePrompt;
        public bool _StopMessage;
        public int _GroupUserCount;
        public int _GroupUserOnlineCount;
        public int _GroupSort;
        public Object _OtherData1;
        public Object _OtherData2;
        public Object _OtherData3;
        public Object _OtherData4;
        public string[] _WorkGroupId;
        public int _UserLevel=5;
        public bool _GroupIsLoaded;
        public bool _GroupIsLocalLoad;

        public UserInfoForm _UserInfo_Form;
        public UserShowInfoPanel _UserShowInfoPanel;
        public MsgForm _UserMsg_Form;
        public MsgRsItem _MsgRsItem;
        /// <summary>
        /// Read and written by the receive path, the icon thread and the drain thread, so every
        /// change to it is made under a lock on the list itself.
        /// </summary>
        public List<SelnoRex_UserMsg_Sturct> UserRecvMsgList = new List<SelnoRex_UserMsg_Sturct>();
        public MsgRsMidiWindows _MidiOnlineTsForm;

        /// <summary>
        /// Non-null while the icon-flash thread runs; FlashUserIcon checks it so that only one such
        /// thread exists.
        /// </summary>
        private Thread UserShowMsgIconThread;

        public CysabexUserTreeNode()
        {
            // Subscribing this do-nothing handler means the event always has a subscriber, so
            // raising OnRecvMsg directly at 747 and 811 does not hit a null delegate.
            OnRecvMsg += new OnRecvMsgEventArgsHandler(CysabexUserTreeNode_OnRecvMsg);
        }

        #region 配置窗体显示图标
        public void SetFormIcon(Image img)
        {
            try
            {
                // A null image leaves every icon as it is. Each window is updated only if it
                // exists and is not disposed; the chat form also gets a 19x19 caption image.
                if (img == null) return;
                if (_UserInfo_Form != null && !_UserInfo_Form.IsDisposed)
                {
                    _UserInfo_Form.Icon = CysabexImageClass.ImageToIcon(CysabexImageClass.ImageGetThumbnailImage(img));
                }

                if (_UserMsg_Form != null && !_UserMsg_Form.IsDisposed)
                {
                    _UserMsg_Form.CysabexIcon = CysabexStudioClass.Drawing.ImageConvert.ReSetImageSize(img,19,19);
                    _UserMsg_Form.Icon = CysabexImageClass.ImageToIcon(CysabexImageClass.ImageGetThumbnailImage(img));
                }

                if (_MsgRsItem != null && !_MsgRsItem.IsDisposed)
                {
                    _MsgRsItem._ShowImage = CysabexImageClass.ImageGetThumbnailImage(img);
                    _MsgRsItem.SetControlStyle();
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("设置相关窗体图标:" + err.ToString());
            }
        }
        #endregion

        #region 打开个人资料窗体
        public void OpenUserInfo_Form(MainHome mt)
        {
            OpenUserInfo_Form(mt, 0);
        }
        public void OpenUserInfo_Form(MainHome mt,int index)
        {
            // The hover panel is closed first so it does not stay over the form being opened.
            CloseUserShowInfoPanel();

            string _strFormCaption = "个人资料";
            // The caption stays Chinese under the Chinese language setting and otherwise comes
            // from localized string 481. The same rule is used in SetUserShowText.
            if(CysabexSetLanguage._SelectDefaultLanguage!=CysabexLanguage.Chinese_CHS)
            {
                _strFormCaption = CysabexSetLanguage.GetShowString(481);
            }
            string _showtitle = _strFormCaption + ": " + base.Text;
            // A new form is created, on the requested tab, only when none exists or the old one
            // was disposed; a live form is just activated, and index is ignored.
            if (_UserInfo_Form == null)
            {
                _UserInfo_Form = new UserInfoForm();
                _UserInfo_Form.SelectedIndex = index;
                _UserInfo_Form.MT = mt;
                _UserInfo_Form.Stn = this;
                _UserInfo_Form.Text = _showtitle;
                _UserInfo_Form.Show();
                return;
            }
            if (_UserInfo_Form.IsDisposed)
            {
                _UserInfo_Form = new UserInfoForm();
                _UserInfo_Form.SelectedIndex = index;
                _UserInfo_Form.MT = mt;
                _UserInfo_Form.Stn = this;
                _UserInfo_Form.Text = _showtitle;
                _UserInfo_Form.Show();
                return;
            }

            _UserInfo_Form.Activate();
        }
        #endregion

        #region 打开用户信息面板
        public void OpendUserShowInfoPanel(MainHome mt)
        {
            // CloseUserShowInfoPanel disposes the panel but keeps the reference, so the IsDisposed
            // branch below runs and every call ends up with a freshly built panel.
            CloseUserShowInfoPanel();

            try
            {
                if (_UserShowInfoPanel == null)
                {
                    _UserShowInfoPanel = new UserShowInfoPanel();
                    _UserShowInfoPanel.MT = mt;
                    _UserShowInfoPanel.Stn = this;
                    _UserShowInfoPanel.Text = base.Text;
                    _UserShowInfoPanel.SetFormLocation();
                }
                if (_UserShowInfoPanel.IsDisposed)
                {
                    _UserShowInfoPanel = new UserShowInfoPanel();
                    _UserShowInfoPanel.MT = mt;
                    _UserShowInfoPanel.Stn = this;
                    _UserShowInfoPanel.Text = base.Text;
                    _UserShowInfoPanel.SetFormLocation();
                }

                // Mono has no user32: there WinForms shows the card.
                if (Environment.OSVersion.Platform == PlatformID.Unix) _UserShowInfoPanel.Show();
                else BririTo.CysabexForm.CysabexWindows.ShowWindow(_UserShowInfoPanel.Handle, 8);
                // Fills the panel with this user's data after it is shown.
                _UserShowInfoPanel.ShowUserInfo();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("打开用户形象面板:" + ex.ToString());
            }
        }
        #endregion

        #region 关闭用户信息面板
        /// <summary>
        /// Closes and disposes the panel but does not clear the field, so callers test IsDisposed
        /// as well as null.
        /// </summary>
        public void CloseUserShowInfoPanel()
        {
            try
            {
                if (_UserShowInfoPanel == null)
                {
                    return;
                }
                if (_UserShowInfoPanel.IsDisposed)
                {
                    return;
                }
                _UserShowInfoPanel.Close();
                _UserShowInfoPanel.Dispose();
            }
            catch { }
        }
        #endregion

        #region 打开用户消息窗体
        public void OpenUserMsg_Form(MainHome mt)
        {
            try
            {
                try
                {
                    // Opening the chat replaces the pending-message notification and the hover
                    // panel, and it stops the icon-flash thread.
                    if (_MsgRsItem != null && !_MsgRsItem.IsDisposed)
                    {
                        _MsgRsItem.Dispose();
                    }
                }
                catch { }
                CloseUserShowInfoPanel();

                if (UserShowMsgIconThread != null)
                {
                    UserShowMsgIconThread.Abort();
                }
                UserShowMsgIconThread = null;

                // Restores the node's normal icon, which the flash thread may have changed, except
                // for the node of the signed-in user.
                if (this._UserNo != ClientStaticDataClass.UserNo)
                {
                    MT.SetUserIcon(this);
                }
                if (_UserMsg_Form == null)
                {
                    _UserMsg_Form = new MsgForm();
                    _UserMsg_Form.MT = mt;
                    _UserMsg_Form.Stn = this;
                    if (IsNewColorShow)
                    {
                        _UserMsg_Form.CysabexCaptionTextColor = SuperShowColor;
                    }
                    _UserMsg_Form.Text = base.Text;

                    _UserMsg_Form.Show();
                    return;
                }
                if (_UserMsg_Form.IsDisposed)
                {
                    _UserMsg_Form = new MsgForm();
                    _UserMsg_Form.MT = mt;
                    _UserMsg_Form.Stn = this;
                    if (IsNewColorShow)
                    {
                        _UserMsg_Form.CysabexCaptionTextColor = SuperShowColor;
                    }
                    _UserMsg_Form.Text = base.Text;
                    _UserMsg_Form.Show();
                    return;
                }
                if (_UserMsg_Form.WindowState == FormWindowState.Minimized)
                {
                    _UserMsg_Form.WindowState = FormWindowState.Normal;
                }
                // Turning TopMost on and then off raises the window above others without leaving
                // it permanently on top.
                _UserMsg_Form.TopMost = true;
                _UserMsg_Form.TopLevel = true;
                _UserMsg_Form.TopMost = false;
                _UserMsg_Form.Activate();
            }
            catch { }
        }

        public void OpenUserMsg_Form_Hide(MainHome mt)
        {
            try
            {
                try
                {
                    if (_MsgRsItem != null && !_MsgRsItem.IsDisposed)
                    {
                        _MsgRsItem.Dispose();
                    }
                }
                catch { }
                CloseUserShowInfoPanel();

                if (UserShowMsgIconThread != null)
                {
                    UserShowMsgIconThread.Abort();
                }
                UserShowMsgIconThread = null;

                if (this._UserNo != ClientStaticDataClass.UserNo)
                {
                    MT.SetUserIcon(this);
                }
                if (_UserMsg_Form == null)
                {
                    _UserMsg_Form = new MsgForm();
                    _UserMsg_Form.MT = mt;
                    _UserMsg_Form.Stn = this;
                    if (IsNewColorShow)
                    {
                        _UserMsg_Form.CysabexCaptionTextColor = SuperShowColor;
                    }
                    _UserMsg_Form.Text = base.Text;
                    // The form is created far off-screen so it loads without being seen;
                    // resetlocation later minimizes it and moves it back. If a live form already
                    // exists, this method does nothing to it.
                    _UserMsg_Form.StartPosition = FormStartPosition.Manual;
                    _UserMsg_Form.Left = -1000000;
                    _UserMsg_Form.Top = -1000000;

                    _UserMsg_Form.Show();
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(resetlocation));
                    return;
                }
                if (_UserMsg_Form.IsDisposed)
                {
                    _UserMsg_Form = new MsgForm();
                    _UserMsg_Form.MT = mt;
                    _UserMsg_Form.Stn = this;
                    if (IsNewColorShow)
                    {
                        _UserMsg_Form.CysabexCaptionTextColor = SuperShowColor;
                    }
                    _UserMsg_Form.Text = base.Text;
                    _UserMsg_Form.StartPosition = FormStartPosition.Manual;
                    _UserMsg_Form.Left = -1000000;
                    _UserMsg_Form.Top = -1000000;
                    _UserMsg_Form.Show();
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(resetlocation));
                    return;
                }
               
            }
            catch { }
        }

        public void CloseMsgRsItem(object sender,EventArgs e)
        {
            try
            {
                if (_MsgRsItem != null && !_MsgRsItem.IsDisposed)
                {
                    _MsgRsItem.Dispose();
                }
            }
            catch { }
        }

        private void resetlocation(object obj)
        {
            try
            {
                // Runs on a pool thread: after 1 s it marshals to the form's UI thread with
                // Invoke. The position centres a 568 by 498 window in the primary working area; on
                // a 1920x1040 area that gives Left 676 and Top 271. Any exception, such as the
                // form having been disposed in the meantime, is swallowed.
                Thread.Sleep(1000);
                MsgForm frm = _UserMsg_Form;
                frm.Invoke(new MethodInvoker(delegate
                {
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.WindowState = FormWindowState.Minimized;
                    frm.Left = (Screen.PrimaryScreen.WorkingArea.Width - 568) / 2;
                    frm.Top = (Screen.PrimaryScreen.WorkingArea.Height - 498) / 2;
                }));
            }
            catch { }
        }
        #endregion

        #region 设置窗体显示标题
        public void SetUserShowText(string showtext)
        {
            try
            {
                // Updates the node text and then the captions of the profile and chat windows that
                // are still open.
                _TempText = showtext;
                this.Text = _TempText;
                if (_UserInfo_Form != null && !_UserInfo_Form.IsDisposed)
                {
                    string _strFormCaption = "个人资料";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        _strFormCaption = CysabexSetLanguage.GetShowString(481);
                    }
                    _UserInfo_Form.Text = _strFormCaption + ": " + base.Text;
                }

                if (_UserMsg_Form != null && !_UserMsg_Form.IsDisposed)
                {
                    _UserMsg_Form.Text = this.Text;
                }
            }
            catch { }
        }
        #endregion

        #region 关闭所有窗体
        public void CloseAllForm()
        {
            try
            {
                // A single try block wraps all four closes, so an exception from one Close skips
                // the ones after it.
                if (_UserInfo_Form != null && !_UserInfo_Form.IsDisposed)
                {
                    _UserInfo_Form.Close();
                }
                if (_UserMsg_Form != null && !_UserMsg_Form.IsDisposed)
                {
                    _UserMsg_Form.Close();
                }
                if (_MidiOnlineTsForm != null && !_MidiOnlineTsForm.IsDisposed)
                {
                    _MidiOnlineTsForm.Close();
                }
                if (_UserShowInfoPanel != null && !_UserShowInfoPanel.IsDisposed)
                {
                    _UserShowInfoPanel.Close();
                }
            }
            catch{ }
        }
        #endregion

        #region 打开用户在线提示窗体
        
        public void OpenUserOnlineTsWindow(MainHome mt, Image img, string showtext)
        {
            try
            {
                // Any earlier popup is closed and a new one is always built, named after _UserNo,
                // filled with this node, the image, the value 5 and the text, then started and
                // shown.
                if (_MidiOnlineTsForm != null && !_MidiOnlineTsForm.IsDisposed)
                {
                    _MidiOnlineTsForm.Close();
                }
                _MidiOnlineTsForm = new MsgRsMidiWindows();
                _MidiOnlineTsForm._Stn = this;
                _MidiOnlineTsForm.MT = mt;
                _MidiOnlineTsForm.Name = this._UserNo;
                _MidiOnlineTsForm.AddShowItems(this, img, 5, showtext);
                _MidiOnlineTsForm.StartToShow();
                BririTo.CysabexForm.CysabexWindows.ShowWindow(_MidiOnlineTsForm.Handle, 8);
            }
            catch { }
        }
        
        #endregion

        #region 用户转接提示窗体
        public void OpenUserTsMidiWindow(int _type, MainHome mt, Image img, string showtext)
        {
        }
        #endregion

        #region 事件队列
        public event OnRecvMsgEventArgsHandler OnRecvMsg;
        private void CysabexUserTreeNode_OnRecvMsg(object sender, SelnoRex_UserMsg_Sturct msg)
        {
        }
        #endregion

        #region 收到用户消息
        public int UserRecvMsg(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Return codes: 0 means delivered to an open chat form, 1 means queued, and -1
                // means failure or a payload that is not a user message.
                return UserRecvMsg(sns.Detail, sns.UserNo);
            }
            catch { }
            return -1;
        }
        public int UserRecvMsg(Byte[] msgbyte, string userno)
        {
            try
            {
                object obj=BelreRio.SelnoRex_Standard_Class.BytesToObject(msgbyte);
                // Any deserialized object that is not a user message returns -1 without being
                // queued.
                if (!(obj is BelreRio.SelnoRex_UserMsg_Sturct))
                {
                    return -1;
                }
                BelreRio.SelnoRex_UserMsg_Sturct smss = ClientStaticDataClass.CheckUserMsg((BelreRio.SelnoRex_UserMsg_Sturct)obj);  //用户消息
                return UserRecvMsg(smss);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("收到用户:" + userno + "错误消息:" + err.ToString());
            }
            return -1;
        }

        public int UserRecvMsg(BelreRio.SelnoRex_UserMsg_Sturct smss)
        {
            try
            {
                // Both branches run under the list lock that the drain thread also holds. A
                // message that arrives during draining waits until the queue is emptied and then
                // goes straight to the form, so order is preserved.
                lock (this.UserRecvMsgList)
                {
                    if (_UserMsg_Form != null && !_UserMsg_Form.IsDisposed && _UserMsg_Form.IsOpended)
                    {
                        OnRecvMsg(this, smss);  //添加消息到消息窗体
                        ClientStaticDataClass.FlashWindow(_UserMsg_Form.Handle, true);
                        return 0;
                    }
                    // With no open chat form the message is queued, and an icon-flash thread is
                    // started if none is running.
                    this.UserRecvMsgList.Add(smss);
                    this.FlashUserIcon();
                }
                return 1;
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("收到用户:" + this._UserNo + "错误消息:" + err.ToString());
            }
            return -1;
        }
        #endregion

        #region 处理消息回撤业务
        public void UserDoBackMsg(string msgid)
        {
            try
            {
                lock (UserRecvMsgList)
                {
                    // Only the first queued message with the given ID is removed; the open chat
                    // form is then told to retract it as well.
                    for (int i = 0; i < UserRecvMsgList.Count; i++)
                    {
                        if (UserRecvMsgList[i].ID == msgid)
                        {
                            UserRecvMsgList.RemoveAt(i);
                            break ;
                        }
                    }
                }
                if (_UserMsg_Form != null && !_UserMsg_Form.IsDisposed && _UserMsg_Form.IsOpended)
                {
                    _UserMsg_Form.DoBackMsg(msgid);
                }
            }
            catch { }
        }
        #endregion

        #region 触发消息窗体阅读队列消息
        public void UserReadRecvMsg()
        {
            // Draining runs on a background thread, so OnRecvMsg handlers run on that thread and
            // not on the UI thread.
            Thread _th = new Thread(UserReadRecvMsg_Fun);
            _th.IsBackground = true;
            _th.Start();
        }
        #endregion

        #region 用户读消息
        private void UserReadRecvMsg_Fun()
        {
            try
            {
                // After a 200 ms pause, queued messages are raised in arrival order, 50 ms apart,
                // with the list locked for the whole pass. A failure on one message skips only
                // that message, and the list is cleared once all have been raised.
                Thread.Sleep(200);
                lock (UserRecvMsgList)
                {
                    for (int i = 0; i < this.UserRecvMsgList.Count; i++)
                    {
                        try
                        {
                            SelnoRex_UserMsg_Sturct u_sns = this.UserRecvMsgList[i];
                            OnRecvMsg(this, u_sns);  //添加消息到消息窗体
                        }
                        catch { }
                        Thread.Sleep(50);
                    }
                    UserRecvMsgList.Clear();
                }
            }
            catch { }
        }
        #endregion

        #region 显示用户消息图标
        private void FlashUserIcon()
        {
            if (this.UserShowMsgIconThread == null)
            {
                this.UserShowMsgIconThread = new Thread(this.FlashUserIcon_Fun);
                this.UserShowMsgIconThread.IsBackground = true;
                this.UserShowMsgIconThread.Start();
            }
        }
        private void FlashUserIcon_Fun()
        {
            try
            {
                // After 1 s the icon key "<UserNo>-4" is used, for example "1001-4". If MT's face
                // list lacks it, face variant 4 is loaded and added; if that is unavailable, the
                // key "消息" is used instead.
                Thread.Sleep(1000);
                string skey = this._UserNo + "-4";
                if (!MT.UsFaceList.Images.ContainsKey(skey))
                {
                    Image img = MT.GetLocalUserFace(this._UserNo, 4);
                    if (img != null)
                    {
                        MT.UserIconAddToFaceList(img, skey);
                    }
                    else
                    {
                        skey = "消息";
                    }
                }
                // The key is reapplied once a second for as long as messages remain queued, which
                // is until the drain thread clears the list.
                while (this.UserRecvMsgList.Count > 0)
                {
                    if (this.ImageKey != skey) this.ImageKey = skey;
                    Thread.Sleep(1000);
                }
            }
            catch { }
            try
            {
                // Restores the normal icon and clears the thread field, so the next queued message
                // can start a new flash thread.
                MT.SetUserIcon(this);
                this.UserShowMsgIconThread = null;
            }
            catch { }
        }
        #endregion

        #region TCP连接对方
        /// <summary>
        /// Count of connection attempts since the last close. IsConnectToUser allows at most two
        /// before giving up.
        /// </summary>
        public int _TestConnectNum;
        public string _UserTCP_IPEndPoint;
        public ClientTCPClient _ClientTCPClient;
        public bool _IsConnectedToUser;

        private object _connectlockObj = new object();
        /// <summary>
        /// With the counter at 0 or 1 a connection is attempted and the counter rises; at 2 it
        /// returns false with no attempt. Only _ClientTCPClient_OnConnectClose resets it. A missing
        /// or empty endpoint also returns false.
        /// </summary>
        public bool IsConnectToUser()
        {
            try
            {
                lock (_connectlockObj)
                {
                    if (_IsConnectedToUser)
                    {
                        return true;
                    }
                    if (_UserTCP_IPEndPoint == null || _UserTCP_IPEndPoint == "" || _TestConnectNum > 1)
                    {
                        return false;
                    }
                    _TestConnectNum++;
                    _ClientTCPClient = new ClientTCPClient();
                    _ClientTCPClient.OnReceive += new ClientTCPClient.OnReceiveEventArgsHandler(_ClientTCPClient_OnReceive);
                    _ClientTCPClient.OnConnectClose += new ClientTCPClient.OnConnectCloseEventArgsHandler(_ClientTCPClient_OnConnectClose);
                    _IsConnectedToUser = _ClientTCPClient.Connect(_UserTCP_IPEndPoint);
                    // On failure both handlers are unsubscribed and the client is dropped; on
                    // success the client is added to MT's shared list under that list's lock.
                    if (!_IsConnectedToUser)
                    {
                        _ClientTCPClient.OnReceive -= new ClientTCPClient.OnReceiveEventArgsHandler(_ClientTCPClient_OnReceive);
                        _ClientTCPClient.OnConnectClose -= new ClientTCPClient.OnConnectCloseEventArgsHandler(_ClientTCPClient_OnConnectClose);
                        _ClientTCPClient = null;
                    }
                    else
                    {
                        lock (MT._ClientTCPClientList)
                        {
                            MT._ClientTCPClientList.Add(_ClientTCPClient);
                        }
                    }
                    return _IsConnectedToUser;
                }
            }
            catch { }
            return false;
        }

        public bool SendData(SelnoRex_Msg_Sturct sns)
        {
            // Sending may trigger a connection attempt; false means no connection could be made.
            if (!IsConnectToUser())
            {
                return false;
            }
            return _ClientTCPClient.SendData(sns);
        }

        private void _ClientTCPClient_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                // Clearing the endpoint means the next connection needs a new endpoint to be
                // assigned; the counter reset allows two fresh attempts.
                _TestConnectNum = 0;
                _UserTCP_IPEndPoint = null;
                _IsConnectedToUser = false;

                lock (MT._ClientTCPClientList)
                {
                    MT._ClientTCPClientList.Remove(_ClientTCPClient);
                }
            }
            catch { }
        }

        private void _ClientTCPClient_OnReceive(object sender, SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Received TCP messages are handed to MT's shared TCP receive handler.
                MT.STcpConn_OnReceive(sender, sns);
            }
            catch { }
        }
        #endregion

        public delegate void OnRecvMsgEventArgsHandler(object sender, SelnoRex_UserMsg_Sturct msg);
    }
}
