/*
 * Runs the compose and display side of a group chat window. Images reach InputBox from a file
 * dialog, the clipboard, a screenshot or the drawing panel. SendMsg collects those images and the
 * input HTML and starts SendMsg_Fun on a background thread, which serializes the message, enforces
 * a 2 MB limit, posts it, and echoes it through ShowMsgInfo and ShowMsgToShowBox. Received
 * messages take the same rendering path. Each rendered message is a div whose id and title are
 * later read by the delete and retract handlers. The right-hand panel's children share state: an
 * AccessibleDescription of "Show" marks them, and their Tag holds extra width.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BririTo.CysabexForm;
using CysabexStudioClass;
using System.Web;
using ObvoNo;
using BelreRio;

namespace SelnoRex
{
    public partial class MsgGroupForm : CysabexWindows
    {
        /// <summary>
        /// Turns the file URL into a lowercased Windows path and opens that image in the drawing
        /// panel. On OK, every image in InputBox whose URL-decoded src matches imagePath, ignoring
        /// case, is repointed to the saved drawing rather than a new image being inserted.
        /// </summary>
        private void InputBox_OnDrawingImage(string imagePath)
        {
            try
            {
                string Filepath = imagePath.ToLower().Replace("file:///", "").Replace("/", "\\");
                // A missing file ends the method quietly, and any exception from loading or the
                // dialog is swallowed by the empty catch.
                if (!File.Exists(Filepath)) return;
                Image simage = Image.FromFile(Filepath);

                DrawingImagePanel m_drawing = new DrawingImagePanel();
                if (simage != null) m_drawing.SImage = simage;
                if (m_drawing.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < InputBox.Document.Images.Count; i++)
                    {
                        // The src is URL-decoded before comparing, so a stored "%20" still matches
                        // a space in imagePath; both sides are lowercased.
                        if (HttpUtility.UrlDecode(InputBox.Document.Images[i].GetAttribute("src")).ToLower() == imagePath.ToLower())
                        {
                            InputBox.Document.Images[i].SetAttribute("src", "file:///" + m_drawing.SavePath);
                        }
                    }
                }
                // Both objects are disposed only after the modal dialog has closed, so the panel
                // works on a live image while it is open.
                m_drawing.Dispose();
                simage.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// Uses the same path conversion as the InputBox handler, but the edited picture is
        /// inserted into InputBox as a new image through Drawingimage_fun. The image shown in
        /// ShowBox is left as it is.
        /// </summary>
        private void ShowBox_OnDrawingImage(string imagePath)
        {
            try
            {
                string Filepath = imagePath.ToLower().Replace("file:///", "").Replace("/", "\\");
                if (!File.Exists(Filepath)) return;
                Image simage = Image.FromFile(Filepath);
                // Drawingimage_fun blocks on a modal dialog, so simage stays valid until the
                // dialog returns and is disposed right after.
                Drawingimage_fun(simage);
                simage.Dispose();
            }
            catch { }
        }
        //**绘图板
        private void 绘图板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing null opens an empty drawing panel with no starting image.
            Drawingimage_fun(null);
        }
        /// <summary>
        /// Shared by the menu item and ShowBox_OnDrawingImage. A non-null image is loaded as the
        /// background, and only an OK result inserts the saved file through InsImage, which handles
        /// its own failures.
        /// </summary>
        private void Drawingimage_fun(Image simage)
        {
            //**绘图板 第一步：创建绘图画板
            DrawingImagePanel m_drawing = new DrawingImagePanel();
            //**添加绘图图片
            if (simage != null) m_drawing.SImage = simage;
            if (m_drawing.ShowDialog() == DialogResult.OK)
            {
                InsImage(m_drawing.SavePath);
            }
            m_drawing.Dispose();
        }
        //把图片插入输入框中
        private void 图片ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                //**图片上传
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                // RestoreDirectory puts the working directory back after the dialog, so a later
                // relative path is not resolved against the folder the user browsed to.
                openFileDialog1.RestoreDirectory = true;
                // The first filter entry limits the list to four image extensions; the second
                // allows any file, so a non-image can be chosen and will fail inside InsImage.
                openFileDialog1.Filter = "All Image(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All Format (*.*)|*.*";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // InsImage logs and shows a message if the chosen file cannot be read as an
                    // image, so no exception from it reaches the catch below.
                    InsImage(openFileDialog1.FileName);
                }
                openFileDialog1.Dispose();
                // Scrolling and focusing run whether or not a file was chosen.
                InputBox.CysabexScrollToEnd();
                InputBox.CysabexFocus();
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("聊天窗口插入图片异常:" + err.ToString());
            }
        }
        //把粘贴板中的图片插入输入框中
        private void CrtlVInsImage()
        {
            try
            {
                // Only bitmap clipboard content is handled here; a clipboard that also carries a
                // file drop list is left to the file-list branch in InputBox_PreviewKeyDown.
                if (!Clipboard.ContainsImage()) return;
                if (Clipboard.ContainsFileDropList()) return;
                Image image = Clipboard.GetImage();
                if (image == null) return;
                // The name is a new GUID in 32-digit hex form inside the user temp folder, and the
                // image is always saved as JPEG whatever its source format.
                string strpath = ClientStaticDataClass.GetUserTempFileFolder + "\\" + Guid.NewGuid().ToString("N") + ".jpg";
                image.Save(strpath, System.Drawing.Imaging.ImageFormat.Jpeg);
                image.Dispose();
                // A short pause after saving and disposing, before InsImage reopens the same file.
                System.Threading.Thread.Sleep(50);
                InsImage(strpath);
            }
            catch { }
        }
        /// <summary>
        /// Loads the file only to read its pixel width and height, passes path and size to
        /// CysabexInsertImage, then disposes the image. Any failure is logged and reported with a
        /// dialog instead of being thrown.
        /// </summary>
        public void InsImage(string filepath)
        {
            try
            {
                Image image = Image.FromFile(filepath);
                InputBox.CysabexInsertImage(filepath, image.Width, image.Height);
                image.Dispose();
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("插入图片异常:" + err.ToString());
                Dialog.ShowMsgBox("图片插入失败。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        private void 隐藏当前窗口截图ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Hides the form and waits one second before capturing, so the window has time to
                // leave the screen; afterwards it is made visible and top-level again.
                this.Visible = false;
                System.Threading.Thread.Sleep(1000);
                MT.CopyScreens(this);
                this.Visible = true;
                this.TopLevel = true;
            }
            catch { }
        }
        //**屏幕截图功能
        private void 屏幕截图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MT.CopyScreens(this);
        }
        /// <summary>
        /// Closes both screenshot drop-down menus and repaints the form before the capture dialog
        /// opens. On OK it saves the captured image as a JPEG in the user temp folder and inserts
        /// it into InputBox at its original size.
        /// </summary>
        private void CopyScreens()
        {
            try
            {
                屏幕截图ToolStripMenuItem.HideDropDown();
                屏幕截图ToolStripMenuItem1.HideDropDown();

                this.Refresh();
                //**使用通用方法
                CopyScreen user = new CopyScreen();
                if (user.ShowDialog() == DialogResult.OK)
                {
                    //*保存屏幕到用户临时目录
                    string strpath = ClientStaticDataClass.GetUserTempFileFolder + "\\" + Guid.NewGuid().ToString("N") + ".jpg";
                    user.myimg.Save(strpath, System.Drawing.Imaging.ImageFormat.Jpeg);

                    // Width and height are read before myimg is disposed, because a disposed Image
                    // can no longer be queried.
                    int iwidth = user.myimg.Width;
                    int iheight = user.myimg.Height;

                    user.myimg.Dispose();
                    System.Threading.Thread.Sleep(50);

                    InputBox.CysabexInsertImage(strpath, iwidth, iheight);
                }
                user.Dispose();
                InputBox.CysabexFocus();
            }
            catch { }
        }
        //**发送信息
        private void 发送信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendMsg();
        }
        //**关闭
        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //**查看消息记录
        private void 查看聊天记录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //**打开消息记录窗口
                MT.OpenShowMsgForm(MGn._ShowMiniStn);
            }
            catch { }
        }
        //***窗口样式事件开始
        //**撤消
        private void 撤消ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InputBox.CysabexFocus();
                // SendKeys delivers the keystroke to whichever control has focus, so InputBox is
                // focused first to make Ctrl+Z undo there.
                SendKeys.Send("^z");
            }
            catch { }
        }
        //**还原
        private void 还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InputBox.CysabexFocus();
                // Same pattern as undo, with Ctrl+Y.
                SendKeys.Send("^y");
            }
            catch { }
        }
        //**剪切
        private void 剪切ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike undo, redo and paste, focus is not moved here, so Ctrl+X goes to whatever
                // control currently has focus.
                SendKeys.Send("^x");
            }
            catch { }
        }
        //**复制
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Ctrl+C is likewise sent to the currently focused control without refocusing
                // InputBox.
                SendKeys.Send("^c");
            }
            catch { }
        }
        //**粘贴
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InputBox.CysabexFocus();
                // InputBox is focused first so the simulated Ctrl+V lands in the input area.
                SendKeys.Send("^v");
            }
            catch { }
        }
        //**颜色
        private void 颜色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InputBox.CysabexSetColor();
        }
        //**字体
        private void 字体ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InputBox.CysabexSetFont();
        }
        //***窗口快捷操作事件开始
        //**群文档
        private void 群文档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the document button's click handler with a synthetic single left click at
            // 0,0, so menu and button share one code path.
            btn_Document_MouseClick(this.btn_Document, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0));
        }
        private void enter键发送ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Both Enter items are checked and both Ctrl+Enter items unchecked, keeping the two
            // menus in sync. InputBox_PreviewKeyDown reads enter键发送ToolStripMenuItem2 to choose
            // the mode.
            this.enter键发送ToolStripMenuItem1.Checked = true;
            this.enter键发送ToolStripMenuItem2.Checked = true;

            this.ctrlEnter键发送ToolStripMenuItem1.Checked = false;
            this.ctrlEnter键发送ToolStripMenuItem2.Checked = false;

            // Stores the Ctrl+Enter item's state, so "SendMsgKeys" is saved as "False" in Enter
            // mode and "True" in Ctrl+Enter mode.
            SystemConfig.SaveConfig("SendMsgKeys", this.ctrlEnter键发送ToolStripMenuItem1.Checked.ToString());
        }
        private void ctrlEnter键发送ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.enter键发送ToolStripMenuItem1.Checked = false;
            this.enter键发送ToolStripMenuItem2.Checked = false;

            this.ctrlEnter键发送ToolStripMenuItem1.Checked = true;
            this.ctrlEnter键发送ToolStripMenuItem2.Checked = true;

            // After the checks above this always saves "True".
            SystemConfig.SaveConfig("SendMsgKeys", this.ctrlEnter键发送ToolStripMenuItem1.Checked.ToString());
        }
        private void 图片自动缩放ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the check mark and applies it to both ShowBox and InputBox, then persists it
            // as "True" or "False" under "ImageAutoSize".
            this.图片自动缩放ToolStripMenuItem.Checked = !this.图片自动缩放ToolStripMenuItem.Checked;
            this.ShowBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
            this.InputBox.ImageAutoSize = this.图片自动缩放ToolStripMenuItem.Checked;
            SystemConfig.SaveConfig("ImageAutoSize", this.图片自动缩放ToolStripMenuItem.Checked.ToString());
        }
        //**查看群资料
        private void 查看群资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Group info is reloaded only when the settings dialog returns OK; page 0 here versus
            // page 1 for the user settings item below.
            if (MGn.OpenSetForm(0) == DialogResult.OK)
            {
                LoadMsgGroupInfo();
            }

        }
        //**群组用户设置
        private void 群组用户设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MGn.OpenSetForm(1) == DialogResult.OK)
            {
                LoadMsgGroupInfo();
            }

        }
        //**群组名片设置
        private void 群组名片设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edits the current user's own name card. The dialog title combines the window text
            // with the user's tree-node text.
            MsgGroupSetUserName m_msgGroupUserNameForm = new MsgGroupSetUserName();
            m_msgGroupUserNameForm.Text = this.Text + " - " + ((CysabexUserTreeNode)ClientStaticDataClass.UserNode).Text;
            m_msgGroupUserNameForm._UserName = _MsgGroupUserName;
            m_msgGroupUserNameForm._MsgGroupId = _MsgGroupId;
            m_msgGroupUserNameForm._UserNo = ClientStaticDataClass.UserNo;
            // Any result other than OK leaves _MsgGroupUserName and the node text unchanged.
            if (m_msgGroupUserNameForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
            _MsgGroupUserName = m_msgGroupUserNameForm._UserName;
            // An empty card name makes the user's group node fall back to the main user node's
            // text; otherwise the card name is shown.
            if (_MsgGroupUserName == "")
            {
                ((CysabexUserTreeNode)MyNode).Text = ((CysabexUserTreeNode)ClientStaticDataClass.UserNode).Text;
            }
            else
            {
                ((CysabexUserTreeNode)MyNode).Text = _MsgGroupUserName;
            }
        }
        //**用户群组名片设置
        private void 用户群组名片设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No selection, or a selection that is the current user, returns at once; the user's
            // own card is edited through the item above.
            if (this.tree_GroupUserList.SelectedNode == null) return;
            if (tree_GroupUserList.SelectedNode.Name == ClientStaticDataClass.UserNo) return;

            CysabexUserTreeNode m_tn = this.tree_GroupUserList.SelectedNode as CysabexUserTreeNode;
            if (m_tn == null) return;

            MsgGroupSetUserName m_msgGroupUserNameForm = new MsgGroupSetUserName();
            m_msgGroupUserNameForm.Text = this.Text + " - " + m_tn.Text;
            m_msgGroupUserNameForm._UserName = m_tn.Text;
            m_msgGroupUserNameForm._MsgGroupId = _MsgGroupId;
            m_msgGroupUserNameForm._UserNo = m_tn.Name;
            if (m_msgGroupUserNameForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
            // ToolTipText "2" adds " [☆]", "3" adds " [★]", and any other value adds nothing. An
            // empty name falls back to _UserTName, e.g. ToolTipText "3", empty name and _UserTName
            // "X" give "X [★]".
            switch (m_tn.ToolTipText)
            {
                case "2":
                    if (m_msgGroupUserNameForm._UserName != "")
                    {
                        m_tn.SetUserShowText(m_msgGroupUserNameForm._UserName + " [☆]");
                    }
                    else
                    {
                        m_tn.SetUserShowText(m_tn._UserTName + " [☆]");
                    }
                    break;
                case "3":
                    if (m_msgGroupUserNameForm._UserName != "")
                    {
                        m_tn.SetUserShowText(m_msgGroupUserNameForm._UserName + " [★]");
                    }
                    else
                    {
                        m_tn.SetUserShowText(m_tn._UserTName + " [★]");
                    }
                    break;
                default:
                    if (m_msgGroupUserNameForm._UserName != "")
                    {
                        m_tn.SetUserShowText(m_msgGroupUserNameForm._UserName);
                    }
                    else
                    {
                        m_tn.SetUserShowText(m_tn._UserTName);
                    }
                    break;
            }
        }
        //**最大化
        private void 最大化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }
        //**最小化
        private void 最小化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        //**还原
        private void 还原ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }
        //**窗口下右侧信息栏按钮控制事件
        private void btn_MySelectPanl_Up_MouseClick(object sender, MouseEventArgs e)
        {
            // The up and down arrows both call the same routine, which cycles through the controls
            // marked Show.
            set_panl_Right_show_control_next();
        }
        private void btn_MySelectPanl_Down_MouseClick(object sender, MouseEventArgs e)
        {
            set_panl_Right_show_control_next();
        }
        private void panl_Right_SizeChanged(object sender, EventArgs e)
        {
            // Every resize of the right panel refits all of its children.
            set_panl_Right_control();
        }
        /// <summary>
        /// 依据右侧面板的大小排列控件
        /// </summary>
        private void set_panl_Right_control()
        {
            try
            {
                foreach (Control m_win in panl_Right.Controls)
                {
                    m_win.Width = panl_Right.Width - panl_Right.Padding.Left - panl_Right.Padding.Right;
                    m_win.Height = panl_Right.Height - panl_Right.Padding.Top - panl_Right.Padding.Bottom;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("调整右侧信息栏尺寸时异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 设置右侧信息栏显示的控件
        /// </summary>
        /// <param name="showct">要显示的控件</param>
        /// <param name="isShow">控前控件是否显示</param>
        private void set_panl_Right_show_control(Control showct, bool isShow)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new MyInvokeControlVoid(set_panl_Right_show_control), new object[] { showct, isShow });
                    return;
                }
                if (showct == null) return;
                // A missing Tag is set to 0 so the int.Parse of Tag further down does not fail.
                if (showct.Tag == null)
                {
                    showct.Tag = 0;
                }
                if (isShow == true)
                {
                    showct.AccessibleDescription = "Show";
                    showct.BringToFront();
                }
                else
                {
                    showct.AccessibleDescription = "";
                    showct.SendToBack();
                    // Once the hidden control is cleared, the first control in Controls order
                    // still marked "Show" becomes the one the width is based on; if none is left,
                    // showct stays null.
                    showct = null;
                    foreach (Control m_win in panl_Right.Controls)
                    {
                        if (m_win.AccessibleDescription == "Show")
                        {
                            showct = m_win;
                            break;
                        }
                    }
                }
                // With nothing marked, panl_GroupInfo is marked and brought to the front, so the
                // panel is never left without a shown control.
                if (showct == null)
                {
                    //**保护性代码，如果应该显示的控件为空时，就会显示群组信息控件
                    showct = panl_GroupInfo;
                    this.panl_GroupInfo.BringToFront();
                    this.panl_GroupInfo.AccessibleDescription = "Show";
                }
                //**显示箭头图标
                int iShowCount = 0;
                foreach (Control m_win in panl_Right.Controls)
                {
                    if (m_win.AccessibleDescription == "Show") iShowCount++;
                }
                // The next arrow is visible only when at least two controls are marked "Show";
                // with one or none there is nothing to cycle to.
                if (iShowCount > 1)
                {
                    this.showRigthPanl_NextButton.Visible = true;
                }
                else
                {
                    this.showRigthPanl_NextButton.Visible = false;
                }
                //**窗口拉宽拉长方法
                int ipanlwidth = int.Parse(showct.Tag.ToString());
                // When the panel is currently wider than 156 it is resized before the form;
                // otherwise the form is resized first and then the panel.
                if (panl_Right.Width > 156)
                {
                    panl_Right.Width = 156 + ipanlwidth;
                    this.Width = 568 + ipanlwidth;
                }
                else
                {
                    this.Width = 568 + ipanlwidth;
                    panl_Right.Width = 156 + ipanlwidth;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("设置右侧信息栏可显示的控件:" + ex.ToString());
            }
        }
        /// <summary>
        /// 显示下一项右侧信息栏
        /// </summary>
        private void set_panl_Right_show_control_next()
        {
            try
            {
                Control m_show = null;
                foreach (Control m_win in panl_Right.Controls)
                {
                    if (m_win.AccessibleDescription == "Show")
                    {
                        m_show = m_win;
                    }
                }

                if (m_show == null)
                {
                    // If no control is marked, panl_GroupInfo is used without being marked, unlike
                    // in set_panl_Right_show_control.
                    m_show = panl_GroupInfo;
                }
                m_show.BringToFront();
                if (m_show.Tag == null)
                {
                    m_show.Tag = 0;
                }

                int ipanlwidth = int.Parse(m_show.Tag.ToString());
                if (panl_Right.Width > 156)
                {
                    panl_Right.Width = 156 + ipanlwidth;
                    this.Width = 568 + ipanlwidth;
                }
                else
                {
                    this.Width = 568 + ipanlwidth;
                    panl_Right.Width = 156 + ipanlwidth;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 查找右侧信息栏有多少个显示控件
        /// </summary>
        /// <returns>返回一个整数</returns>
        private int set_panl_Right_show_control_getCount()
        {
            int icount = 0;
            try
            {
                foreach (Control m_win in panl_Right.Controls)
                {
                    if (m_win.AccessibleDescription == "Show")
                    {
                        icount++;
                    }
                }
            }
            catch
            {

            }
            return icount;
        }
        //设置群组消息提示开启
        private void 群组消息提示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The toolbar icon and _MsgGroupState always change, but SetMsgTs is called only when
            // e is non-null, so a call with null e updates the local state alone.
            this.toobalMsgTs.Image = this.群组消息提示ToolStripMenuItem.Image;
            MGn._MsgGroupState = true;
            if (e != null)
            {
                MGn.SetMsgTs();
            }
        }
        //设置群组消息提示关闭
        private void 禁用群组消息提示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same rule as the enable handler, with the disabled icon and false.
            this.toobalMsgTs.Image = this.禁用群组消息提示ToolStripMenuItem.Image;
            MGn._MsgGroupState = false;
            if (e != null)
            {
                MGn.SetMsgTs();
            }
        }
        private void ShowBox_SizeChanged(object sender, EventArgs e)
        {
            ResetShowImageSize();
        }
        /// <summary>
        /// Marshals to the UI thread before asking ShowBox to resize its images. It runs on every
        /// ShowBox resize and after every append in ShowMsgToShowBox.
        /// </summary>
        private void ResetShowImageSize()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new SelnoRex_CysabexWindows.MyInvokeVoid(ResetShowImageSize));
                    return;
                }
                ShowBox.CysabexDoImageResize();
            }
            catch { }
        }

        //***消息接收发送模块开始
        //读取接收的消息
        private void ReadMsg()
        {
            try
            {
                // Waits 300 ms before calling UserReadRecvMsg; any exception is swallowed.
                System.Threading.Thread.Sleep(300);
                this.MGn.UserReadRecvMsg();
            }
            catch { }
        }
        //接收消息事件
        private void MGn_OnRecvMsg(object sender, BelreRio.SelnoRex_UserMsg_Sturct msg)
        {
            //**显示收到的消息
            ShowMsgInfo(msg, false);
        }
        /// <summary>
        /// Builds one div per message and appends it to ShowBox without an extra line break. The
        /// div's id is the message ID and its title is MsgDateTime; the delete, retract and
        /// DoBackMsg handlers find messages by that id, and the retract handler parses the title
        /// back into a DateTime.
        /// </summary>
        public void ShowMsgInfo(BelreRio.SelnoRex_UserMsg_Sturct msg, bool IsSend)
        {
            try
            {
                // A fixed marker string in the detail text is replaced by a group-document label:
                // the Chinese literal when the language is Chinese, otherwise localized string
                // 730.
                if (msg.Detail.IndexOf(@"419cc513-5560-4110-8f86-02cd3df195e0") != -1)
                {
                    string msgdoc = "群组文档";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msgdoc = CysabexSetLanguage.GetShowString(730);
                    }
                    msg.Detail = msg.Detail.Replace(@"419cc513-5560-4110-8f86-02cd3df195e0", msgdoc);
                }
                //显示消息
                StringBuilder strmsg = new StringBuilder();
                strmsg.Append("<div id='" + msg.ID + "' title='" + msg.MsgDateTime + "' style='line-height:1.8;margin-top:6px'>");

                //时间和接收用户
                if (IsSend == true)
                {
                    // For sent messages the header uses the group card name if one is set, or else
                    // the user's display name, followed by the user number in parentheses, in
                    // green.
                    String u = null;
                    if (this._MsgGroupUserName == null || _MsgGroupUserName == "")
                    {
                        u = ClientStaticDataClass.UserNode._UserTName + "(" + ClientStaticDataClass.UserNode._UserNo + ")";
                    }
                    else
                    {
                        u = _MsgGroupUserName + "(" + ClientStaticDataClass.UserNode._UserNo + ")";
                    }
                    // The header also has a 12 px icon cell whose onclick calls
                    // _RunObject('dobackMsg', messageId), passing the action first and the id
                    // second.
                    strmsg.Append("<table border='0' cellspacing='0' cellpadding='0'><tr><td><span style='color:#2ab461;'>" + u + "  " + msg.MsgDateTime
                                 + "</span></td><td style='width:12px'></td><td style='width:12px;background-image:url(\"" + Application.StartupPath.Replace("\\", "/") + "/n1.jpg\");background-repeat:no-repeat;background-size:12px 10px;background-position:center center;' onclick=\"_RunObject('dobackMsg','" + msg.ID + "')\"></td></tr></table>");
                }
                else
                {


                    // For received messages the sender number becomes an underlined link calling
                    // _RunObject(userNo, 'OpenUserMsgForm'); here the id comes first and the
                    // action second.
                    string username = GetUserName(msg.UserNo);
                    StringBuilder str1 = new StringBuilder();
                    str1.Append("<span id='");
                    str1.Append(msg.UserNo);
                    str1.Append("' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('" + msg.UserNo + "','OpenUserMsgForm');\">" + msg.UserNo + "</span>");
                    strmsg.Append("<span style='color:#0000FF;'>" + username + "(" + str1.ToString() + ")  " + msg.MsgDateTime + "</span><br>");
                }
                // A null Detail becomes an empty string before RemoveCommandStr runs.
                string detailHtml = ClientStaticDataClass.RemoveCommandStr(msg.Detail ?? "");
                // The face-folder placeholder that SendMsg puts into outgoing HTML is turned back
                // into this client's local face folder plus "/", so built-in face images resolve
                // locally.
                strmsg.Append("<span style='MARGIN-LEFT: 10px;'>" + detailHtml
                               .Replace("CysabexStudioFaceImagesReplace2008", ClientStaticDataClass.GetSelnoRexDefaltFaceFolder + "/") + "</span>");
                strmsg.Append("</div>");

                ShowMsgToShowBox(strmsg.ToString(), false);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("群组显示消息异常1:" + err.ToString());
            }
        }
        /// <summary>
        /// Prefixes an icon from the application folder according to the message type and always
        /// appends a line break. History uses the same Wait.gif as Doing, and a value not listed
        /// here appends nothing.
        /// </summary>
        public void ShowMsgToShowBox(string html, SelnoRex_UserMsg_Type mst)
        {
            try
            {
                switch (mst)
                {
                    case SelnoRex_UserMsg_Type.Normal:
                        ShowMsgToShowBox(html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Info:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\info.gif'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Error:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\error.bmp'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.Doing:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\Wait.gif'>" + html, true);
                        break;
                    case SelnoRex_UserMsg_Type.History:
                        ShowMsgToShowBox("<img src='file:///" + Application.StartupPath + "\\Wait.gif'>" + html, true);
                        break;
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("显示消息异常3:" + err.ToString());
            }
        }
        /// <summary>
        /// BR controls only the trailing "&lt;br&gt;". Every append is followed by an image resize
        /// and a scroll to the end, so the newest message stays in view.
        /// </summary>
        public void ShowMsgToShowBox(string html, bool BR)
        {
            try
            {
                if (BR == true)
                {
                    ShowBox.CysabexAppendHTML(html + "<br>");
                }
                else
                {
                    ShowBox.CysabexAppendHTML(html);
                }
                this.ResetShowImageSize();
                ShowBox.CysabexScrollToEnd();
            }
            catch { }
        }
        //显示窗口滑块
        private void ShowboxScrollToEnd()
        {
            try
            {
                ShowBox.CysabexScrollToEnd();
            }
            catch { }
        }
        private void btn_Send_Msg_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left click sends, and nothing happens while the send button's menu is
                // showing.
                if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
                if (this.btn_Send_Msg.CysabexIsShowMenu) return;
                SendMsg();
            }
            catch { }
        }
        /// <summary>
        /// Handles keys in three separately guarded stages: Ctrl+V for images and file lists, then
        /// Enter according to the send-key mode, then Shift+2.
        /// </summary>
        private void InputBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.V)
                {
                    // Text or audio on the clipboard returns early, leaving the normal paste to
                    // the control.
                    if (System.Windows.Forms.Clipboard.ContainsText() == true || System.Windows.Forms.Clipboard.ContainsAudio() == true) return;
                    if (System.Windows.Forms.Clipboard.ContainsFileDropList())
                    {
                        // Copies the clipboard file drop list into an array and hands it to
                        // ShowBox_OnFileLoaded. The return afterwards skips the Enter and Shift+2
                        // stages for this key.
                        string[] fList = new string[System.Windows.Forms.Clipboard.GetFileDropList().Count];
                        for (int i = 0; i < System.Windows.Forms.Clipboard.GetFileDropList().Count; i++)
                        {
                            fList[i] = System.Windows.Forms.Clipboard.GetFileDropList()[i];
                        }
                        ShowBox_OnFileLoaded(fList);
                    }
                    else if (Clipboard.ContainsImage() == true)
                    {
                        CrtlVInsImage();
                    }
                    return;
                }
            }
            catch { }
            try
            {
                // Shift+Enter and Alt+Enter are excluded here, so the Shift+Enter injected below
                // is not handled a second time.
                if (e.KeyCode == Keys.Enter == true && e.Shift == false && e.Alt == false)
                {
                    // In Enter mode a plain Enter sends. Ctrl+Enter falls through without sending,
                    // and the Shift+2 check then does nothing because the key is Enter.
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
                        // In Ctrl+Enter mode Ctrl+Enter sends, while a plain Enter is replaced by
                        // a simulated Shift+Enter.
                        if (e.Control == true)
                        {
                            SendMsg();
                        }
                        else
                        {
                            System.Windows.Forms.SendKeys.SendWait("+{ENTER}");
                        }
                        return;
                    }
                }
            }
            catch { }
            // Shift+2, which types "@" on a US layout, triggers DoATFunction; it is reached only
            // when the earlier stages did not return.
            if (e.KeyCode == Keys.D2 == true && e.Shift == true)
            {
                DoATFunction();
            }
        }
        //发送消息
        private void SendMsg()
        {
            try
            {
                // Nothing is sent while the server is offline.
                if (!ClientStaticDataClass.ServerOnline) return;
                if (InputBox.BodyInnerText == null && InputBox.Document.Images.Count == 0) return;

                #region 获取要发送的图片
                string[] imgL = InputBox.CysabexGetImages();
                List<byte[]> imgs = new List<byte[]>();
                List<string> imgpaths = new List<string>();
                string dffolder = ClientStaticDataClass.GetSelnoRexDefaltFaceFolder.Replace("\\", "/") + "/";
                string dffolder1 = dffolder;
                bool pathok = false;
                for (int i = 0; i < imgL.Length; i++)
                {
                    string pathfile = imgL[i].Replace("file:///", "").Replace("FILE:///", "").Replace("File:///", "");
                    if (File.Exists(pathfile) == false)
                    {
                        //**如果不是绝对路径，把连接符转换后尝试
                        pathfile = HttpUtility.UrlDecode(pathfile);
                    }
                    try
                    {
                        if (pathfile.Substring(0, 5).ToLower() == "file:")
                        {
                            pathfile = pathfile.Substring(5);
                        }
                    }
                    catch { }

                    //**如果图片文件是系统目录下的表情图片，就不发送。
                    if (pathfile.ToLower().IndexOf(dffolder1.ToLower()) > -1)
                    {
                        if (pathok == false)
                        {
                            dffolder = imgL[i].Replace(Path.GetFileName(pathfile), "");
                            pathok = true;
                        }
                    }
                    else if (File.Exists(pathfile))
                    {
                        try
                        {
                            byte[] iv = File.ReadAllBytes(pathfile);
                            imgs.Add(iv);
                            imgpaths.Add(imgL[i]);
                        }
                        catch { }
                    }
                }

                // tmsg keeps the local paths for the local history copy, while htmlstr carries the
                // placeholder for transmission. The input box is reset only after both have been
                // read.
                string tmsg = ClientStaticDataClass.RemoveCommandStr(InputBox.BodyHtml);
                string htmlstr = ClientStaticDataClass.RemoveCommandStr(InputBox.BodyHtml.Replace(dffolder, "CysabexStudioFaceImagesReplace2008"));
                try { InputBox.CysabexReset(); }
                catch { }
                #endregion

                SelnoRex_UserMsg_Sturct m_UserMsg = new SelnoRex_UserMsg_Sturct();
                m_UserMsg.Detail = htmlstr;
                m_UserMsg.ImageList = imgs;
                m_UserMsg.ImagePathList = imgpaths;
                // In a .NET custom format ":" is the culture's time separator, so the Replace
                // calls force ":" and "-" whatever the current culture's separators are.
                m_UserMsg.MsgDateTime = ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss").Replace(".", ":").Replace("/", "-");
                m_UserMsg.UserNo = ClientStaticDataClass.UserNo;
                m_UserMsg.OtherData = tmsg;

                MT.LastLinkUserAddNode(this.MGn._ShowMiniStn, this.MGn._MsgGroupType);

                // The network work runs on a background thread so the UI is not blocked.
                // IsBackground means that thread does not keep the process alive on exit.
                System.Threading.Thread m_th = new System.Threading.Thread(new ParameterizedThreadStart(SendMsg_Fun));
                m_th.IsBackground = true;
                m_th.Start(m_UserMsg);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("发送群组消息异常:" + err.ToString());
            }
        }
        //***消息发送方法单线程
        private void SendMsg_Fun(object sendobj)
        {
            try
            {
                SelnoRex_UserMsg_Sturct sendmsg = (SelnoRex_UserMsg_Sturct)sendobj;
                string tmsg = sendmsg.OtherData.ToString();
                sendmsg.OtherData = null;
                byte[] buffer = SelnoRex_Standard_Class.ObjectToBytes(sendmsg);
                // The serialized limit is 2 * 1024 * 1024 = 2,097,152 bytes; anything larger shows
                // a localized error and stops before any server call.
                if (buffer.Length > 2 * 1024 * 1024)
                {
                    string tString = "数据太大，无法进行发送。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        tString = CysabexSetLanguage.GetShowString(157);
                    }
                    this.ShowMsgToShowBox("<Font color=#999999 style=\"font-size:12px; font-family:宋体;\">" + tString + "</Font><br>", SelnoRex_UserMsg_Type.Error);
                    return;
                }

                // The proposed id is 8 hex characters taken from positions 16 to 23 of a new GUID.
                // The id used from then on is the one the server call returns, and null or empty
                // counts as a failure.
                string m_msgid = Guid.NewGuid().ToString("N").Substring(16, 8);
                m_msgid = ClientServerDataClass.ClientMsgGroupAddMsgToPro(this._MsgGroupId, m_msgid, ClientStaticDataClass.UserNo, buffer, 0);
                if (m_msgid == "" || m_msgid == null)
                {
                    string tString = ".....信息发送失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        tString = CysabexSetLanguage.GetShowString(313);
                    }
                    this.ShowMsgToShowBox("<Font color=#999999 style=\"font-size:12px; font-family:宋体;\">" + tString + "</Font><br>", SelnoRex_UserMsg_Type.Error);
                    return;
                }
                sendmsg.ID = m_msgid;
                // The echo, the local save and the server notification happen only after a
                // successful post. The local save stores tmsg with local paths rather than the
                // placeholder HTML.
                this.ShowMsgInfo(sendmsg, true);
                MT.UserMsgSaveToLocal(m_msgid, ClientStaticDataClass.UserNo, this._MsgGroupId, tmsg, sendmsg.MsgDateTime, ClientUserDataBaseClass.UserMsgType.GroupMsg, 0);

                SelnoRex_Msg_Sturct m_cmt = new SelnoRex_Msg_Sturct();
                m_cmt.Id = this._MsgGroupId;
                m_cmt.DataHead = "UGMS";
                m_cmt.ToUserNo = "MsgGroup";
                m_cmt.UserNo = ClientStaticDataClass.UserNo;
                this.MT.SendDataToServer(m_cmt);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("发送群组消息异常1:" + err.ToString());
            }
        }
        //信息撤回删除
        private void 删除消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The message id comes from the delete item's Tag, which is set outside this code.
                // The on-screen text is replaced only if the local delete reports success.
                string msgID = this.删除消息ToolStripMenuItem.Tag.ToString();
                if (!ClientUserDataBaseClass.MsgGroupMsgDelete(msgID)) return;
                HtmlElement m_h = ShowBox.Document.GetElementById(msgID);
                string msgInfo = "消息已删除";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msgInfo = CysabexSetLanguage.GetShowString(814);
                }
                // Only the div's inner HTML is replaced, so its id stays in the document.
                m_h.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + msgInfo + "</div>";
            }
            catch { }
        }
        private void 撤回消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Retract reads the same Tag as delete. The message age is server time minus the
                // div's title; e.g. sent 12:00:00 and server time 12:01:05 gives 65 s, which is
                // refused.
                string msgID = this.删除消息ToolStripMenuItem.Tag.ToString();
                DateTime sendDateTime = DateTime.Parse(ShowBox.Document.GetElementById(msgID).GetAttribute("title").ToString());
                TimeSpan ts = ClientServerDataClass.GetServerDateTime - sendDateTime;

                if (ts.TotalSeconds > 60)
                {
                    string msgInfo = "消息已超过1分钟，无法撤回。";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        msgInfo = CysabexSetLanguage.GetShowString(815);
                    }
                    Dialog.ShowMsgBox(msgInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The message id is posted to the group as UTF-8 bytes under a fresh 8-character
                // id, with 4 as the last argument instead of the 0 used for normal sends. A false
                // result stops the retract before anything else runs.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(msgID);
                if (!ClientServerDataClass.ClientMsgGroupAddMsgTo(this._MsgGroupId, Guid.NewGuid().ToString("N").Substring(16, 8), ClientStaticDataClass.UserNo, buffer, 4))
                {
                    return;
                }

                //撤消服务器中的消息
                ClientServerDataClass.ClientDoBackMsg(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, msgID, true);
                //**删除本地消息
                ClientUserDataBaseClass.MsgGroupMsgDelete(msgID);
                //***回显界面数据
                DoBackMsg(msgID);

                // After the server retract, the local delete and the on-screen notice, a group
                // notification is sent; if it succeeds, the local delete and the notice run once
                // more.
                SelnoRex_Msg_Sturct m_cmt = new SelnoRex_Msg_Sturct();
                m_cmt.Id = this._MsgGroupId;
                m_cmt.DataHead = "UGMS";
                m_cmt.ToUserNo = "MsgGroup";
                m_cmt.UserNo = ClientStaticDataClass.UserNo;
                if (this.MT.SendDataToServer(m_cmt))
                {
                    //**删除本地消息
                    ClientUserDataBaseClass.MsgGroupMsgDelete(msgID);
                    //***回显界面数据
                    DoBackMsg(msgID);
                }
            }
            catch { }
        }
        //撤消消息
        public void DoBackMsg(string msgid)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new MainHome.MyVoidStringFun(DoBackMsg), msgid);
                    return;
                }
                HtmlElement m_h = ShowBox.Document.GetElementById(msgid);
                string msgInfo = "消息已撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msgInfo = CysabexSetLanguage.GetShowString(816);
                }
                m_h.InnerHtml = "<div style='text-align:center;font-size:12px;color:#999999'>" + msgInfo + "</div>";
            }
            catch { }
        }
        //***消息发送方法单线程 结束
    }
}
