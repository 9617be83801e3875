/*
 * Runs one conversation window. The constructor sets up double-buffered painting, size limits, a
 * centred position and the two browser-document message boxes. The Load handler checks that both
 * MT and Stn are set and adds the form to MT._OpenFormList. It then wires the remote, voice,
 * video, emoticon and share panels to that same MT and Stn, and either locks the window down or
 * sends a TCP command through MT, depending on the work-group check. When the display box finishes
 * loading, history is drawn once (guarded by IsLoaded) and ReadMsg starts on a background thread.
 * Focus is restored by short background threads that sleep, recheck state and marshal back to the
 * UI thread; font, colour, send-key and image-scaling settings go through SystemConfig string
 * keys, and every inserted picture passes through InsImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Diagnostics;
using System.Windows.Forms;
using PriteTix;
using BririTo;
using System.Media;
using ObvoNo;
namespace SelnoRex
{
    [ComVisible(true)]
    public partial class MsgForm : BririTo.CysabexForm.CysabexWindows
    {
        /// <summary>
        /// Must be set before the form loads: MsgForm_Load closes the form when this or Stn is
        /// null, and every side panel wired in Load receives this same reference.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// Contact node for this conversation; its OnRecvMsg event delivers incoming messages, its
        /// _UserNo is handed to the share panel, and it is the key for history lookup and the
        /// work-group check.
        /// </summary>
        public CysabexUserTreeNode Stn;
        /// <summary>
        /// Set after the first completed load of ShowBox, so LoadLastMsgList draws history only
        /// once even if the document completes again.
        /// </summary>
        public Boolean IsLoaded;
        private List<String> _RecvFileIdList = new List<String>();
        /// <summary>
        /// Set by Activated and cleared by Deactivate; the delayed focus thread reads it after its
        /// sleep, so focus is not pulled into a window the user has left in the meantime.
        /// </summary>
        private Boolean IsActivated;
        /// <summary>
        /// Created in Load, not in the constructor, so it is null until Load runs; the Activated
        /// handler checks for that.
        /// </summary>
        private FaceSelectForm_Windows _userFaceWindow;
        private Thread SendInputThread;
        private Boolean isSendingInputing;
        private Boolean IsShowInputing;
        private Thread SetInputInfos_thread;
        private RecordSoundControls _RecordSoundControls;
        private System.ComponentModel.IContainer components;
        private CysabexImagePanels cysabexImagePanels1;
        private CysabexMainMeun menuStrip1;
        private ToolStripMenuItem 文件FToolStripMenuItem;
        private ToolStripMenuItem 发送信息ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem 传送文件ToolStripMenuItem1;
        private ToolStripMenuItem 传送文件夹ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem 查看聊天记录ToolStripMenuItem;
        private ToolStripMenuItem 查看用户资料ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private ToolStripMenuItem 编辑ToolStripMenuItem;
        private ToolStripMenuItem 撤消ToolStripMenuItem;
        private ToolStripMenuItem 还原ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem 剪切ToolStripMenuItem;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 粘贴ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem 颜色ToolStripMenuItem;
        private ToolStripMenuItem 字体ToolStripMenuItem;
        private ToolStripMenuItem 功能GToolStripMenuItem;
        private ToolStripMenuItem 语音ToolStripMenuItem;
        private ToolStripMenuItem 视频通讯ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem 远程协助ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 屏幕截图ToolStripMenuItem1;
        private ToolStripMenuItem 隐藏当前窗口截图ToolStripMenuItem;
        private ToolStripMenuItem 设置SToolStripMenuItem;
        private ToolStripMenuItem enter键发送ToolStripMenuItem1;
        private ToolStripMenuItem ctrlEnter键发送ToolStripMenuItem1;
        private ToolStripMenuItem 窗口WToolStripMenuItem;
        private ToolStripMenuItem 最大化ToolStripMenuItem;
        private ToolStripMenuItem 最小化ToolStripMenuItem;
        private ToolStripMenuItem 还原ToolStripMenuItem1;
        private CysabexImagePanels panlLine;
        private CysabexImageFlowLayoutPanel palToolBar;
        private Panel panl_Main;
        private CysabexImagePanels cysabexImagePanels2;
        private Splitter splitter1;
        private CysabexDropDownButton btn_Close;
        private CysabexDropDownButton btn_Send_Msg;
        private Panel panel14;
        private ToolStrip MsgToolBar;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton7;
        private ToolStripButton tool_FaceButton;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem 图片ToolStripMenuItem1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem 屏幕截图ToolStripMenuItem;
        private ToolStripMenuItem 隐藏当前窗口截图ToolStripMenuItem1;
        private ToolStripButton btn_SendFlashScreen;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton toolStripButton4;
        private CheckBox chk_Sign_Msg;
        private CysabexImagePanels cysabexImagePanels3;
        private Panel panel2;
        private CysabexSuperBoxPro ShowBox;
        private CysabexSuperBoxPro InputBox;
        private Panel panel3;
        private FlowLayoutPanel panl_Right;
        private ContextMenuStrip menu_Send;
        private ToolStripMenuItem enter键发送ToolStripMenuItem2;
        private ToolStripMenuItem ctrlEnter键发送ToolStripMenuItem2;
        private ToolStripMenuItem 扩展XToolStripMenuItem;
        private Panel panl_UserInfo;
        private PictureBox picUserPhoto;
        private TextBox UsZWTxt;
        private Label label3;
        private TextBox txtMobile;
        private Label label2;
        private TextBox UsTelTxt;
        private Label label4;
        private Label label1;
        private Label label5;
        private LinkLabel txt_Email;
        private TextBox txt_Sex;
        private LinkLabel txtUserName;
        private FlowLayoutPanel PanelSendfile_Space;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem 清屏ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem 查看聊天记录ToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator4;
        private UserMsgShortShowControl panl_usermsg;
        private Panel panel1;
        private ToolStripMenuItem 绘图板ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem 多人通讯ToolStripMenuItem;
        private RemoteControl panl_remote;
        private RemoteDesktopPanel remoteDesktop;
        private CysabexImageFlatPanel btn_Remote;
        private CysabexImageFlatPanel btn_Sendfile;
        private CysabexImageFlatPanel btn_AddUser;
        private CysabexImageFlatPanel btn_Video;
        private CysabexImageFlatPanel btn_Voice;
        private ContextMenuStrip menu_sendFile;
        private ToolStripMenuItem 传文件ToolStripMenuItem;
        private ToolStripMenuItem 传送文件夹ToolStripMenuItem1;
        private ToolTip toolTip1;
        private CysabexImageFlatPanel btn_ShowMsgDetail;
        private FlowLayoutPanel panl_CheckMsg;
        private CysabexImageFlatPanel btn_UserShareFolder;
        private UserShareShowControls userShareShowControls;
        private Panel showRigthPanl_NextButton;
        private CysabexImageFlatPanel btn_MySelectPanl_Up;
        private CysabexImageFlatPanel btn_MySelectPanl_Down;
        private CysabexVoiceControl panl_voice;
        private CysabexVedioControls panl_vedio;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem 自动离线发送ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem 自定义回复ToolStripMenuItem;
        private TextBox txt_WorkGroup;
        private ToolStripMenuItem 图片自动缩放ToolStripMenuItem;
        private Panel pan_Top_ToolBar;
        private ContextMenuStrip menu_Msg;
        private ToolStripMenuItem 删除消息ToolStripMenuItem;
        private ToolStripMenuItem 撤回消息ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem 取消ToolStripMenuItem;
        public MsgForm()
        {
            // Layout and drawing setup share one try, so a failure here leaves the designer
            // defaults in place; the document setup below has its own try and still runs.
            try
            {
                InitializeComponent();
                base.DoubleBuffered = true;
                // Together these flags make all painting happen during WM_PAINT into an off-screen
                // buffer and repaint on every resize, which cuts flicker while panels change size.
                base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);                // 双缓冲
                base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                base.SetStyle(ControlStyles.UserPaint, true);
                base.SetStyle(ControlStyles.ResizeRedraw, true);

                this.MinimumSize = new Size(600, 500);
                // Capping the size at the primary screen's working area keeps the window inside
                // the area not covered by the taskbar; 600x500 is the smallest size allowed.
                this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                // Centres the window on the primary working area; e.g. a 1920x1040 area and an
                // 800-pixel-wide form gives Left = (1920-800)/2 = 560.
                this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
                this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
                //文本发送区域设置
                panl_Right.AutoScroll = false;
                set_panl_Right_control();
                panl_UserInfo.AccessibleDescription = "Show";
            }
            catch { }
            #region 初始化聊天框
            try
            {
                // Both message boxes need their document initialised here; the DocumentCompleted
                // handlers below, which load font settings and history, act on these documents.
                InputBox.CysabexSetDocument();
                ShowBox.CysabexSetDocument();
            }
            catch { }
            #endregion
        }
        /// <summary>
        /// Reports only whether the display box has finished, as ShowBox.IsFinish says; it does not
        /// reflect whether the form itself is visible.
        /// </summary>
        public bool IsOpended
        {
            get
            {
                return ShowBox.IsFinish;
            }
        }
        private void MsgForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A form opened without MT or Stn is made fully transparent and closed by
                // _AutoCloseForm; returning here skips every registration below, including the add
                // to the open-form list.
                if (this.Stn == null || this.MT == null)
                {
                    this.Opacity = 0;
                    Thread th_AutoClose = new Thread(_AutoCloseForm);
                    th_AutoClose.IsBackground = true;
                    th_AutoClose.Start();
                    return;
                }
                // Pairs with the Remove in MsgForm_FormClosing, which only runs for user-initiated
                // closes.
                this.MT._OpenFormList.Add(this);
                //皮肤
                LoadSkin();
                // MT_OnSkin reapplies the look whenever MT raises OnSkin, after LoadSkin has
                // applied the current one.
                this.MT.OnSkin += new MainHome.OnSkinCHandler(MT_OnSkin);
                // Each side panel gets the same MT and Stn and reports its own closing through an
                // OnClose event handled on this form.
                panl_remote.MT = this.MT;
                panl_remote.Stn = this.Stn;
                panl_remote.OnClose += new RemoteControl.OnCloseEventArgsHandler(panl_remote_OnClose);
                
                //远程协助
                this.remoteDesktop.MT = this.MT;
                this.remoteDesktop.Stn = this.Stn;
                this.remoteDesktop.OnAccept += new RemoteDesktopPanel.OnAcceptEventArgsHandler(remoteDesktop_OnAccept);
                this.remoteDesktop.OnClose += new RemoteDesktopPanel.OnCloseEventArgsHandler(remoteDesktop_OnClose);
                panl_voice.MT = this.MT;
                panl_voice.Stn = this.Stn;
                panl_voice.OnClose += new CysabexVoiceControl.OnCloseEventArgsHandler(panl_voice_OnClose);
                panl_vedio.MT = this.MT;
                panl_vedio.Stn = this.Stn;
                panl_vedio.OnClose += new CysabexVedioControls.OnCloseEventArgsHandler(panl_vedio_OnClose);
                //表情选择窗口
                _userFaceWindow = new FaceSelectForm_Windows();
                _userFaceWindow.OnSelectFace += new FaceSelectForm_Windows.OnSelectFaceEventArgsHandler(_userFaceWindow_OnSelectFace);
                _userFaceWindow.VisibleChanged += new EventHandler(_userFaceWindow_VisibleChanged);
                // Emoticons are loaded at form load, not when the face button is first clicked.
                _userFaceWindow.LoadDefaltFace_Thread(); //加载表情
                userShareShowControls.OnClose += new UserShareShowControls.OnCloseHandler(userShareShowControls_OnClose);
                userShareShowControls.MT = this.MT;
                userShareShowControls.Stn = Stn;
                userShareShowControls._UserNo = Stn._UserNo;
                //加载用户控制器
                LoadUserConfig();
                //加载用户消息        
                this.Stn.OnRecvMsg += new CysabexUserTreeNode.OnRecvMsgEventArgsHandler(Stn_OnRecvMsg);
                // LoadUsrInfo runs on a background thread so contact details do not hold up the
                // window; IsBackground lets the process exit without waiting for it.
                Thread th_LoadUsrInfo = new Thread(LoadUsrInfo);
                th_LoadUsrInfo.IsBackground = true;
                th_LoadUsrInfo.Start();
                //加载响应菜单扩展
                LoadUserDorpMenuPlugins();
                // When the work-group check fails, every sending path is switched off: the menu
                // bar, both toolbars, the right panel, the send button, the file-loaded and key
                // handlers of both boxes, and each message-toolbar item. Removing with a new
                // delegate of the same method works because delegates compare by target and
                // method.
                if (!ClientStaticDataClass.IsWorkGroupRestrict(this.Stn) == true)
                {
                    this.menuStrip1.Enabled = false;
                    this.palToolBar.Enabled = false;
                    this.panl_Right.Enabled = false;
                    this.btn_Send_Msg.Enabled = false;
                    this.发送信息ToolStripMenuItem.Enabled = false;
                    InputBox.OnFileLoaded -= new BririTo.CysabexSuperBoxPro.OnFileLoadedHandler(ShowBox_OnFileLoaded);
                    ShowBox.OnFileLoaded -= new BririTo.CysabexSuperBoxPro.OnFileLoadedHandler(ShowBox_OnFileLoaded);
                    this.InputBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(InputBox_PreviewKeyDown);

                    for (int ii = 0; ii < MsgToolBar.Items.Count; ii++)
                    {
                        MsgToolBar.Items[ii].Enabled = false;
                    }
                    // These two items are re-enabled after the loop disabled them, so they stay
                    // usable in the read-only window.
                    this.toolStripDropDownButton3.Enabled = true;
                    this.toolStripButton4.Enabled = true;
                }
                else
                {
                   // Only a contact that passes the check gets the TCP command sent through MT.
                   this.MT.SendUserTCPSendCommand(this.Stn);
               }
            }
            catch { }
            //语言
            try
            {
                // Simplified Chinese is the default text written in the code, so SetLanguage only
                // runs for other languages; the OnSetLanguage subscription handles later switches.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    SetLanguage();
                }
                this.MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
            }
            catch { }

            try
            {
                // Runs in its own try, so a failure in AddMsgFromTable does not undo the language
                // setup above.
                this.MT.AddMsgFromTable(this);
            }
            catch { }
        }

        /// <summary>
        /// 更改返回状态
        /// </summary>
        /// <param name="dr"></param>
        private void MyDialogResult_Fun(System.Windows.Forms.DialogResult dr)
        {
            try
            {
                // On a form shown modally, setting DialogResult closes it; any exception is
                // swallowed.
                this.DialogResult = dr;
            }
            catch { }
        }
        private void MsgForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only user-initiated closes are confirmed; for application exit, owner close or
                // Windows shutdown the handler returns at once, so neither the prompt nor the list
                // removal happens.
                if (e.CloseReason != CloseReason.UserClosing)
                {
                    return;
                }
                // When set_panl_Right_show_control_getCount reports more than one, the user is
                // asked first, and any answer other than Yes cancels the close.
                if (set_panl_Right_show_control_getCount() > 1)
                {
                    string _CloseMsg = "您有相关功能正在应用，是否关闭？";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        // Entry 721 of the language table replaces the built-in question for other
                        // languages.
                        _CloseMsg = CysabexSetLanguage.GetShowString(721);
                    }
                    if (CysabexStudioClass.Dialog.ShowMsgBox(_CloseMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // The window is hidden first, so it disappears before it is dropped from
                // MT._OpenFormList.
                this.Visible = false;
                this.MT._OpenFormList.Remove(this);
            }
            catch { }
        }
        private void _AutoCloseForm()
        {
            try
            {
                // Unhooks MsgForm_FormClosing so the close below skips the prompt and the list
                // removal; this fits because Load returned before adding the form to the list.
                this.FormClosing -= new FormClosingEventHandler(MsgForm_FormClosing);
                if (MainHome._UserLoginFrom != null && !MainHome._UserLoginFrom.IsDisposed)
                {
                    // If the login form still exists, it is activated through Invoke so it takes
                    // focus back.
                    this.Invoke(new SelnoRex_CysabexWindows.MyInvokeVoid(MainHome._UserLoginFrom.Activate));
                }
                // Waits two seconds before closing; the form is already fully transparent from
                // Load, so nothing shows during the wait.
                Thread.Sleep(2000);
                this.Invoke(new SelnoRex_CysabexWindows.MyInvokeVoid(this.Close));
            }
            catch { }
        }
        private void InputBox_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Font, colour, input method and focus are applied only once the input document
                // exists, since they act on it; the Focusing hook reapplies the input method each
                // time the document gains focus.
                if (Stn == null || MT == null) { return; }
                LoadFontAndColor();
                ClientStaticDataClass.SetIMEInput(InputBox);
                InputBox.CysabexFocus();
                InputBox.Document.Focusing += new HtmlElementEventHandler(Document_Focusing);
            }
            catch { }
        }
        private void Document_Focusing(object sender, HtmlElementEventArgs e)
        {
            try
            {
                ClientStaticDataClass.SetIMEInput(InputBox);
            }
            catch { }
        }
        /// <summary>
        /// 导入消息完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowBox_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // History is drawn, ReadMsg started on a background thread and
                // ShowBox_SizeChanged subscribed only on the first completion.
                if (Stn == null) { return; }
                if (!IsLoaded)
                {
                    LoadLastMsgList();
                    Thread th_ReadMsg = new Thread(ReadMsg);
                    th_ReadMsg.IsBackground = true;
                    th_ReadMsg.Start();
                    ShowBox.SizeChanged += new EventHandler(ShowBox_SizeChanged);
                }
                IsLoaded = true;
            }
            catch { }
        }

        //关闭聊天窗口
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left click closes; base.Close raises FormClosing, so the confirmation
                // still applies.
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                base.Close();
            }
            catch { }
        }
        private void MsgForm_LocationChanged(object sender, EventArgs e)
        {
        }
        private void MsgForm_Activated(object sender, EventArgs e)
        {
            try
            {
                if (Stn == null || MT == null)
                {
                    return;
                }
                IsActivated = true;
                //让表情窗口跟随
                if (_userFaceWindow != null && _userFaceWindow.Visible)
                {
                    _userFaceWindow.Activate();
                }
                // Focus is set by setinputboxfocus_active, which waits 500 ms on a background
                // thread before acting.
                Thread th_setinputboxfocus = new Thread(setinputboxfocus_active);
                th_setinputboxfocus.IsBackground = true;
                th_setinputboxfocus.Start();
            }
            catch { }
        }
        private void MsgForm_Deactivate(object sender, EventArgs e)
        {
            IsActivated = false;
        }
        private void setinputboxfocus_active()
        {
            try
            {
                // After the 500 ms wait it gives up if the form was deactivated or minimised in
                // the meantime; otherwise it marshals setinputboxfocus to the UI thread and blocks
                // until it has run, since InputBox may only be touched on its own thread.
                Thread.Sleep(500);
                if (IsActivated == false)
                {
                    return;
                }
                if (this.WindowState == FormWindowState.Minimized)
                {
                    return;
                }
                IAsyncResult iar = this.BeginInvoke(new SelnoRex_CysabexWindows.MyInvokeVoid(setinputboxfocus));
                this.EndInvoke(iar);
            }
            catch { }
        }
        private void setinputboxfocus()
        {
            try
            {
                ClientStaticDataClass.SetIMEInput(InputBox);
                // Focus is only attempted once the input document exists; Document is null until
                // it has loaded.
                if (InputBox.Document != null)
                {
                    InputBox.CysabexFocus();
                }
            }
            catch { }
        }
        private void MsgForm_SizeChanged(object sender, EventArgs e)
        {
            if (Stn == null || MT == null)
            {
                return;
            }
            // Scrolling is skipped while minimised; restoring raises SizeChanged again, which
            // scrolls to the end and schedules the same delayed refocus as activation.
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowboxScrollToEnd();
            }
            Thread th_setinputboxfocus = new Thread(setinputboxfocus_active);
            th_setinputboxfocus.IsBackground = true;
            th_setinputboxfocus.Start();
        }
        private void LoadUserConfig()
        {
            try
            {
                // A missing or invalid SendMsgKeys value leaves IsKey true, so Ctrl+Enter is the
                // default; the Ctrl+Enter and Enter items are kept as opposites in both menus.
                Boolean IsKey = true;
                try
                {
                    IsKey = Boolean.Parse(SystemConfig.GetConfig("SendMsgKeys"));
                }
                catch
                {
                }
                ctrlEnter键发送ToolStripMenuItem1.Checked = IsKey;
                ctrlEnter键发送ToolStripMenuItem2.Checked = IsKey;
                enter键发送ToolStripMenuItem1.Checked = !IsKey;
                enter键发送ToolStripMenuItem2.Checked = !IsKey;
                //自动发送
                try
                {
                    // If the stored AutoOutLineSend value fails Boolean.Parse, including an empty
                    // string, the item keeps its designer state.
                    this.自动离线发送ToolStripMenuItem.Checked = Boolean.Parse(SystemConfig.GetConfig("AutoOutLineSend"));
                }
                catch
                {
                }
                //图片自动缩放
                try
                {
                    // All three assignments share one try, so a value that fails to parse leaves
                    // both boxes' ImageAutoSize unchanged.
                    this.图片自动缩放ToolStripMenuItem.Checked = Boolean.Parse(SystemConfig.GetConfig("ImageAutoSize"));
                    this.ShowBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
                    this.InputBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
                }
                catch
                {
                }
            }
            catch { }
        }

        /// <summary>
        /// 加载字体和颜色
        /// </summary>
        private void LoadFontAndColor()
        {
            try
            {
                //颜色
                string Color = SystemConfig.GetConfig("FontColor");
                if (Color != "")
                {
                    this.InputBox.BodyColor = System.Drawing.Color.FromArgb(int.Parse(Color));
                }
                string Font = SystemConfig.GetConfig("Font");
                string FontSize = SystemConfig.GetConfig("FontSize");
                string FontBold = SystemConfig.GetConfig("FontBold");
                string FontItalic = SystemConfig.GetConfig("FontItalic");
                // The font is applied only when all four keys are present; a value that fails to
                // parse throws into the catch and leaves the current font in place.
                if (Font != "" && FontSize != ""
                    && FontBold != "" && FontItalic != "")
                {
                    Boolean blod = Boolean.Parse(FontBold);
                    Boolean italic = Boolean.Parse(FontItalic);
                    // The nested checks pick one of four styles; e.g. FontBold "True" with
                    // FontItalic "False" gives FontStyle.Bold at the stored size.
                    if (blod)
                    {
                        if (italic)
                        {
                            this.InputBox.BodyFont = new Font(Font, float.Parse(FontSize), FontStyle.Bold | FontStyle.Italic);
                        }
                        else
                        {
                            this.InputBox.BodyFont = new Font(Font, float.Parse(FontSize), FontStyle.Bold);
                        }
                    }
                    else
                    {
                        if (italic)
                        {
                            this.InputBox.BodyFont = new Font(Font, float.Parse(FontSize), FontStyle.Italic);
                        }
                        else
                        {
                            this.InputBox.BodyFont = new Font(Font, float.Parse(FontSize));
                        }
                    }
                }
            }
            catch { }
        }

        #region 聊天工具条
        //聊天窗口工具条
        private void MsgToolBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Items without a Tag are ignored; the Tag text picks the action, so a Tag that
                // matches no case makes its button do nothing.
                if (e.ClickedItem.Tag == null)
                {
                    return;
                }
                string ClickItem = e.ClickedItem.Tag.ToString();
                switch (ClickItem)
                {
                    case "Face": _userFaceWindow.ShowForm(MsgToolBar); break;
                    // All four font keys are written together, so LoadFontAndColor finds a
                    // complete set next time.
                    case "Font": InputBox.CysabexSetFont();
                        SystemConfig.SaveConfig("Font", InputBox.BodyFont.Name);
                        SystemConfig.SaveConfig("FontSize", InputBox.BodyFont.Size.ToString());
                        SystemConfig.SaveConfig("FontBold", InputBox.BodyFont.Bold.ToString());
                        SystemConfig.SaveConfig("FontItalic", InputBox.BodyFont.Italic.ToString());
                        break;
                    case "Color":
                        InputBox.CysabexSetColor();
                        SystemConfig.SaveConfig("FontColor", InputBox.BodyColor.ToArgb().ToString());
                        break;
                    case "Close": this.Close(); break;
                    // Toggles the voice-message panel to the opposite of toolStripButton6's
                    // current check state.
                    case "Show Leave Word": OpenRecordSound(!this.toolStripButton6.Checked); break;
                    case "Leave Word": MT.OpenSendRecordSoundForm(Stn);
                        break;
                    case "FlashScreen": FlashScreenSend();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures here are written to the log with the full exception text rather than
                // only swallowed.
                ClientStaticDataClass.LogWrite("聊天窗口工具栏操作:" + ex.ToString());
            }
        }
        //清屏
        private void 清屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowBox.CysabexReset();
            }
            catch { }
        }
        private void LoadLastMsgList()
        {
            try
            {
                // Returns without drawing when the stored history is null or empty, so the 更多 link
                // only appears above existing messages.
                string MsgList = ClientUserDataBaseClass.UserMsgGetListPro(Stn, Stn.Text);
                if (MsgList == null || MsgList == "")
                {
                    return;
                }
                string _ShowMoreMsgStr = "更多";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    _ShowMoreMsgStr = CysabexSetLanguage.GetShowString(707);
                }
                // The link is HTML with an inline onclick that calls _RunObject with the id
                // showMoveMsgList; only its label text is localised.
                _ShowMoreMsgStr = "<div style='text-align:center'>"
                    + "<span id='showMoveMsgList' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('showMoveMsgList','showMoveMsgList');\">" + _ShowMoreMsgStr + "</span>"
                    + "</div>";
                // The link and the history go in as one string, so the link sits above the oldest
                // shown message.
                ShowMsgToShowBox(_ShowMoreMsgStr + MsgList, true);
            }
            catch { }
        }
        //表情选择
        private void _userFaceWindow_OnSelectFace(object sender, string SelectImagePath)
        {
            try
            {
                // Inserts the chosen emoticon, refocuses the box and sends an End keystroke so the
                // caret moves past the new image.
                this.InputBox.CysabexInsertImage(SelectImagePath);
                this.InputBox.CysabexFocus();
                SendKeys.Send("{END}");
            }
            catch { }
        }
        //表情窗口消失
        private void _userFaceWindow_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the face button's checked state in step with the emoticon window whenever
                // it opens or hides.
                if (_userFaceWindow.Visible)
                {
                    tool_FaceButton.Checked = true;
                }
                else
                {
                    tool_FaceButton.Checked = false;
                }
            }
            catch { }
        }
        //设置为表情
        private void InputBox_OnSetFace(string imagePath)
        {
            try
            {
                string SourceFile = imagePath.ToLower().Replace("file:///", "").Replace("/", @"\");//原文件
                if (!File.Exists(SourceFile))
                {
                    return;
                }
                FaceModifyForm fadd = new FaceModifyForm();
                fadd.ImageFilePath = SourceFile;
                // Each top-level folder under the custom emoticon folder becomes a group choice;
                // only the last path segment is kept, e.g. X\Work gives Work.
                string[] FolderGroupList = Directory.GetDirectories(ClientStaticDataClass.GetUserCustomFaceFolder, "*.*"
                    , SearchOption.TopDirectoryOnly);
                foreach (string FullName in FolderGroupList)
                {
                    string Name = FullName.Substring(FullName.LastIndexOf(@"\") + 1);
                    fadd.FaceGroupList.Add(Name);
                }
                if (fadd.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result refreshes the emoticon window, using the group the user
                    // picked.
                    _userFaceWindow.RefrashFace(fadd.FaceGroupSelectName);
                }
                fadd.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("设置为表情异常:" + ex.ToString());
            }
        }
        //选择单击开图片
        private void ShowBox_OnSelectImage(string imagePath)
        {
            try
            {
                string SourceFile = imagePath.ToLower().Replace("file:///", "").Replace("/", @"\");//原文件
                if (!File.Exists(SourceFile))
                {
                    return;
                }
                // Only paths whose extension matches an installed image decoder are handed to the
                // shell, so clicking a message image opens image files only.
                if (!IsImageFileExtension(SourceFile))
                {
                    return;
                }
                Process.Start(SourceFile);
            }
            catch { }
        }
        /// <summary>
        /// Builds the answer from GDI+'s decoder list, whose FilenameExtension is a semicolon list
        /// such as *.BMP;*.DIB; each pattern loses its leading * and is compared ignoring case, so
        /// .jpg matches *.JPG. A path without an extension returns false.
        /// </summary>
        internal static bool IsImageFileExtension(string path)
        {
            string ext = Path.GetExtension(path);
            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FilenameExtension == null)
                {
                    continue;
                }
                foreach (string pattern in codec.FilenameExtension.Split(';'))
                {
                    if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        //绘制图片
        private void InputBox_OnDrawingImage(string imagePath)
        {
            try
            {
                string SourceFile = imagePath.Replace("file:///", "").Replace('/', Path.DirectorySeparatorChar);//原文件
                if (!File.Exists(SourceFile))
                {
                    return;
                }
                // The image is loaded into the drawing panel; on OK, the matching img element in
                // the input document is pointed at the saved file instead.
                System.Drawing.Image simg = System.Drawing.Image.FromFile(SourceFile);
                DrawingImagePanel showPanel = new DrawingImagePanel();
                if (simg != null)
                {
                    showPanel.SImage = simg;
                }
                if (showPanel.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < InputBox.Document.Images.Count; i++)
                    {
                        // Sources are compared URL-decoded and lower-cased, because the document
                        // may hold the address encoded; only the first match is changed.
                        if (System.Web.HttpUtility.UrlDecode(InputBox.Document.Images[i].GetAttribute("src")).ToLower() == imagePath.ToLower())
                        {
                            // The saved path is turned back into a file URL with forward slashes.
                            InputBox.Document.Images[i].SetAttribute("src", "file:///" + showPanel.SavePath.Replace(@"\", "/"));
                            break;
                        }
                    }
                }
                showPanel.Dispose();
                simg.Dispose();
            }
            catch { }
        }
        private void ShowBox_OnDrawingImage(string imagePath)
        {
            try
            {
                string SourceFile = imagePath.Replace("file:///", "").Replace('/', Path.DirectorySeparatorChar);//原文件
                if (!File.Exists(SourceFile))
                {
                    return;
                }
                // An edited display-box image is not replaced in place; Drawingimage_fun inserts
                // the saved result into the input box as a new image.
                System.Drawing.Image simg = System.Drawing.Image.FromFile(SourceFile);
                Drawingimage_fun(simg);
                simg.Dispose();
            }
            catch { }
        }
        //绘图板
        private void 绘图板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing null opens an empty drawing panel.
            Drawingimage_fun(null);
        }
        private void Drawingimage_fun(System.Drawing.Image simage)
        {
            DrawingImagePanel showPanel = new DrawingImagePanel();
            if (simage != null)
            {
                showPanel.SImage = simage;
            }
            if (showPanel.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result inserts the saved drawing; the panel is disposed either way.
                InsImage(showPanel.SavePath);
            }
            showPanel.Dispose();
        }
        #endregion
        /// <summary>
        /// 插入图片
        /// </summary>
        private void 图片ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openfile = new OpenFileDialog();
                openfile.RestoreDirectory = true;
                // The first filter lists common image types and the second allows any file; a file
                // that is not an image fails in InsImage, which logs it and shows a message.
                openfile.Filter = "All Image(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All Format (*.*)|*.*";
                if (openfile.ShowDialog() == DialogResult.OK)
                {
                    InsImage(openfile.FileName);
                }
                openfile.Dispose();
                // Scrolls and refocuses even when the dialog was cancelled.
                InputBox.CysabexScrollToEnd();
                InputBox.CysabexFocus();

            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("聊天窗口插入图片异常:" + ex.ToString());
            }
        }
        private void CrtlVInsImage()
        {
            try
            {
                // Returns when the clipboard holds no bitmap, or when it also carries a file drop
                // list.
                if (!Clipboard.ContainsImage())
                {
                    return;
                }
                if (Clipboard.ContainsFileDropList())
                {
                    return;
                }
                System.Drawing.Image nimg = Clipboard.GetImage();
                if (nimg == null)
                {
                    return;
                }
                // Each paste gets its own temp file named by a 32-character GUID and saved as
                // JPEG, because InsImage needs a path on disk; JPEG keeps no transparency.
                string tempFile = ClientStaticDataClass.GetUserTempFileFolder + @"\" + Guid.NewGuid().ToString("N") + ".jpg";
                nimg.Save(tempFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                nimg.Dispose();
                System.Threading.Thread.Sleep(50);
                InsImage(tempFile);
            }
            catch { }
        }
        public void InsImage(string filepath)
        {
            try
            {
                // The file is opened only to read its width and height for the insert, then
                // disposed at once so it is not left locked; an unreadable file throws, nothing
                // is inserted and the user is told.
                using (System.Drawing.Image simg = System.Drawing.Image.FromFile(filepath))
                {
                    InputBox.CysabexInsertImage(filepath, simg.Width, simg.Height);
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("插入图片异常:" + err.ToString());
                CysabexStudioClass.Dialog.ShowMsgBox("图片插入失败。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
