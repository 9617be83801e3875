/*
 * Manages the group chat window's menus, member list and input box. SetLanguage looks up every
 * visible caption and tooltip by numeric string key and writes it in the selected language.
 * LoadButtonImage does the same for the skin images, reading them from a folder tree under a given
 * skin path. The member list's context actions open a notice form or insert an HTML mention into
 * the input box. Dragging a user node onto the list is accepted only for the current user's
 * qualifying roles, and it then adds that user to the group on the server, tells the server and
 * reloads the list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using SelnoRex;
using BelreRio;
using CysabexStudioClass;
using BririTo;
using BririTo.CysabexForm;

namespace SelnoRex
{
    public partial class MsgGroupForm : BririTo.CysabexForm.CysabexWindows
    {
        #region 群组聊天窗口-自动语言包
        //转文字汉字
        public void SetLanguage()
        {
            // Every caption is fetched by an integer key from the language tables, so the whole
            // window can be switched at runtime by calling this again. The single try means an
            // exception at any step silently leaves the remaining controls in their previous
            // language.
            try
            {
                //右边提示
                CysabexSetLanguage.SetControlText(文件FToolStripMenuItem, 226);
                CysabexSetLanguage.SetControlText(编辑ToolStripMenuItem, 233);
                CysabexSetLanguage.SetControlText(功能GToolStripMenuItem, 1);
                CysabexSetLanguage.SetControlText(设置SToolStripMenuItem, 3);
                CysabexSetLanguage.SetControlText(窗口WToolStripMenuItem, 295);
                CysabexSetLanguage.SetControlText(发送信息ToolStripMenuItem, 296);
                CysabexSetLanguage.SetControlText(传送文件ToolStripMenuItem1, 114);
                CysabexSetLanguage.SetControlText(传送文件夹ToolStripMenuItem, 115);
                CysabexSetLanguage.SetControlText(查看聊天记录ToolStripMenuItem, 121);
                CysabexSetLanguage.SetControlText(关闭ToolStripMenuItem, 223);
                CysabexSetLanguage.SetControlText(撤消ToolStripMenuItem, 234);
                CysabexSetLanguage.SetControlText(还原ToolStripMenuItem, 235);
                CysabexSetLanguage.SetControlText(剪切ToolStripMenuItem, 238);
                CysabexSetLanguage.SetControlText(复制ToolStripMenuItem, 237);
                CysabexSetLanguage.SetControlText(粘贴ToolStripMenuItem, 236);
                CysabexSetLanguage.SetControlText(颜色ToolStripMenuItem, 240);
                CysabexSetLanguage.SetControlText(字体ToolStripMenuItem, 239);
                CysabexSetLanguage.SetControlText(屏幕截图ToolStripMenuItem1, 297);
                CysabexSetLanguage.SetControlText(隐藏当前窗口截图ToolStripMenuItem, 298);
                CysabexSetLanguage.SetControlText(群文档ToolStripMenuItem, 730);
                CysabexSetLanguage.SetControlText(查看群资料ToolStripMenuItem, 645);
                CysabexSetLanguage.SetControlText(群组用户设置ToolStripMenuItem, 299);
                CysabexSetLanguage.SetControlText(enter键发送ToolStripMenuItem1, 325);
                CysabexSetLanguage.SetControlText(ctrlEnter键发送ToolStripMenuItem1, 326);
                //工具栏菜单
                CysabexSetLanguage.SetControlText(enter键发送ToolStripMenuItem2, 325);
                CysabexSetLanguage.SetControlText(ctrlEnter键发送ToolStripMenuItem2, 326);
                //群组用户列表
                CysabexSetLanguage.SetControlText(聊天窗口ToolStripMenuItem, 112);
                CysabexSetLanguage.SetControlText(查看资料ToolStripMenuItem, 120);
                CysabexSetLanguage.SetControlText(设为联系人ToolStripMenuItem, 119);
                CysabexSetLanguage.SetControlText(从群中移除ToolStripMenuItem, 591);
                CysabexSetLanguage.SetControlText(取消ToolStripMenuItem, 272);
                CysabexSetLanguage.SetControlText(传文件ToolStripMenuItem, 114);
                CysabexSetLanguage.SetControlText(传送文件夹ToolStripMenuItem1, 115);

                CysabexSetLanguage.SetControlText(群组名片设置ToolStripMenuItem, 806);
                CysabexSetLanguage.SetControlText(图片自动缩放ToolStripMenuItem, 807);

                CysabexSetLanguage.SetControlText(最大化ToolStripMenuItem, 302);
                CysabexSetLanguage.SetControlText(最小化ToolStripMenuItem, 303);
                CysabexSetLanguage.SetControlText(还原ToolStripMenuItem1, 235);
                CysabexSetLanguage.SetControlText(用户通知ToolStripMenuItem, 74);

                //底部提示
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Sendfile, 114);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Document, 730);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Config, 645);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_ShowMsgDetail, 121);
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Exit, 59);

                CysabexSetLanguage.SetControlText(toolStripButton5, 239);
                CysabexSetLanguage.SetControlText(toolStripButton7, 240);
                CysabexSetLanguage.SetControlText(tool_FaceButton, 311);
                CysabexSetLanguage.SetControlText(toolStripDropDownButton2, 232);
                CysabexSetLanguage.SetControlText(toolStripDropDownButton1, 297);
                CysabexSetLanguage.SetControlText(toobalMsgTs, 719);
                CysabexSetLanguage.SetControlText(群组消息提示ToolStripMenuItem, 719);
                CysabexSetLanguage.SetControlText(禁用群组消息提示ToolStripMenuItem, 720);
                CysabexSetLanguage.SetControlText(toolStripDropDownButton3, 278);
                CysabexSetLanguage.SetControlText(toolStripButton4, 223);
                CysabexSetLanguage.SetControlText(图片ToolStripMenuItem1, 232);
                CysabexSetLanguage.SetControlText(绘图板ToolStripMenuItem, 329);
                CysabexSetLanguage.SetControlText(屏幕截图ToolStripMenuItem, 297);
                CysabexSetLanguage.SetControlText(隐藏当前窗口截图ToolStripMenuItem1, 298);
                CysabexSetLanguage.SetControlText(清屏ToolStripMenuItem, 304);
                CysabexSetLanguage.SetControlText(查看聊天记录ToolStripMenuItem1, 121);

                // These two custom buttons expose their caption through CysabexText rather than
                // Text, so they get the string directly and are repainted at the end.
                btn_Close.CysabexText = CysabexSetLanguage.GetShowString(309);
                btn_Send_Msg.CysabexText = CysabexSetLanguage.GetShowString(310);

                // The third argument is appended to the looked-up text, so the labels read as the
                // translated caption followed by a colon.
                CysabexSetLanguage.SetControlText(label1, 728, ":");
                CysabexSetLanguage.SetControlText(label2, 729, ":");
                CysabexSetLanguage.SetControlText(label3, 792, ":");

                CysabexSetLanguage.SetControlText(删除消息ToolStripMenuItem, 812);
                CysabexSetLanguage.SetControlText(撤回消息ToolStripMenuItem, 813);
                // This sets the same item as the member-list entry above, and because it runs
                // later, key 105 is the text that remains.
                CysabexSetLanguage.SetControlText(取消ToolStripMenuItem, 105);

                // The user message panel and document view hold their own controls and translate
                // them through their own SetLanguage.
                panl_usermsg.SetLanguage();
                doc_show.SetLanguage();
                // Refresh forces an immediate repaint so the new CysabexText values show without
                // waiting for another invalidation.
                btn_Close.Refresh();
                btn_Send_Msg.Refresh();
            }
            catch { }
        }
        #endregion


        #region 用户通知ToolStripMenuItem_Click(object sender, EventArgs e)-用户通知
        /// <summary>
        /// Opens the notice composer only when the current user holds at least one of the three
        /// notice permissions, and passes those flags on so the form can limit which recipient
        /// scopes it offers.
        /// </summary>
        private void 用户通知ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool Allusers = SelnoRex_UserRole_Class.GetRoleItemBoolValue("公告-全部组织");
            bool Byworkgroup = SelnoRex_UserRole_Class.GetRoleItemBoolValue("公告-部门");
            bool Byuser = SelnoRex_UserRole_Class.GetRoleItemBoolValue("公告-用户");

            // When all three flags are false, the shared denial message is shown and no form is
            // created.
            if (!Allusers && !Byworkgroup && !Byuser)
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }

            NotifyNew frm = new NotifyNew();
            frm.ShowInTaskbar = false;
            frm._AllUsers = Allusers;
            frm._WorkGroup = Byworkgroup;
            frm._Users = Byuser;
            // MT is handed over so the notice form sends through this window's existing connection
            // object.
            frm.MT = MT;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.Size = new Size(728, 466);
            // When no member node is selected, SelectedNode is null and the exception is
            // swallowed, so the form opens with no preset recipient. The node's Text is the
            // display name and its Name is the user number.
            try
            {
                frm._SendToUserName = tree_GroupUserList.SelectedNode.Text;
                frm._SendToUserNo = tree_GroupUserList.SelectedNode.Name;
            }
            catch { }

            // The form is modal, so Dispose runs only after the user closes it.
            frm.ShowDialog();
            frm.Dispose();
        }
        #endregion

        #region TaToolStripMenuItem_Click(object sender, EventArgs e)
        private void TaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both values are encoded because they are placed inside single-quoted attributes
                // and element text of raw HTML.
                string ou = EncodeHtmlText(tree_GroupUserList.SelectedNode.Name);
                string on = EncodeHtmlText(tree_GroupUserList.SelectedNode.Text);
                string istr = "<span id='ccf13986e1f2" + ou + "' style='font-size:14px; color:#0066FF;font-family:Arial, Helvetica, sans-serif;background:#fecccb;padding: 1px 5px;'>@ " + on + "</span>&nbsp;&nbsp;";

                InputBox.CysabexAppendHTML(istr);
            }
            catch { }
        }

        /// <summary>
        /// Returns text that is safe to place in HTML text or a single-quoted attribute. Null
        /// becomes an empty string, and the standard HTML encoding is followed by turning every
        /// apostrophe into &amp;#39;. For example, "O'Neil" becomes "O&amp;#39;Neil" and "A&lt;B"
        /// becomes "A&amp;lt;B".
        /// </summary>
        private static string EncodeHtmlText(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty).Replace("'", "&#39;");
        }
        #endregion
        #region void DoATFunction()
        void DoATFunction()
        {
        }
        #endregion

        #region tree_GroupUserList_DragDrop(object sender, DragEventArgs e)
        /// <summary>
        /// Adds the dropped user to the group. There is no second role check here, because Windows
        /// Forms raises DragDrop only when DragEnter has set an effect other than None.
        /// </summary>
        private void tree_GroupUserList_DragDrop(object sender, DragEventArgs e)
        {
            CysabexUserTreeNode dragNode = e.Data.GetData(typeof(CysabexUserTreeNode)) as CysabexUserTreeNode;
            // Data of any other type, such as files or text, gives null and is ignored.
            if (dragNode == null)
                return;

            // MsgGroupUserAdd takes an array so several users can be added in one request, and a
            // single drop wraps one user number.
            string[] adduserno = new string[1];
            adduserno[0] = dragNode._UserNo;
            MsgGroupUserAdd(adduserno);
        }
        #endregion
        #region tree_GroupUserList_DragEnter(object sender, DragEventArgs e)
        /// <summary>
        /// Decides whether a drag may drop onto the member list. Leaving Effect at its default
        /// refuses the drop, which also stops DragDrop from running.
        /// </summary>
        private void tree_GroupUserList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // MyNode is the current user's own node in this list. Without it the role cannot
                // be read, so the drop is refused.
                if (MyNode == null)
                    return;

                //管理员和群主可用
                string state = MyNode.ToolTipText;
                if (!state.Equals("2") && !state.Equals("3"))
                { return; }

                if (e.Data.GetData(typeof(CysabexUserTreeNode)) is CysabexUserTreeNode)
                    e.Effect = DragDropEffects.Move;
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Asks the server to add the given user numbers to this group on behalf of the logged-in
        /// user. Only after that succeeds does it broadcast the change and reload the member list.
        /// It returns true only on that full success path. A refused request shows an error and
        /// returns false, and an exception is logged and also returns false.
        /// </summary>
        public bool MsgGroupUserAdd(string[] users)
        {
            try
            {
                if (!ClientServerDataClass.ClientMsgGroupAddUserTo(_MsgGroupId, ClientStaticDataClass.UserNo, users, 0))
                {
                    // The built-in Chinese text is used when the default language index is 0, and
                    // any other index shows the translated string 746.
                    string ste = "添加失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    { ste = CysabexSetLanguage.GetShowString(746); }
                    Dialog.ShowMsgBox(ste, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Sends a group-update notice so the server can tell other members. Id carries the
                // group id, and ToUserNo holds the literal "MsgGroup" instead of a user number.
                BelreRio.SelnoRex_Msg_Sturct mm = new BelreRio.SelnoRex_Msg_Sturct();
                mm.Id = _MsgGroupId;//父类Id
                mm.DataHead = "UGAD";
                mm.ToUserNo = "MsgGroup";
                mm.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(mm);
                // The list is reloaded from the source instead of inserting the node by hand, so
                // it shows what the server actually stored.
                LoadUserList();
                return true;
            }
            catch (Exception ex)
            { ClientStaticDataClass.LogWrite("向群中添加用户:" + ex.ToString()); }
            return false;
        }

        /// <summary>
        /// 加载按钮图片
        /// </summary>
        /// <param name="path"></param>
        #region LoadButtonImage(string path)
        public void LoadButtonImage(string path)
        {
            // When the skin folder is missing, every control keeps its current image. The path is
            // joined to the relative file names with no separator, so it must already end in a
            // backslash; for example, "Skin\\" gives
            // "Skin\\MsgGroupWindow\\TopToolBar-SendFile.png".
            if (!Directory.Exists(path))
            { return; }

            // Each call receives the control's current image together with the candidate file, and
            // whatever it returns replaces the image.
            btn_Sendfile.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Sendfile.BackgroundImage,
                                    path + "MsgGroupWindow\\TopToolBar-SendFile.png");
            btn_Document.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Document.BackgroundImage,
                                    path + "MsgGroupWindow\\TopToolBar-Document.png");
            btn_Config.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Config.BackgroundImage,
                                    path + "MsgGroupWindow\\TopToolBar-Config.png");
            btn_ShowMsgDetail.BackgroundImage = CysabexImageClass.SetButtonImage(btn_ShowMsgDetail.BackgroundImage,
                                    path + "MsgGroupWindow\\TopToolBar-OpenMsgDetail.png");
            btn_Exit.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Exit.BackgroundImage,
                                    path + "MsgGroupWindow\\TopToolBar-Exit.png");

            // The toolbar buttons use the ToolStrip Image property rather than BackgroundImage,
            // which the top buttons use.
            toolStripButton5.Image = CysabexImageClass.SetButtonImage(toolStripButton5.Image,
                                    path + "MsgGroupWindow\\ToolBar-Font.png");
            toolStripButton7.Image = CysabexImageClass.SetButtonImage(toolStripButton7.Image,
                                    path + "MsgGroupWindow\\ToolBar-Color.png");
            tool_FaceButton.Image = CysabexImageClass.SetButtonImage(tool_FaceButton.Image,
                                    path + "MsgGroupWindow\\ToolBar-Face.png");
            toolStripDropDownButton2.Image = CysabexImageClass.SetButtonImage(toolStripDropDownButton2.Image,
                                    path + "MsgGroupWindow\\ToolBar-Image.png");
            toolStripDropDownButton1.Image = CysabexImageClass.SetButtonImage(toolStripDropDownButton1.Image,
                                    path + "MsgGroupWindow\\ToolBar-ScreenShot.png");
            // The prompt toggle button and the "enabled" menu entry share one file, so they always
            // look the same.
            toobalMsgTs.Image = CysabexImageClass.SetButtonImage(toobalMsgTs.Image,
                                    path + "MsgGroupWindow\\ToolBar-Prompting.png");
            禁用群组消息提示ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(禁用群组消息提示ToolStripMenuItem.Image,
                                    path + "MsgGroupWindow\\ToolBar-PromptingNo.png");
            群组消息提示ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(群组消息提示ToolStripMenuItem.Image,
                                    path + "MsgGroupWindow\\ToolBar-Prompting.png");
            toolStripDropDownButton3.Image = CysabexImageClass.SetButtonImage(toolStripDropDownButton3.Image,
                                    path + "MsgGroupWindow\\ToolBar-ShowMsg.png");
            toolStripButton4.Image = CysabexImageClass.SetButtonImage(toolStripButton4.Image,
                                    path + "MsgGroupWindow\\ToolBar-Close.png");
            群组用户设置ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(群组用户设置ToolStripMenuItem.Image,
                                    path + "MsgGroupWindow\\Menu-UserConfig.png");

            // File-transfer and history icons are shared with the user menu skin folder, so the
            // main menu and member-list menu show the same pictures.
            传送文件ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(传送文件ToolStripMenuItem1.Image,
                                    path + "UserMenu\\SendFile.png");
            传文件ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(传文件ToolStripMenuItem.Image,
                                    path + "UserMenu\\SendFile.png");
            传送文件夹ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(传送文件夹ToolStripMenuItem.Image,
                                    path + "UserMenu\\SendDirectory.png");
            传送文件夹ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(传送文件夹ToolStripMenuItem1.Image,
                                    path + "UserMenu\\SendDirectory.png");
            查看聊天记录ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(查看聊天记录ToolStripMenuItem.Image,
                                    path + "UserMenu\\ShowMsg.png");
            // Colour and font menu entries take their images from the one-to-one chat window's
            // folder, while the toolbar buttons for the same actions use the group folder.
            颜色ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(颜色ToolStripMenuItem.Image,
                                    path + "MsgWindow\\ToolBar-Color.png");
            字体ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(字体ToolStripMenuItem.Image,
                                    path + "MsgWindow\\ToolBar-Font.png");
            屏幕截图ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(屏幕截图ToolStripMenuItem1.Image,
                                    path + "MsgGroupWindow\\ToolBar-ScreenShot.png");
            图片ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(图片ToolStripMenuItem1.Image,
                                    path + "MsgGroupWindow\\ToolBar-Image.png");
            屏幕截图ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(屏幕截图ToolStripMenuItem.Image,
                                    path + "MsgGroupWindow\\ToolBar-ScreenShot.png");
            查看聊天记录ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(查看聊天记录ToolStripMenuItem1.Image,
                                    path + "UserMenu\\ShowMsg.png");
            聊天窗口ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(聊天窗口ToolStripMenuItem.Image,
                                    path + "UserMenu\\Msg.png");
            设为联系人ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(设为联系人ToolStripMenuItem.Image,
                                    path + "UserMenu\\SetContact.png");
            撤消ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(撤消ToolStripMenuItem.Image,
                                    path + "UserMenu\\Undo.png");
            还原ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(还原ToolStripMenuItem.Image,
                                    path + "UserMenu\\Redo.png");
            剪切ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(剪切ToolStripMenuItem.Image,
                                    path + "UserMenu\\Cut.png");
            复制ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(复制ToolStripMenuItem.Image,
                                    path + "UserMenu\\Copy.png");
            粘贴ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(粘贴ToolStripMenuItem.Image,
                                    path + "UserMenu\\Paste.png");
        }
        #endregion
        #region 释放当前资源
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only during an explicit Dispose, not
            // from the finalizer path, and the base form always gets the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
