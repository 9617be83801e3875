/*
 * Shows one contact's or one group's chat history as HTML in the embedded browser, 30 messages per
 * page. ShowNode queues the load on a pool thread, where the message count is read; page-list
 * building and rendering are then marshalled back to the UI thread, and the progress bar is shown
 * around the whole load. Each rendered page gets a script block prepended, and once the page loads
 * this control becomes window.external, so clicks inside the page call back into OnCysabexCommand
 * and OnCysabexOpenFiles. Stn, the comPages selection and the Tags of menu_Msg carry state between
 * the loaders, the paging handlers and the delete/revoke menu.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Threading;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    [ComVisible(true)]
    public partial class UserMsgShortShowControl : UserControl
    {
        /// <summary>
        /// Forwarding files, sending revoke notices and opening the full history window all go
        /// through this field without a null check, so it must be assigned before any of those
        /// actions can run.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// Holds the node last passed to ShowNode or SerachMsg; paging, the "更多" label and the
        /// revoke and undo handlers all read it.
        /// </summary>
        public CysabexUserTreeNode Stn;
        /// <summary>
        /// Signature used to marshal progress bar visibility onto the UI thread from the worker
        /// started by ShowNode.
        /// </summary>
        delegate void HideProgressbarVoid(bool hide);

        public UserMsgShortShowControl()
        {
            InitializeComponent();
        }

        private void UserMsgShortShowControl_Load(object sender, EventArgs e)
        {
            // With the default language the designer texts stay as they are; any other setting
            // replaces them from the language table.
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }
        }

        /// <summary>
        /// Toggles the "更多" label, whose click opens the full history window for Stn.
        /// </summary>
        public bool ShowAllMsbButton
        {
            get
            {
                return label1.Visible;
            }
            set
            {
                label1.Visible = value;
            }
        }

        public void ShowNode(CysabexUserTreeNode stn)
        {
            // Returns at once; the count query and rendering happen later, so callers cannot
            // assume the browser is filled when this returns.
            ThreadPool.QueueUserWorkItem(ShowNode_Fun, stn);
        }
        private void ShowNode_Fun(object obj)
        {
            CysabexUserTreeNode stn = obj as CysabexUserTreeNode;
            // A non-node argument is ignored before the progress bar is touched, so no show/hide
            // pair is left unbalanced.
            if (stn == null)
            {
                return;
            }
            Stn = stn;
            // Invoke is synchronous, so the bar is visible before the query starts; passing true
            // makes it visible because the value is assigned straight to Visible.
            Invoke(new HideProgressbarVoid(HideProgressbarVoid_Fun), true);
            // Type 1 is loaded as a user's messages and type 3 as a group's; any other type just
            // shows and hides the bar.
            switch (stn._TreeType)
            {
                case 1://用户消息
                    ShowUserMsgFun(stn);
                    break;
                case 3://群消息
                    ShowMsgGroupMsgFun(stn);
                    break;
                default:
                    break;
            }
            // Runs only after the loaders' own synchronous Invoke has rendered the page, so the
            // bar stays up for the whole load.
            Invoke(new HideProgressbarVoid(HideProgressbarVoid_Fun), false);
        }
        private void HideProgressbarVoid_Fun(bool hide)
        {
            try
            {
                // Any exception from changing visibility is swallowed so the worker thread can
                // still finish.
                cysabexColorProgressBar1.Visible = hide;
            }
            catch
            { }
        }

        /// <summary>
        /// Unlike ShowNode this runs on the caller's thread, and SetPageNum(0) collapses the page
        /// list to the single entry "1" because search results are not paged.
        /// </summary>
        public void SerachMsg(CysabexUserTreeNode stn, string text, string date)
        {
            if (stn == null)
            {
                return;
            }
            Stn = stn;
            SetPageNum(0);
            switch (stn._TreeType)
            {
                case 1:
                    SerachMsg_User(stn, text, date);
                    break;
                case 3:
                    SerachMsg_MsgGroup(stn, text, date);
                    break;
            }
        }

        /// <summary>
        /// 聊天记录查询
        /// </summary>
        /// <param name="text"></param>
        private void SerachMsg_User(CysabexUserTreeNode stn, string text, string date)
        {
            // Only the empty string selects the undated search; any other date value, null
            // included, goes to the dated overload.
            if (date == "")
            {
                webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.UserMsgSearch(stn.Name, stn.Text, text);
            }
            else
            {
                webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.UserMsgSearch(stn.Name, stn.Text, text, date);
            }
        }

        /// <summary>
        /// 聊天记录查询
        /// </summary>
        /// <param name="text"></param>
        private void SerachMsg_MsgGroup(CysabexUserTreeNode stn, string text, string date)
        {
            if (date == "")
            {
                // The group search is keyed by the node's Name alone, without the display text the
                // user search also receives.
                webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.MsgGroupMsgSearch(stn.Name, text);
            }
            else
            {
                webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.MsgGroupMsgSearch(stn.Name, text, date);
            }
        }

        /// <summary>
        /// HTML脚本
        /// </summary>
        string getStriptStr()
        {
            // Both functions forward to window.external, which is this control once
            // DocumentCompleted sets ObjectForScripting; their targets must stay public with
            // matching names and parameter counts, and the class must remain ComVisible, or the
            // calls from the page fail.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script language='JavaScript'>");
            sb.AppendLine("function _OpenFiles(filepaths)");
            sb.AppendLine("{");
            sb.AppendLine("   window.external.OnCysabexOpenFiles(filepaths);");
            sb.AppendLine("}");

            sb.AppendLine("function _RunObject(buttonid,Command)");
            sb.AppendLine("{");
            sb.AppendLine("    window.external.OnCysabexCommand(buttonid,Command);");
            sb.AppendLine("}");
            sb.AppendLine("</script>");
            return sb.ToString();
        }

        /// <summary>
        /// 功能控件
        /// Command => 命令参数
        /// </summary>
        public void OnCysabexCommand(string buttonid, string Command)
        {
            // The download command is checked before buttonid and handed to the hosting form only
            // when that form is a MsgGroupForm; otherwise it is dropped.
            if (Command == "DownloadDocuments")
            {
                MsgGroupForm mgf = FindForm() as MsgGroupForm;
                if (mgf != null)
                {
                    mgf.OnCysabexCommand(buttonid, Command);
                }
                return;
            }
            switch (buttonid)
            {
                case "ReSendFile":
                    // The command carries a path with '?' where the file path has backslashes, and
                    // they are restored before forwarding.
                    MT.ForwardingFile(Command.Replace("?", "\\"));
                    break;
                case "dobackMsg":
                    // The menu is placed in browser client coordinates by subtracting the
                    // browser's screen origin from the mouse position; with the browser at
                    // (200,150) and the mouse at (350,400) the menu opens at (150,250).
                    var ppp = webBrowser1.PointToScreen(new Point(0, 0));
                    // The menu Tag records whether this is a private or a group message, and both
                    // menu items get the message id, so the delete and revoke handlers choose the
                    // right table and protocol.
                    menu_Msg.Tag = "dobackMsg";
                    menu_Msg.Items[0].Tag = Command;
                    menu_Msg.Items[1].Tag = Command;
                    menu_Msg.Show(webBrowser1, Control.MousePosition.X - ppp.X, Control.MousePosition.Y - ppp.Y);
                    break;
                case "dobackGroupMsg":
                    var ppp2 = webBrowser1.PointToScreen(new Point(0, 0));
                    menu_Msg.Tag = "dobackGroupMsg";
                    menu_Msg.Items[0].Tag = Command;
                    menu_Msg.Items[1].Tag = Command;
                    menu_Msg.Show(webBrowser1, Control.MousePosition.X - ppp2.X, Control.MousePosition.Y - ppp2.Y);
                    break;
                case "UndoSendFile":
                    userUndoSendFile(Command);
                    break;
            }
        }
        /// <summary>
        /// 打开文件
        /// </summary>
        public void OnCysabexOpenFiles(string filepaths)
        {
            try
            {
                // Opens the file with its associated program; a missing file or a failed launch is
                // ignored.
                System.Diagnostics.Process.Start(filepaths.Replace("?", "\\"));
            }
            catch
            { }
        }
        private void userUndoSendFile(string sendid)
        {
            try
            {
                ///客户端向服务器发送添加文件收取的命令
                if (!ClientServerDataClass.ClientUserSendFileRecv(sendid, Stn._UserNo))
                {
                    // If the server refuses the undo, only a warning is shown and the other user
                    // is never notified.
                    string str = "撤回失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        str = CysabexSetLanguage.GetShowString(817);
                    }
                    Dialog.ShowMsgBox(str, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                ///发送撤回文件的结构数据

                SelnoRex_Msg_Sturct ssm = new SelnoRex_Msg_Sturct();
                // The "UUSF" notice to the other user is built only after the server has accepted
                // the undo, keyed by the same send id.
                ssm.Id = sendid;
                ssm.DataHead = "UUSF";
                ssm.ToUserNo = Stn._UserNo;
                ssm.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToUser(ssm, Stn);
                string str1 = "文件已撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    str1 = CysabexSetLanguage.GetShowString(818);
                }
                Dialog.ShowMsgBox(str1, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            { }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Set on every load so the script functions from getStriptStr reach this instance
                // as window.external.
                webBrowser1.ObjectForScripting = this;
                for (int i = 0; i < webBrowser1.Document.Links.Count; i++)
                {
                    // Links get target _blank and a click handler; webBrowser1_NewWindow cancels
                    // the browser's own new window, so the handler's external launch is what opens
                    // them.
                    webBrowser1.Document.Links[i].SetAttribute("target", "_blank");
                    webBrowser1.Document.Links[i].Click += new HtmlElementEventHandler(UserMsgShortShowControl_Click);
                }
                // Scrolls to the bottom before the image loop runs.
                ScrollToEndMethod();
                //获取图片的原始大小,设置html页面加载一完毕的时候进行
                for (int i = 0; i < webBrowser1.Document.Images.Count; i++)
                {
                    // Removing before adding keeps a single double-click subscription if the same
                    // element is processed again.
                    webBrowser1.Document.Images[i].DoubleClick -= new HtmlElementEventHandler(webBrowser1_DoubleClick);
                    webBrowser1.Document.Images[i].DoubleClick += new HtmlElementEventHandler(webBrowser1_DoubleClick);
                    string src = webBrowser1.Document.Images[i].GetAttribute("src").Replace("file:///", "").Replace("FILE:///", "").Replace("File:///", "");
                    if (!File.Exists(src))
                    {
                        src = HttpUtility.UrlDecode(src);
                    }
                    // An unreadable image returns 1x1 and matches neither branch; with the browser
                    // 524 wide the limit is 494, so an 800-wide image gets width 96% while a
                    // 300x200 image gets "width:300px;height:200px;".
                    Size size = GetImageSize(src);
                    if (size.Width > webBrowser1.Width - 30)
                    {
                        webBrowser1.Document.Images[i].Style = "width:96%;height:auto;";
                    }
                    else if (size.Width > 1)
                    {
                        webBrowser1.Document.Images[i].Style = "width:" + size.Width.ToString() + "px;height:" + size.Height.ToString() + "px;";
                    }
                }
            }
            catch
            { }
        }

        private void UserMsgShortShowControl_Click(object sender, HtmlElementEventArgs e)
        {
            HtmlElement he = sender as HtmlElement;
            try
            {
                // The link is opened with the default handler; if that throws, iexplore.exe is
                // started with the href, and a second failure is ignored.
                System.Diagnostics.Process.Start(he.GetAttribute("href"));
            }
            catch
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", he.GetAttribute("href"));
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 让滚动条滚动到最下方
        /// </summary>
        private void ScrollToEndMethod()
        {
            try
            {
                if (webBrowser1.Document == null)
                {
                    return;
                }
                // Scrolling 1000 pixels beyond the content height makes the view land at the
                // bottom.
                webBrowser1.Document.Window.ScrollTo(0, webBrowser1.Document.Body.ScrollRectangle.Height + 1000);
            }
            catch
            { }
        }

        /// <summary>
        /// The count query runs on the worker thread; building the page list and rendering touch
        /// controls, so they are marshalled to the UI thread together.
        /// </summary>
        private void ShowUserMsgFun(CysabexUserTreeNode stn)
        {
            int rCount;
            rCount = ClientUserDataBaseClass.UserMsgGetCount(stn._UserNo);
            Invoke(new MethodInvoker(delegate
            {
                SetPageNum(rCount);
                GetUserMsgDetail(stn);
            }));
        }
        /// <summary>
        /// 显示消息明细
        /// </summary>
        /// <param name="stn"></param>
        private void GetUserMsgDetail(CysabexUserTreeNode stn)
        {
            try
            {
                switch (stn._TreeType)
                {
                    case 1:
                        // The offset comes from the selected page: page 3 gives (3-1)*30 = 60, so
                        // rows 61 to 90 are requested; with no selection the exception is logged
                        // and the browser keeps its old page.
                        webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.UserMsgGetList(stn._UserNo, stn.Text, ((int.Parse(comPages.SelectedItem.ToString()) - 1) * 30), 30);
                        break;
                    case 3:
                        webBrowser1.DocumentText = getStriptStr() + ClientUserDataBaseClass.MsgGroupMsgGetList(stn.Name, ((int.Parse(comPages.SelectedItem.ToString()) - 1) * 30), 30);
                        break;
                    default:
                        // Node types other than 1 and 3 blank the browser.
                        webBrowser1.DocumentText = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("显示用户聊天记录时产生异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 打开图片
        /// </summary>
        private void webBrowser1_DoubleClick(object sender, HtmlElementEventArgs e)
        {
            try
            {
                string src = HttpUtility.UrlDecode(((HtmlElement)sender).GetAttribute("src"));
                src = src.ToLower().Replace("file:///", "").Replace("/", "\\");
                if (!File.Exists(src))
                {
                    return;
                }
                System.Diagnostics.Process.Start(src);
            }
            catch
            { }
        }
        /// <summary>
        /// 返回单个HTML文件中的图片尺寸
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private Size GetImageSize(string src)
        {
            // 1x1 marks a failed load for the caller; the image is disposed because Image.FromFile
            // keeps the file locked until then.
            Size size = new Size(1, 1);
            Image img = null;
            try
            {
                img = Image.FromFile(src);
                size = img.Size;
            }
            catch
            { }
            try
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
            catch
            { }
            return size;
        }

        /// <summary>
        /// 群消息显示
        /// </summary>
        /// <param name="stn"></param>
        private void ShowMsgGroupMsgFun(CysabexUserTreeNode stn)
        {
            // Same flow as the user variant, but the count is keyed by the group's Name.
            int rCount;
            rCount = ClientUserDataBaseClass.MsgGroupMsgGetCount(stn.Name);
            Invoke(new MethodInvoker(delegate
            {
                SetPageNum(rCount);
                GetUserMsgDetail(stn);
            }));
        }
        /// <summary>
        /// Only clears the stored messages; the browser content and page list stay until the next
        /// load.
        /// </summary>
        public bool MsgGroupMsgClear(string msgGroupId)
        {
            return ClientUserDataBaseClass.MsgGroupMsgClear(msgGroupId);
        }

        /// <summary>
        /// 设置页数选项
        /// </summary>
        /// <param name="rcount"></param>
        private void SetPageNum(int rcount)
        {
            try
            {
                // A count of zero is treated as one, so the list always holds at least page "1".
                if (rcount == 0)
                {
                    rcount = 1;
                }
                // Disabling the list makes comPages_SelectedIndexChanged ignore the rebuild, so
                // the loaders render exactly once through their explicit GetUserMsgDetail call.
                comPages.Enabled = false;
                comPages.Items.Clear();
                // Pages are rounded up: 61 messages give 61/30 = 2 plus one for the remainder, so
                // 3 pages, while 60 gives exactly 2.
                int a = rcount / 30;
                if (rcount % 30 != 0)
                {
                    a++;
                }
                string[] listitems = new string[a];
                for (int i = 0; i < a; i++)
                {
                    listitems[i] = (i + 1).ToString();
                }
                comPages.Items.AddRange(listitems);
                if (comPages.Items.Count > 0)
                {
                    // The last page is selected by default.
                    comPages.SelectedIndex = comPages.Items.Count - 1;
                }
                comPages.Enabled = true;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("设置页数:" + ex.ToString());
            }
        }

        private void comPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the reload while SetPageNum is rebuilding the list.
            if (!comPages.Enabled)
            {
                return;
            }
            CysabexUserTreeNode stn = Stn;
            if (stn == null)
            {
                return;
            }
            GetUserMsgDetail(stn);
        }

        private void btn_PageDown_MouseClick(object sender, MouseEventArgs e)
        {
            // Moving the selection raises SelectedIndexChanged, which reloads the page; at either
            // end the click does nothing.
            if (comPages.SelectedIndex < comPages.Items.Count - 1)
            {
                comPages.SelectedIndex += 1;
            }
        }

        private void btn_PageUp_MouseClick(object sender, MouseEventArgs e)
        {
            if (comPages.SelectedIndex > 0)
            {
                comPages.SelectedIndex -= 1;
            }
        }

        /// <summary>
        /// 聊天记录窗口
        /// </summary>
        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            // Passes Stn as it stands, which is null if nothing has been shown yet.
            MT.OpenShowMsgForm(Stn);
        }
		
		/// <summary>
        /// 清空显示
        /// </summary>
        public void Clear()
        {
            // Stn is kept, so paging after Clear reloads the previous node.
            webBrowser1.DocumentText = "";
            SetPageNum(0);
        }
		
		        /// <summary>
        /// 设置多语言
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(label1, 707);
                CysabexSetLanguage.SetControlText(label4, 608);
                CysabexSetLanguage.SetControlText(label3, 609);
                CysabexSetLanguage.SetControlText(btn_PageUp, 648);
                CysabexSetLanguage.SetControlText(btn_PageDown, 649);
            }
            catch
            {
            }
        }
        private void 删除消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both menu items carry the same message id from OnCysabexCommand; if the delete
                // fails the page is left unchanged, otherwise that message's element is replaced
                // with a gray notice.
                string msgid = 删除消息ToolStripMenuItem.Tag.ToString();
                bool issucc = false;
                if (menu_Msg.Tag.ToString() == "dobackMsg")
                {
                    issucc = ClientUserDataBaseClass.UserMsgDelete(msgid);
                }
                else
                {
                    issucc = ClientUserDataBaseClass.MsgGroupMsgDelete(msgid);
                }
                if (!issucc)
                {
                    return;
                }
                HtmlElement he = webBrowser1.Document.GetElementById(msgid);
                string value = "消息已删除";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    value = CysabexSetLanguage.GetShowString(814);
                }
                he.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + value + "</div>";
            }
            catch
            { }
        }
        private void 撤回消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string msgid = 删除消息ToolStripMenuItem.Tag.ToString();
                // The message time is read from the element's title attribute and compared with
                // server time; sent at 10:00:00 and checked at 10:01:05 gives 65 seconds, so the
                // revoke is refused.
                DateTime msgtime = DateTime.Parse(webBrowser1.Document.GetElementById(msgid).GetAttribute("title").ToString());
                if ((ClientServerDataClass.GetServerDateTime - msgtime).TotalSeconds > 60)
                {
                    string value = "消息已超过1分钟，无法撤回。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        value = CysabexSetLanguage.GetShowString(815);
                    }
                    Dialog.ShowMsgBox(value, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (menu_Msg.Tag.ToString() == "dobackMsg")
                {
                    // Private messages: the "UBAM" notice goes to the other user, the local copy
                    // and display are changed only if that send succeeds, and the server is told
                    // about the revoke either way.
                    SelnoRex_Msg_Sturct ssm = new SelnoRex_Msg_Sturct();
                    ssm.Id = msgid;
                    ssm.DataHead = "UBAM";
                    ssm.ToUserNo = Stn._UserNo;
                    ssm.UserNo = ClientStaticDataClass.UserNo;
                    if (MT.SendDataToUser(ssm, Stn))
                    {
                        ClientUserDataBaseClass.UserMsgDelete(msgid);
                        DoBackMsg(msgid);
                    }
                    ClientServerDataClass.ClientDoBackMsg(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, msgid, false);
                }
                else
                {
                    // Group messages: the id bytes are posted to the group under an 8-character id
                    // cut from a new GUID's hex string, and a failed post aborts everything; after
                    // that the server, the local table, the display and a "UGMS" notice to the
                    // server follow in order.
                    byte[] tstr = Encoding.UTF8.GetBytes(msgid);
                    if (!ClientServerDataClass.ClientMsgGroupAddMsgTo(Stn.Name, System.Guid.NewGuid().ToString("N").Substring(16, 8), ClientStaticDataClass.UserNo, tstr, 4))
                    {
                        return;
                    }
                    ClientServerDataClass.ClientDoBackMsg(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, msgid, true);
                    ClientUserDataBaseClass.MsgGroupMsgDelete(msgid);
                    DoBackMsg(msgid);
                    SelnoRex_Msg_Sturct ssm1 = new SelnoRex_Msg_Sturct();
                    ssm1.Id = Stn.Name;
                    ssm1.DataHead = "UGMS";
                    ssm1.ToUserNo = "MsgGroup";
                    ssm1.UserNo = ClientStaticDataClass.UserNo;
                    if (MT.SendDataToServer(ssm1))
                    {
                        ClientUserDataBaseClass.MsgGroupMsgDelete(msgid);
                        DoBackMsg(msgid);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// May be called from other threads; it re-invokes itself on the UI thread before touching
        /// the document, and a missing element is swallowed.
        /// </summary>
        public void DoBackMsg(string msgid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyVoidStringFun(DoBackMsg), msgid);
                    return;
                }
                HtmlElement he = webBrowser1.Document.GetElementById(msgid);
                string value = "消息已撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    value = CysabexSetLanguage.GetShowString(816);
                }
                he.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + value + "</div>";
            }
            catch
            {
            }
        }

        private void webBrowser1_NewWindow(object sender, CancelEventArgs e)
        {
            // Every new-window request is cancelled, so links open only through
            // UserMsgShortShowControl_Click.
            e.Cancel = true;
        }
    }
}
