/*
 * Drives one person-to-person chat window: menu and toolbar commands, composing and sending
 * messages from InputBox, rendering sent and received messages as HTML blocks in ShowBox, delete
 * and recall, read receipts, typing notices, the right-hand info panel and the peer's profile. A
 * sent message goes through SendMsg, which collects attached images, serializes and size-checks
 * the payload, saves it locally, renders it through ShowMsgInfo and then hands a "UMSG" envelope
 * to MT.SendDataToUser. Every rendered message is a div whose id is the message ID, and the
 * delete, recall and receipt handlers find it again by that id. Typing notices share the fields
 * isSendingInputing/SendInputThread for outgoing notices and IsShowInputing/SetInputInfos_thread
 * for incoming ones. The right panel marks its visible candidates by setting AccessibleDescription
 * to "Show" and keeps each control's extra width in its Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Management;
using System.Threading;
using System.Web;

using System.Media;
using System.Net.Sockets;

using ObvoNo;
using BelreRio;
using LordaRa;

using CysabexStudioClass;



using BririTo.CysabexForm;


namespace SelnoRex
{
    public partial class MsgForm : BririTo.CysabexForm.CysabexWindows //接受信息页面
    {
        #region" -- 右键菜单和工具栏的事件 --"

        #region" 左上方菜单"

        //截图
        private void 隐藏当前窗口截图ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The window is hidden and the thread sleeps one second before MT.CopyScreens runs, so
            // the form has time to disappear and stays out of the capture; it is shown again
            // afterwards and any exception is swallowed.
            try
            {
                this.Visible = false;
                // This sleep runs on the UI thread, so the whole window is unresponsive for that
                // second.
                Thread.Sleep(1000);
                MT.CopyScreens(this);
                this.Visible = true;
                this.TopLevel = true;
            }
            catch { }
        }

        /// <summary>
        /// Unlike the item above, this captures with the chat window still visible.
        /// </summary>
        private void 屏幕截图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MT.CopyScreens(this);
        }

        //多人通讯
        private void 多人通讯ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MT.msgGroupControl.MultiChat_Create(Stn);
        }

        //发送信息
        private void 发送信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendMsg();
        }

        //用户资料
        private void 查看用户资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MT.ShowUserInfoWindows(Stn);
            }
            catch { }
        }

        //查看聊天记录
        private void 查看聊天记录ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                MT.OpenShowMsgForm(Stn);
            }
            catch { }
        }

        //传送文件
        private void 传送文件ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Multiselect lets several files go to SendFile in one call; on cancel the dialog is
            // disposed and nothing is sent.
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "*.*|*.*";
            op.Multiselect = true;
            if (op.ShowDialog() != DialogResult.OK)
            {
                op.Dispose();
                return;
            }
            //创建传送文件内存保存信息,并将指定文件发送对方
            string[] selectedFiles = op.FileNames;
            // FileNames is copied into a local array before Dispose, so SendFile receives plain
            // paths rather than the dialog.
            op.Dispose();
            SendFile(selectedFiles);
        }

        //传送文件夹
        private void 传送文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A folder is sent through the same SendFile path as files, wrapped in a one-element
            // array.
            FolderBrowserDialog fb = new FolderBrowserDialog();
            if (fb.ShowDialog() != DialogResult.OK)
            {
                fb.Dispose();
                return;
            }
            string selectedPath = fb.SelectedPath;
            fb.Dispose();
            // The path was read into a local before the dialog was disposed.
            SendFile(new string[] { selectedPath });
        }

        //关闭
        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region" 编辑菜单"
        //撤消
        private void 撤消ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SendKeys delivers to whichever control has focus, so undo, redo and paste focus
            // InputBox first to act on the message being typed.
            try
            {
                InputBox.CysabexFocus();
                SendKeys.Send("^z");
            }
            catch { }
        }
        //还原
        private void 还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InputBox.CysabexFocus();
                SendKeys.Send("^y");
            }
            catch { }
        }
        //剪切
        private void 剪切ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Cut and copy do not move focus, so they act on whatever control is focused,
                // which can be ShowBox as well as InputBox.
                SendKeys.Send("^x");
            }
            catch { }
        }
        //复制
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SendKeys.Send("^c");
            }
            catch { }
        }
        //粘贴
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InputBox.CysabexFocus();
                SendKeys.Send("^v");
            }
            catch { }
        }
        //颜色
        private void 颜色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InputBox.CysabexSetColor();
        }
        //字体
        private void 字体ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InputBox.CysabexSetFont();
        }

        #endregion

        #region" 窗口菜单"
        //最大化
        private void 最大化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }
        //最小化
        private void 最小化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        //还原
        private void 还原ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }
        #endregion

        #region" 编辑菜单"
        private void enter键发送ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Both Enter items and both Ctrl+Enter items are kept in step so the two menus that
            // carry them always agree.
            enter键发送ToolStripMenuItem1.Checked = true;
            enter键发送ToolStripMenuItem2.Checked = true;
            ctrlEnter键发送ToolStripMenuItem1.Checked = false;
            ctrlEnter键发送ToolStripMenuItem2.Checked = false;

            // The stored value is the Ctrl+Enter checked state, so "False" means Enter sends;
            // InputBox_PreviewKeyDown reads enter键发送ToolStripMenuItem2.Checked to choose the
            // behaviour.
            SystemConfig.SaveConfig("SendMsgKeys", ctrlEnter键发送ToolStripMenuItem1.Checked.ToString());
        }

        private void ctrlEnter键发送ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            enter键发送ToolStripMenuItem1.Checked = false;
            enter键发送ToolStripMenuItem2.Checked = false;
            ctrlEnter键发送ToolStripMenuItem1.Checked = true;
            ctrlEnter键发送ToolStripMenuItem2.Checked = true;

            // Same key as the Enter handler; here it saves "True".
            SystemConfig.SaveConfig("SendMsgKeys", ctrlEnter键发送ToolStripMenuItem1.Checked.ToString());
        }

        private void 自动离线发送ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles and persists the setting under "AutoOutLineSend"; this file does not read it
            // anywhere else.
            自动离线发送ToolStripMenuItem.Checked = !自动离线发送ToolStripMenuItem.Checked;

            SystemConfig.SaveConfig("AutoOutLineSend", 自动离线发送ToolStripMenuItem.Checked.ToString());

        }

        private void 图片自动缩放ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One checked state drives auto-sizing in both the display box and the input box, and
            // is then persisted.
            图片自动缩放ToolStripMenuItem.Checked = !图片自动缩放ToolStripMenuItem.Checked;
            ShowBox.ImageAutoSize = 图片自动缩放ToolStripMenuItem.Checked;
            InputBox.ImageAutoSize = 图片自动缩放ToolStripMenuItem.Checked;

            SystemConfig.SaveConfig("ImageAutoSize", 图片自动缩放ToolStripMenuItem.Checked.ToString());
        }
        private void ShowBox_SizeChanged(object sender, EventArgs e)
        {
            // Resizing the display box re-fits its images to the new width.
            ResetShowImageSize();
        }

        #endregion

        #region" 传回数据的回调调用方法"

        //自动重设显示图片对象的大小
        private void ResetShowImageSize()
        {
            try
            {
                // Called from SizeChanged and after every append; when on another thread it
                // re-invokes itself on the UI thread and returns, so CysabexDoImageResize only
                // runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SelnoRex_CysabexWindows.MyInvokeVoid(ResetShowImageSize));
                    return;
                }
                ShowBox.CysabexDoImageResize();
            }
            catch { }
        }

        /// <summary>
        /// Builds one div per message: its id is the message ID, used later by delete, recall and
        /// DoBackMsg, and its title is the timestamp, which the recall handler parses back into a
        /// DateTime.
        /// </summary>
        public void ShowMsgInfo(SelnoRex_UserMsg_Sturct msg, bool IsSend)
        {
            try
            {
                StringBuilder html = new StringBuilder();

                // ID and time are HTML-encoded because they are placed inside attribute values;
                // the body is appended as HTML further down.
                string msgId = HttpUtility.HtmlEncode(msg.ID);
                string msgTime = HttpUtility.HtmlEncode(msg.MsgDateTime);

                html.Append("<div id='" + msgId + "' title='" + msgTime + "' style='line-height:1.8;margin-top:6px;'>");

                //如果是本人发送的
                if (IsSend)
                {
                    // A sent message gets a cell with id "img_"+ID and a background of n2.jpg;
                    // DoCallBackMsg later swaps it to n1.jpg for that ID. Backslashes in the
                    // startup path become forward slashes for the CSS url, and the onclick passes
                    // 'dobackMsg' and the ID to the page's _RunObject hook.
                    html.Append("<table border='0' cellspacing='0' cellpadding='0'><tr><td><span style='color:#2ab461;'>" + ((TreeNode)ClientStaticDataClass.UserNode).Text + "  " + msgTime + "</span></td><td style='width:12px'></td><td id='img_" + msgId + "' style='width:12px;background-image:url(\"" + Application.StartupPath.Replace("\\", "/") + "/n2.jpg\");background-repeat:no-repeat;background-size:12px 10px;background-position:center center;' onclick=\"_RunObject('dobackMsg','" + msgId + "')\"></td></tr></table>");
                }
                else  //如果这个消息不是本人发送的
                {
                    // Received messages show Stn's node text in blue instead of the user's own
                    // name in green.
                    html.Append("<span style='color:#0000FF;'>" + ((TreeNode)Stn).Text + "  " + msgTime + "</span><br>");

                    //如果这个消息不是回执的命令消息
                    if (msg.ID != "" || msg.ID != "")
                    {
                        // For a received message with a non-empty ID, a "URDM" receipt goes back
                        // to the sender straight away, as soon as it is displayed.
                        DoSendCallBackMsg(msg.ID);
                    }
                }
                // SendMsg replaced the sender's local face folder with the placeholder token; it
                // is swapped here for this machine's own face folder, so face images resolve
                // against local files on each side.
                html.Append("<span style='MARGIN-LEFT: 10px;'>" + ClientStaticDataClass.RemoveCommandStr(msg.Detail).Replace("CysabexStudioFaceImagesReplace2008", ClientStaticDataClass.GetSelnoRexDefaltFaceFolder + "/") + "</span>");
                html.Append("</div>");
                // false: no trailing <br>, because the div already ends the block.
                ShowMsgToShowBox(html.ToString(), false);
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("显示消息异常1:" + e.ToString());
            }
        }

        public void ShowMsgToShowBox(string html, SelnoRex_UserMsg_Type mst)
        {
            try
            {
                // Prefixes an icon from the startup folder and always appends <br>: NoneType and
                // Warn get no icon, SendFile reuses Wait.gif, and any value not listed shows
                // nothing.
                switch (mst)
                {
                    case SelnoRex_UserMsg_Type.NoneType:
                    case SelnoRex_UserMsg_Type.Warn:
                        ShowMsgToShowBox(html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Tip:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\info.gif'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Error:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\error.bmp'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Wait:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\Wait.gif'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.SendFile:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\Wait.gif'>" + html, true);
                        break;
                }
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("显示消息异常3:" + e.ToString());
            }
        }
        public void ShowMsgToShowBox(string html, bool BR)
        {
            try
            {
                // This overload is the one that writes into ShowBox; the type-based overload above
                // ends up here.
                if (BR)
                    ShowBox.CysabexAppendHTML(html + "<br>");
                else
                    ShowBox.CysabexAppendHTML(html);

                // Each append re-fits images first and then scrolls, so the newest message stays
                // in view at its final size.
                ResetShowImageSize();
                ShowBox.CysabexScrollToEnd();
            }
            catch { }
        }
        private void ShowboxScrollToEnd()//让ShowBox滚动条滚动到最大值位置
        {
            try
            {
                // Scrolls without appending anything.
                ShowBox.CysabexScrollToEnd();
            }
            catch { }
        }

        #endregion

        #region" 事件代理 "

        // 收消息后执行
        private void Stn_OnRecvMsg(object sender, SelnoRex_UserMsg_Sturct msg)
        {

            //显示消息到ShowBox窗口
            ShowMsgInfo(msg, false);

            //恢复原标题
            try
            {
                // The title is reset on the UI thread through BeginInvoke. Aborting
                // SetInputInfos_thread ends the 10-second typing indicator early, and clearing
                // IsShowInputing lets the next typing notice show again.
                this.BeginInvoke(new MethodInvoker(delegate { this.Text = ((TreeNode)Stn).Text; }));
                if (SetInputInfos_thread != null)
                {
                    SetInputInfos_thread.Abort();
                    IsShowInputing = false;
                }
            }
            catch { }

        }

        /// <summary>
        /// 线程子方法
        /// </summary>
        void ReadMsg()
        {
            try
            {
                // Waits 300 ms on the calling thread before calling Stn.UserReadRecvMsg; failures
                // are ignored.
                Thread.Sleep(300);
                Stn.UserReadRecvMsg();
            }
            catch { }
        }
        #endregion


        #endregion


        #region" -- 发送聊天消息 -- "

        private void btn_Send_Msg_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left click sends, and not while the button is showing its drop-down menu
                // (CysabexIsShowMenu).
                if (e.Button != MouseButtons.Left || btn_Send_Msg.CysabexIsShowMenu)
                    return;
                SendMsg();
            }
            catch { }
        }

        /// <summary>
        /// Three stages run in order: Ctrl+V clipboard handling, the send shortcut, then the typing
        /// notice. A stage that handles the key returns, so later stages never see it.
        /// </summary>
        private void InputBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            //监视控件内容的按键消息
            #region" 处理截图后的键系消息"
            try
            {
                //如果是快捷键 Ctrl+V
                if (e.Control && e.KeyCode == Keys.V)
                {
                    //判断是否有剪贴板图片
                    //如果是文字剪贴板数据
                    //判断是否有文本信息
                    if (Clipboard.ContainsText() || Clipboard.ContainsAudio())
                    {
                        // Text or audio on the clipboard returns early and leaves the control's
                        // own paste to run.
                        return;
                    }
                    //如不是文本信息，判断是不是文件或图片
                    else
                    {
                        //如果剪贴板中的数据是文件
                        if (Clipboard.ContainsFileDropList())
                        {
                            //发送剪贴板中的文件
                            SendClipboardFile();
                            // A file list is sent at once as a transfer instead of being pasted;
                            // an image goes to CrtlVInsImage. Any other Ctrl+V also returns, so it
                            // never triggers a typing notice.
                            return;
                        }
                        else if (Clipboard.ContainsImage())
                        {
                            CrtlVInsImage();
                        }
                        return;
                    }
                }
            }
            catch { }
            #endregion
            //如果是[发送数据]快捷键
            #region" 判断发送消息的键系消息"
            try
            {
                // Shift+Enter and Alt+Enter are never treated as send keys. In Enter mode plain
                // Enter sends, and Ctrl+Enter falls through to the typing stage, which ignores it
                // because Control is held.
                if (e.KeyCode == Keys.Return && e.Shift == false && e.Alt == false)
                {

                    if (enter键发送ToolStripMenuItem2.Checked)
                    {
                        if (e.Control == false)
                        {
                            SendMsg();
                            return;
                        }
                    }
                    else
                    {
                        if (e.Control)
                        {
                            SendMsg();
                            return;
                        }
                        else
                        {
                            // In Ctrl+Enter mode a plain Enter is replaced by a synthetic
                            // Shift+Enter to insert a line break; that keystroke re-enters this
                            // handler with Shift set, so it is not caught again.
                            SendKeys.SendWait("+{ENTER}");
                            return;
                        }
                    }
                }
            }
            catch { }
            #endregion
            //处理正在输入事件消息
            #region" 判断输入文字发送输入信息"
            try
            {
                // Throttle: while isSendingInputing is true no new notice is sent. The flag is
                // cleared by SendInputInfos after its 10-second sleep, or by SendMsg. Space and
                // keys held with Ctrl or Shift never send a notice.
                if (isSendingInputing)
                    return;
                if (e.KeyCode == Keys.Space || e.Control == true || e.Shift == true)
                    return;
                try
                {
                    // Stops any earlier notice thread before starting a new one; the abort
                    // exception is swallowed.
                    if (SendInputThread != null)
                        SendInputThread.Abort();
                }
                catch { }

                // The flag is set before the thread starts, so keys pressed in quick succession
                // return at the check above instead of starting more threads.
                isSendingInputing = true;

                SendInputThread = new Thread(new ThreadStart(SendInputInfos));
                SendInputThread.IsBackground = true;
                SendInputThread.Start();
            }
            catch { }
            #endregion

        }

        /// <summary>
        /// 发送消息的主程序
        /// </summary>
        private void SendMsg()
        {
            // Order matters: the input box is cleared only after the payload is built and passes
            // the size check, so a message that is too large or fails to package stays in the box
            // for editing.
            try
            {
                #region 判断是否有文本内容或文件附件
                // Returns only when the text is null and there are no images; empty text with no
                // images still goes on.
                if (InputBox.BodyInnerText == null && ((WebBrowser)InputBox).Document.Images.Count == 0)
                    return;
                #endregion

                #region 提取文件附件
                //获取输入框中的图片表情名
                string[] imageList = InputBox.CysabexGetImages();

                //创建文件图片附件
                List<byte[]> BytesFileList = new List<byte[]>();
                List<string> ImageNameList = new List<string>();

                //表情的默认路径
                string ImageFolderStr = ClientStaticDataClass.GetSelnoRexDefaltFaceFolder.Replace("\\", "/") + "/";

                //临时记录图片表情默认路径的字符串参数
                string ImageFolderStr2 = ImageFolderStr;

                bool ImgeflolderInited = false;

                //对输入框记录的图片对象进行遍厉
                for (int i = 0; i < imageList.Length; i++)
                {
                    //获取单个图片的路径
                    string filePath = imageList[i].Replace("file:///", "").Replace("FILE:///", "").Replace("File:///", "");

                    //判断文件是否存在 如果不存在，就合成一个文件名来作为文件存在判断
                    if (!System.IO.File.Exists(filePath))
                    {
                        // When the stripped path does not exist, it is URL-decoded, for example
                        // turning "%20" into a space, and tried again below.
                        filePath = HttpUtility.UrlDecode(filePath);
                    }
                    try
                    {
                        // A remaining bare "file:" prefix is removed; a path shorter than five
                        // characters makes Substring throw, which is caught and leaves the path
                        // unchanged.
                        if (filePath.Substring(0, 5).ToLower() == "file:")
                        {
                            filePath = filePath.Substring(5);
                        }
                    }
                    catch { }
                    //如果这张图片是一个默认类型的图片，就不再发送
                    if (filePath.ToLower().IndexOf(ImageFolderStr2.ToLower()) > -1)
                    {
                        if (!ImgeflolderInited)
                        {
                            ImageFolderStr = imageList[i].Replace(System.IO.Path.GetFileName(filePath), "");
                            ImgeflolderInited = true;
                        }
                    }
                    else
                    {
                        //判断如果图片文件存在的话
                        if (System.IO.File.Exists(filePath))
                        {
                            // The bytes and the original src string are added together, after the
                            // read succeeds, so the two lists stay index-aligned; an unreadable
                            // file is left out of both.
                            try
                            {
                                //将图片文件转成二进包
                                byte[] FileByte = System.IO.File.ReadAllBytes(filePath);
                                //将二进文件添加到list集合
                                BytesFileList.Add(FileByte);
                                //将图片名添加到list集合
                                ImageNameList.Add(imageList[i]);
                            }
                            catch { }
                        }
                    }
                }
                #endregion

                #region 发送数据操作
                //声明一个数据结构 （包含消息ID，详细信息，文件图片附件list集合）
                SelnoRex_UserMsg_Sturct ClientSendMsg = new SelnoRex_UserMsg_Sturct();
                SelnoRex_Msg_Sturct msgdata = new SelnoRex_Msg_Sturct();


                // One GUID in "N" format (32 hex digits, no hyphens) serves as the ID in the
                // message, the envelope, the local store and the HTML div id.
                string id = System.Guid.NewGuid().ToString("N");
                        //去除脚本
                string 带特殊图片路径的html = ClientStaticDataClass.RemoveCommandStr(InputBox.BodyHtml);
                string InputBoxHtml = ClientStaticDataClass.RemoveCommandStr(InputBox.BodyHtml.Replace(ImageFolderStr, "CysabexStudioFaceImagesReplace2008"));

                ClientSendMsg.ID = id;
                ClientSendMsg.Detail = InputBoxHtml;
                if (chk_Sign_Msg.Checked)
                {
                    // When chk_Sign_Msg is checked, OtherData carries this fixed string; otherwise
                    // OtherData is left unset.
                    ClientSendMsg.OtherData = "3f852891-3a99-4dbf-bc27-2efd387e542e";
                }
                ClientSendMsg.ImageList = BytesFileList;
                ClientSendMsg.ImagePathList = ImageNameList;
                // Server time in "yyyy-MM-dd HH:mm:ss" becomes the div title that the recall
                // handler parses back for its one-minute check.
                ClientSendMsg.MsgDateTime = ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                ClientSendMsg.UserNo = ClientStaticDataClass.UserNo;
                ClientSendMsg.ToUserNo = Stn._UserNo;
                byte[] UerMsgBytes = SelnoRex_Standard_Class.ObjectToBytes(ClientSendMsg);
                // A packaging failure is logged and ends the send before anything is shown, saved
                // or cleared.
                if (UerMsgBytes == null)
                {
                    ClientStaticDataClass.LogWrite("消息内容封包出错.");
                    return;
                }
                // The limit is 2097152 bytes (2 × 1024 × 1024): a payload of 2,097,153 bytes is
                // refused with an error line, and the input box keeps its content.
                if (UerMsgBytes.Length > 2097152)
                {
                    string warmstr = "数据太大，无法进行发送。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        warmstr = CysabexSetLanguage.GetShowString(157);
                    }
                    ShowMsgToShowBox("<Font color=#999999 style=\"font-size:12px; font-family:宋体;\">" + warmstr + "</Font><br>", SelnoRex_UserMsg_Type.Error);
                    return;
                }

                msgdata.Id = id;
                // "UMSG" marks a chat message; the other heads this file sends are "UBAM" for
                // recall, "URDM" for read receipts, "UUSF" for file recall and "UINP" for typing
                // notices.
                msgdata.DataHead = "UMSG";
                msgdata.Detail = UerMsgBytes;
                msgdata.ToUserNo = Stn._UserNo;
                msgdata.UserNo = ClientStaticDataClass.UserNo;
                #endregion

                #region 提取文本信息
                try
                {
                    //清空输入框
                    InputBox.CysabexReset();
                }
                catch { }

                #endregion


                ClientSendMsg.Detail = InputBoxHtml;
                // The message is saved locally, with local face paths, before the network send, so
                // it is in local history even if sending fails.
                MT.UserMsgSaveToLocal(id, ClientStaticDataClass.UserNo, Stn._UserNo, 带特殊图片路径的html, ClientSendMsg.MsgDateTime, ClientUserDataBaseClass.UserMsgType.Msg, 0);


                #region 发送数据
                //添加消息到ShowBox
                MT.LastLinkUserAddNode(Stn, 0);
                // The message is displayed before sending; a failed send adds an error line below
                // it instead of removing it.
                ShowMsgInfo(ClientSendMsg, true);
                //发送数据

                bool isSend = MT.SendDataToUser(msgdata, Stn);
                try
                {
                    // Sending a message ends any pending typing-notice thread and clears the
                    // throttle, so the next keystroke notifies the peer again.
                    if (SendInputThread != null)
                        SendInputThread.Abort();
                }
                catch { }
                isSendingInputing = false;
                if (isSend == false)
                {
                    string ok = ".....信息发送失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        ok = CysabexSetLanguage.GetShowString(313);
                    }
                    ShowMsgToShowBox("<Font color=#999999 style=\"font-size:12px; font-family:宋体;\">" + ok + "</Font><br>", SelnoRex_UserMsg_Type.Error);
                }
                #endregion
            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("发送私聊信息出错:" + e.ToString());
            }
        }

        #endregion

        #region" -- 公共方法 -- "

        public void MsgSendedError(string detail)
        {
            // Shows the given detail followed by the localized send-failure text as a grey error
            // line.
            string ok = ".....信息发送失败!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                ok = CysabexSetLanguage.GetShowString(313);
            }
            ShowMsgToShowBox("<Font color=#999999 style=\"font-size:12px; font-family:宋体;\">" + detail + "<br>" + ok + "</Font><br>", SelnoRex_UserMsg_Type.Error);
        }

        #endregion

        #region" -- 消息删除及撤回功能 --"
        private void 删除消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The target message ID is read from the delete item's Tag; if the local delete
                // reports failure, the display is left unchanged.
                string deleId = 删除消息ToolStripMenuItem.Tag.ToString();
                if (ClientUserDataBaseClass.UserMsgDelete(deleId) == false)
                    return;

                HtmlElement el = ((WebBrowser)ShowBox).Document.GetElementById(deleId);
                string outStrMsg = "消息已删除";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    outStrMsg = CysabexSetLanguage.GetShowString(814);
                }
                // Only the div's inner HTML is replaced, so the div and its id stay and a later
                // DoBackMsg for the same ID still finds it. No message is sent to the peer.
                el.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + outStrMsg + "</div>";

            }
            catch { }

        }

        private void 撤回消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Recall reads the ID from the same Tag as delete.
                string deleId = 删除消息ToolStripMenuItem.Tag.ToString();
                DateTime DTime = DateTime.Parse(((WebBrowser)ShowBox).Document.GetElementById(deleId).GetAttribute("title").ToString());
                //如果消息时间超过1分钟
                TimeSpan span = ClientServerDataClass.GetServerDateTime - DTime;
                // The age is server time minus the div's title time. Example: sent 10:00:00 and
                // now 10:01:05 gives 65 s, which is over 60, so the recall is refused.
                if (span.TotalSeconds > 60)
                {
                    string warmstr = "消息已超过1分钟，无法撤回。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        warmstr = CysabexSetLanguage.GetShowString(815);
                    }
                    Dialog.ShowMsgBox(warmstr, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                SelnoRex_Msg_Sturct ClientSendMsg = new SelnoRex_Msg_Sturct();
                ClientSendMsg.Id = deleId;
                ClientSendMsg.DataHead = "UBAM";
                ClientSendMsg.ToUserNo = Stn._UserNo;
                ClientSendMsg.UserNo = ClientStaticDataClass.UserNo;
                bool issend = MT.SendDataToUser(ClientSendMsg, Stn);
                // Only a successful "UBAM" send deletes the local copy and marks the view as
                // recalled; ClientDoBackMsg below is called either way.
                if (issend == true)
                {
                    ClientUserDataBaseClass.UserMsgDelete(deleId);
                    DoBackMsg(deleId);

                }
                ClientServerDataClass.ClientDoBackMsg(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, deleId, false);
            }
            catch { }
        }

        public void DoBackMsg(string msgid)
        {
            try
            {
                // Re-invokes itself on the UI thread when needed; an ID with no element on the
                // page is ignored.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyVoidStringFun(DoBackMsg), msgid);
                    return;
                }

                HtmlElement el = ((WebBrowser)ShowBox).Document.GetElementById(msgid);
                if (el == null)
                    return;
                string outStrMsg = "消息已撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    outStrMsg = CysabexSetLanguage.GetShowString(816);
                }
                el.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + outStrMsg + "</div>";

            }
            catch { }
        }


        private void DoSendCallBackMsg(string msgid)
        {
            //通知对方已收到消息
            try
            {
                // Sends a "URDM" receipt carrying the received message's ID back to Stn's user
                // number.
                SelnoRex_Msg_Sturct ClientSendMsg = new SelnoRex_Msg_Sturct();
                ClientSendMsg.Id = msgid;
                ClientSendMsg.DataHead = "URDM";
                ClientSendMsg.ToUserNo = Stn._UserNo;
                ClientSendMsg.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToUser(ClientSendMsg, Stn);
            }
            catch { }
        }

        public void DoCallBackMsg(string msgid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyVoidStringFun(DoCallBackMsg), msgid);
                    return;
                }

                // Swaps n2.jpg for n1.jpg in the style of the "img_"+ID cell that ShowMsgInfo
                // added to a sent message; an ID that is not on the page is ignored.
                HtmlElement el = ((WebBrowser)ShowBox).Document.GetElementById("img_" + msgid);
                if (el == null)
                    return;

                el.Style = el.Style.Replace("/n2.jpg", "/n1.jpg");
            }
            catch { }
        }

        /// <summary>
        /// 撤回文件传送，要求对方不再接收文件
        /// </summary>
        /// <param name="sendid"></param>
        private void userUndoSendFile(string sendid)
        {
            //请求服务器 这个文件不再传送给对方，并撤回这个文件给对方
            try
            {
                // The server must accept the recall first; only then is "UUSF" sent to the peer
                // and the recalled notice shown, and otherwise a warning dialog appears.
                if (ClientServerDataClass.ClientUserSendFileRecv(sendid, Stn._UserNo) == false)
                {
                    string warmstr = "撤回失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        warmstr = CysabexSetLanguage.GetShowString(817);
                    }
                    Dialog.ShowMsgBox(warmstr, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                SelnoRex_Msg_Sturct ClientSendMsg = new SelnoRex_Msg_Sturct();
                ClientSendMsg.Id = sendid;
                ClientSendMsg.DataHead = "UUSF";
                ClientSendMsg.ToUserNo = Stn._UserNo;
                ClientSendMsg.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToUser(ClientSendMsg, Stn);

                //将自己发文件的显示界面改显示为文件已撤回
                string outStrMsg = "文件已撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    outStrMsg = CysabexSetLanguage.GetShowString(818);
                }
                string html = "<div style='text-align:center;font-size:12px;color:#999999'>" + outStrMsg + "</div>";
                ShowMsgToShowBox(html, true);
            }
            catch { }
        }

        public void UserDoUndoSendFile(string id)
        {
            //在传送文件面板中显示的已撤回信息删除
            try
            {
                // Looks for the UserRecvFileItemControl whose _SendId matches. A non-matching item
                // resets item to null, and any other control gives null through the as cast, so
                // after the loop null means no match.
                UserRecvFileItemControl item = null;
                foreach (Control Pc in PanelSendfile_Space.Controls)
                {
                    item = Pc as UserRecvFileItemControl;
                    if (item != null)
                    {
                        if (item._SendId == id)
                            break;
                        else
                            item = null;
                    }
                }
                if (item == null)
                    return;
                try
                {
                    // The item is hidden and disposed before the recalled notice is added to
                    // ShowBox.
                    item.Visible = false;
                    item.Dispose();

                    string outStrMsg = "文件已撤回";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        outStrMsg = CysabexSetLanguage.GetShowString(818);
                    }

                    string html = "<div style='text-align:center;font-size:12px;color:#999999'>" + outStrMsg + "</div>";
                    ShowMsgToShowBox(html, true);
                }
                catch { }
            }
            catch { }
        }
        #endregion

        #region" -- 判断对方正在输入信息 --"
        private void SendInputInfos()
        {
            //通知对方正在输入
            try
            {
                // Each notice gets a fresh ID and the "UINP" head.
                string id = System.Guid.NewGuid().ToString("N");
                SelnoRex_Msg_Sturct ClientSendMsg = new SelnoRex_Msg_Sturct();
                ClientSendMsg.Id = id;
                ClientSendMsg.DataHead = "UINP";
                ClientSendMsg.ToUserNo = Stn._UserNo;
                ClientSendMsg.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToUser(ClientSendMsg, Stn);
            }
            catch { }
            // The 10-second sleep keeps isSendingInputing true, so at most one notice goes out per
            // 10 seconds of typing. An abort from SendMsg or the key handler ends the sleep early,
            // and those callers set the flag themselves.
            Thread.Sleep(10000);
            //本地标记
            isSendingInputing = false;
        }

        public void SetInputInfos()
        {
            try
            {
                // Repeated notices while the indicator is showing are ignored; Stn_OnRecvMsg
                // clears IsShowInputing when it aborts the thread.
                if (IsShowInputing)
                    return;
                IsShowInputing = true;
                SetInputInfos_thread = new Thread(new ThreadStart(SetInputInfos_fun));
                SetInputInfos_thread.IsBackground = true;
                SetInputInfos_thread.Start();
            }
            catch { }
        }
        void SetInputInfos_fun()
        {
            try
            {
                // Appends the localized typing text to the title for 10 seconds, then restores the
                // plain node text and clears the thread reference.
                string inp = "正在输入...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    inp = CysabexSetLanguage.GetShowString(597);
                }

                inp = "   " + inp;
                this.BeginInvoke(new MethodInvoker(delegate { this.Text = ((TreeNode)Stn).Text + inp; }));

                Thread.Sleep(10000);

                IsShowInputing = false;
            }
            catch { }
            try
            {
                SetInputInfos_thread = null;
                this.BeginInvoke(new MethodInvoker(delegate { this.Text = ((TreeNode)Stn).Text; }));
            }
            catch { }
        }
        #endregion




        #region *** 右侧面板的控制代码 ***
        private void btn_MySelectPanl_Up_MouseClick(object sender, MouseEventArgs e)
        {
            // The up and down buttons both call the same method, which moves to another control
            // marked "Show".
            set_panl_Right_show_control_next();
        }

        private void btn_MySelectPanl_Down_MouseClick(object sender, MouseEventArgs e)
        {
            set_panl_Right_show_control_next();
        }

        private void panl_Right_SizeChanged(object sender, EventArgs e)
        {
            set_panl_Right_control();
        }
        void set_panl_Right_control()
        {
            try
            {
                //遍历所有的控件，全部指定为跟随PANL放大
                foreach (Control Pc in panl_Right.Controls)
                {
                    //让每个控件都跟随上层控件的变化，而变化
                    Pc.Width = panl_Right.Width - panl_Right.Padding.Left - panl_Right.Padding.Right;
                    // Every child fills the panel minus its padding: a panel 200 wide with 5 px
                    // padding on each side gives children 190 px width.
                    Pc.Height = panl_Right.Height - panl_Right.Padding.Top - panl_Right.Padding.Bottom;
                }
            }
            catch (Exception e) { ClientStaticDataClass.LogWrite("调整右侧信息栏尺寸时异常:" + e.ToString()); }
        }
        /// <summary>
        /// 在右侧设置所需显示的控件
        /// </summary>
        /// <param name="showct">要显示的控件</param>
        /// <param name="isShow">显示或隐藏</param>
        void set_panl_Right_show_control(Control showct, bool isShow)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-invokes itself on the UI thread when needed. Tag holds extra width in
                    // pixels and defaults to 0 when unset.
                    this.Invoke(new MyInvokeControlVoid(set_panl_Right_show_control), showct, isShow);
                    return;
                }
                if (showct == null)
                    return;
                #region" 将要求显示的控件的描述设置为Show 指定其所需要显示的方式 "
                //将要求显示的控件的描述设置为Show
                if (showct.Tag == null)
                    showct.Tag = 0;
                if (isShow)
                {
                    showct.AccessibleDescription = "Show";
                    //将属性描述为Show的控件分层布置
                    showct.BringToFront();
                }
                else
                {
                    // On hide, the first control still marked "Show" becomes current; if none is
                    // left, panl_UserInfo is marked and shown as the fallback.
                    showct.AccessibleDescription = "";
                    //将属性描述不为Show的控件分层布置
                    showct.SendToBack();
                    //判断所有控件，是否有一个描述为Show的，如果没有，就将panl_UserInfo设置为唯一Show的值
                    showct = null;
                    foreach (Control ct in panl_Right.Controls)
                    {
                        if (ct.AccessibleDescription == "Show")
                        {
                            showct = ct;
                            break;
                        }
                    }
                }
                #endregion
                if (showct == null)
                {
                    showct = panl_UserInfo;
                    panl_UserInfo.BringToFront();
                    panl_UserInfo.AccessibleDescription = "Show";
                }

                int ShowCounter = 0;
                foreach (Control Pc in panl_Right.Controls)
                {
                    if (Pc.AccessibleDescription == "Show")
                    {
                        ShowCounter++;
                    }
                }
                // The next button appears only when more than one control is marked "Show".
                if (ShowCounter > 1)
                {
                    showRigthPanl_NextButton.Visible = true;
                }
                else
                {
                    showRigthPanl_NextButton.Visible = false;
                }

                // Widths come from the current control's Tag: Tag 100 gives a panel of 156+100=256
                // and a form of 568+100=668. When the panel is currently wider than 156 it is
                // resized before the form; otherwise the form is resized first.
                int ExWidth = int.Parse(showct.Tag.ToString());

                if (panl_Right.Width > 156)
                {
                    panl_Right.Width = 156 + ExWidth;
                    this.Width = 568 + ExWidth;
                }
                else
                {
                    this.Width = 568 + ExWidth;
                    panl_Right.Width = 156 + ExWidth;
                }

            }
            catch (Exception e)
            {
                ClientStaticDataClass.LogWrite("设置右侧信息栏可显示的控件:" + e.ToString());

            }
        }

        /// <summary>
        /// 显示右侧控件的下一个控件
        /// </summary>
        void set_panl_Right_show_control_next()
        {
            try
            {
                Control showct = null;
                // Without a break this picks the last marked control in collection order.
                // BringToFront then moves it to index 0, so the next call picks a different one
                // and repeated clicks cycle through all marked controls.
                foreach (Control ct in panl_Right.Controls)
                {
                    if (ct.AccessibleDescription == "Show")
                    {
                        showct = ct;

                    }
                }
                if (showct == null)
                    showct = panl_UserInfo;

                //将属性描述为Show的控件分层布置
                showct.BringToFront();

                if (showct.Tag == null)
                    showct.Tag = 0;
                // Width rule as in set_panl_Right_show_control: 156 and 568 plus the control's
                // Tag.
                int c = int.Parse(showct.Tag.ToString());
                if (panl_Right.Width > 156)
                {
                    panl_Right.Width = 156 + c;
                    this.Width = 568 + c;
                }
                else
                {
                    this.Width = 568 + c;
                    panl_Right.Width = 156 + c;
                }


            }
            catch
            {
            }
        }
        int set_panl_Right_show_control_getCount()
        {
            int v = 0;
            try
            {
                foreach (Control ct in panl_Right.Controls)
                {
                    if (ct.AccessibleDescription == "Show")
                    {
                        v++;

                    }
                }
            }
            catch { }
            // Returns the count of controls marked "Show", or whatever was counted before an
            // exception.
            return v;
        }
        #endregion

        #region" 右边的用户界面资料显示 "
        void LoadUsrInfo()
        {

            // Text fields are filled first, then the photo.
            LoadUsrInfo_fun();
            LoadUserPhoto();
        }
        void LoadUsrInfo_fun()
        {

            try
            {
                //显示用户的名字和工号
                txtUserName.Text = ((TreeNode)Stn).Text + "(" + Stn._UserNo + ")";

                //获取当前用户的本地数据信息
                DataTable dt = MT.GetUserLocalData(Stn._UserNo);
                // With no local row, the calling thread sleeps 5 s and tries again, then asks
                // MT.GetUserRemoteData and reads the local data once more.
                if (dt == null)
                {
                    Thread.Sleep(5000);
                    dt = MT.GetUserLocalData(Stn._UserNo);
                    if (dt == null)
                    {
                        MT.GetUserRemoteData(Stn._UserNo);
                        dt = MT.GetUserLocalData(Stn._UserNo);
                    }
                }
                if (dt == null)
                {
                    return;
                }
                // A null or empty result leaves only the name line filled in.
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                //显示用户的电话 性别 手机 职位 电子邮件 
                UsTelTxt.Text = dt.Rows[0]["UserTel"].ToString();

                // UserSex 1 shows male and 2 female; any other value, or text that fails to parse
                // (left at 0), shows the unknown label.
                int iuserSex = 0;
                try
                {
                    iuserSex = int.Parse(dt.Rows[0]["UserSex"].ToString());
                }
                catch { }
                string Unknow = "保密";
                string Man = "男";
                string WoMan = "女";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    Unknow = CysabexSetLanguage.GetShowString(454);
                    Man = CysabexSetLanguage.GetShowString(455);
                    WoMan = CysabexSetLanguage.GetShowString(456);
                }
                switch (iuserSex)
                {
                    case 1:
                        txt_Sex.Text = Man;
                        break;
                    case 2:
                        txt_Sex.Text = WoMan;
                        break;
                    default:
                        txt_Sex.Text = Unknow;
                        break;
                }
                txtMobile.Text = dt.Rows[0]["UserMobile"].ToString();
                UsZWTxt.Text = dt.Rows[0]["UserZW"].ToString();
                txt_Email.Text = dt.Rows[0]["UserEmail"].ToString();
                //显示部门名称
                string[] groupList = ClientServerDataClass.ClientGetUserWorkGroup_Pro(Stn._UserNo, MT.WorkGroupDataTable);
                txt_WorkGroup.Text = "";
                if (groupList != null)
                {
                    // Each group goes on its own bracketed line, then a blank line and UserDetail:
                    // groups {"A","B"} give "[A]\r\n[B]\r\n\r\n" followed by the detail.
                    for (int i = 0; i < groupList.Length; i++)
                    {
                        txt_WorkGroup.Text += "[" + groupList[i] + "]\r\n";
                    }
                }
                txt_WorkGroup.Text += "\r\n" + dt.Rows[0]["UserDetail"].ToString();
            }
            catch { }
        }
        void LoadUserPhoto()
        {
            try
            {
                // Cleared first, so a missing photo leaves the box empty rather than showing the
                // previous one.
                picUserPhoto.Image = null;

                Image bmp = MT.UserPhotoLoadLocal(Stn._UserNo);
                if (bmp == null)
                {
                    return;
                }
                // An image smaller than the box in both dimensions is centered at its own size;
                // anything else is stretched to fill the box.
                if (bmp.Width < picUserPhoto.Width && bmp.Height < picUserPhoto.Height)
                {
                    picUserPhoto.SizeMode = PictureBoxSizeMode.CenterImage;
                }
                else
                {
                    picUserPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                picUserPhoto.Image = bmp;
            }
            catch
            {
            }
        }
        #endregion
    }
}
