/*
 * Handles the file-transfer side of a chat window with one contact. Paths come in from drag and
 * drop, the clipboard or the show box and go through SendFile. SendFile routes them either to
 * online sending items (UserOnlineSendFileContorl) or to server-relayed items
 * (UserSendFileItemControl); the relayed path is used when the offline option is checked or when
 * an online item raises OnOfflineSendFile. Incoming offers create receive items through
 * RecvFile_Online and RecvGrouFile. Every item lives in PanelSendfile_Space under its Name, so
 * cancel, accept and TCP requests can find it by id; each add passes true to
 * set_panl_Right_show_control, and a removal that empties the panel passes false. Each item
 * reports its end through a callback with an integer flag, which removes it, builds an HTML status
 * line (names through HtmlText, script arguments through ScriptArg), shows it, and saves it
 * through MT.UserMsgSaveToLocal.
 */
using System;
using System.Data;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace SelnoRex
{
    public partial class MsgForm : BririTo.CysabexForm.CysabexWindows
    {
        private void txt_Email_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Focus goes back to the input box first, then the trimmed address text is opened
                // as a mailto: link through the shell; any failure from Process.Start is
                // swallowed, so the click then simply does nothing.
                InputBox.CysabexFocus();
                System.Diagnostics.Process.Start("mailto:" + txt_Email.Text.Trim());
            }
            catch { }
        }
        private void txtUserName_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left click opens the info window for Stn; right and middle clicks return
                // at once without any effect.
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    return;
                }
                MT.ShowUserInfoWindows(this.Stn);
            }
            catch { }
        }

        #region 消息切换
        private void toolStripDropDownButton3_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Presses in the rightmost 10 pixels do not toggle. Example: with a button 80
                // pixels wide, a press at X 71 to 79 returns here, while X 70 or less goes on to
                // toggle.
                if (e.X > this.toolStripDropDownButton3.Width - 10)
                {
                    return;
                }
                this.toolStripDropDownButton3.HideDropDown();
                // The button's back color doubles as the toggle state: differing from the toolbar
                // color means the message panel is open, so this branch resets the color and hides
                // the panel.
                if (this.toolStripDropDownButton3.BackColor != this.MsgToolBar.BackColor)
                {
                    this.toolStripDropDownButton3.BackColor = this.MsgToolBar.BackColor;
                    set_panl_Right_show_control(this.panl_usermsg, false);
                }
                else
                {
                    // This highlight color is what the next press compares against the toolbar
                    // color to know the panel is open.
                    this.toolStripDropDownButton3.BackColor = System.Drawing.Color.FromArgb(184, 191, 211);
                    showmsg_fun();
                }
            }
            catch { }
        }
        internal void showmsg_fun()
        {
            try
            {
                // The panel is made visible and given MT before ShowNode is asked to show Stn.
                set_panl_Right_show_control(this.panl_usermsg,true);
                this.panl_usermsg.MT = this.MT;
                this.panl_usermsg.ShowNode(this.Stn);
            }
            catch { }
        }
        #endregion
        #region 文件拖放操作
        /// <summary>
        /// 将一个控件加入到文件发送控制面板
        /// </summary>
        /// <param name="ct"></param>
        private void SendFileItemAddToPanel_Fun(Control ct)
        {
            try
            {
                // Items are made two pixels narrower than the panel, the same width the resize
                // handler restores. Callers reach this through Invoke with the
                // SendFileItemAddToPanel delegate, so the add runs on the form's thread.
                ct.Width = this.PanelSendfile_Space.Width - 2;
                this.PanelSendfile_Space.Controls.Add(ct);
            }
            catch (Exception ex)
            {
                // A failed add is only logged; the caller still goes on to start the item.
                ClientStaticDataClass.LogWrite("文件发送或接收，加入对象失败:" + ex.ToString());
            }
        }
        private static string HtmlText(string s)
        {
            // Used for every file name placed into the HTML status lines, so characters such as <
            // and & show as text instead of markup.
            return System.Net.WebUtility.HtmlEncode(s);
        }
        private static string ScriptArg(string s)
        {
            // Null passes through unchanged, and a concatenation then contributes nothing for it.
            if (s == null)
            {
                return null;
            }
            // Prepares a value to sit inside a single-quoted script string in an onclick
            // attribute. Backslashes are doubled first so that the escapes added afterwards are
            // not doubled again; then quotes and line breaks are escaped. The result is then
            // HTML-encoded because it sits inside an attribute. Example: O'Brien becomes O\'Brien,
            // and the encoder turns the apostrophe into &#39;, which the HTML parser restores
            // before the script reads \'.
            s = s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            return System.Net.WebUtility.HtmlEncode(s);
        }
        private void PanelSendfile_Space_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps every item two pixels narrower than the panel after each resize, matching
                // the width set when an item is added.
                foreach (Control c in this.PanelSendfile_Space.Controls)
                {
                    c.Width = this.PanelSendfile_Space.Width - 2;
                }
            }
            catch { }
        }
        /// <summary>
        /// 从剪切板取文件发送
        /// </summary>
        private void SendClipboardFile()
        {
            try
            {
                // Nothing is sent unless the clipboard holds a file drop list.
                if (Clipboard.GetFileDropList().Count == 0)
                {
                    return;
                }
                // Nothing is sent when the clipboard also holds an image, even if files are
                // present as well.
                if (Clipboard.ContainsImage())
                {
                    return;
                }
                // The drop list is copied into an array so the same SendFile checks apply as for
                // drops; the list is read from the clipboard again on each pass of the loop.
                string[] files = new string[Clipboard.GetFileDropList().Count];
                for (int i = 0; i < files.Length; i++)
                {
                    files[i] = Clipboard.GetFileDropList()[i];
                }
                SendFile(files);
            }
            catch { }
        }
        private void ShowBox_OnFileLoaded(string[] files)
        {
            // Files loaded by the show box take the same path as drops and pastes, including the
            // role check.
            this.SendFile(files);
        }
        private void PanelSendfile_Space_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Copy is offered for anything dragged in; DragDrop below then keeps only file
                // lists.
                e.Effect = DragDropEffects.Copy;
            }
            catch { }
        }
        private void PanelSendfile_Space_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Anything that is not a string array becomes null through the as cast; SendFile
                // then fails on files.Length inside its own try, and that failure is logged.
                string[] FileList = e.Data.GetData("FileDrop") as string[];
                this.SendFile(FileList);
            }
            catch { }
        }
        /// <summary>
        /// 执行文件发送操作
        /// </summary>
        /// <param name="files"></param>
        public void SendFile(string[] files)
        {
            try
            {
                // Sending needs the role item for sending files; without it the role message box
                // is shown and nothing else happens.
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("发送文件"))
                {
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }
                // Only a single path is checked here. If its extension contains doc or xls after
                // lowercasing (so .docx and .xlsx match too), the file is test-read in full.
                if (files.Length == 1)
                {
                    string ext = Path.GetExtension(files[0]);
                    if (ext.ToLower().IndexOf("doc") != -1 || ext.ToLower().IndexOf("xls") != -1)
                    {
                        try
                        {
                            // The read serves only as a test: a throw here means the file cannot
                            // be read where it is.
                            File.ReadAllBytes(files[0]);
                        }
                        catch
                        {
                        
                            try
                            {
                                // The unreadable file is copied into TempSendFile under the
                                // receive temp folder and sent from there. Example: an unreadable
                                // C:\a\plan.docx is copied to that folder as plan.docx, and
                                // files[0] is pointed at the copy.
                                Directory.CreateDirectory(ClientStaticDataClass.GetUserRecvFileTempFolder+@"\TempSendFile");
                                string tfile=Path.GetFileNameWithoutExtension(files[0])+ext;

                                // An earlier copy with the same name is overwritten. If the copy
                                // fails, files[0] keeps the original path and the send continues
                                // with it.
                                File.Copy(files[0], ClientStaticDataClass.GetUserRecvFileTempFolder + @"\TempSendFile\" + tfile,true);

                                // This changes the caller's array in place, so the same modified
                                // list reaches every item created below.
                                files[0] = ClientStaticDataClass.GetUserRecvFileTempFolder + @"\TempSendFile\" + tfile;
                            }
                            catch {}
                        }
                    }


                }

                // With automatic offline sending checked, the whole list goes to the
                // server-relayed path and no online item is created.
                if (this.自动离线发送ToolStripMenuItem.Checked)
                {
                    SendOfflineFile(files);
                    return;
                }
                // Paths are split into existing files and existing folders. A single path that is
                // neither stops the whole send with a warning before any item is created, even
                // when the other paths were valid.
                List<string> flist = new List<string>();
                List<string> flist2 = new List<string>();
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        flist.Add(file);
                    }
                    else if (Directory.Exists(file))
                    {
                        flist2.Add(file);
                    }
                    else
                    {
                        string m1 = "...文件发送不接受当前数据。无法进行文件发送!";
                        // Outside Chinese, every user-facing string in this file is swapped for
                        // the numbered entry from CysabexSetLanguage, and the hard-coded text is
                        // used only for Chinese.
                        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                        {
                            m1 = CysabexSetLanguage.GetShowString(347);
                        }
                        ShowMsgToShowBox(m1,BelreRio.SelnoRex_UserMsg_Type.Warn);
                        return;
                    }
                }
                // All plain files go out together in one online item, while each folder gets an
                // item of its own, and every item also receives the full original list. Example:
                // two files and one folder give two items.
                if (flist.Count > 0)
                {
                    string[] sendfiles = new string[flist.Count];
                    for (int i = 0; i < flist.Count; i++)
                    {
                        sendfiles[i] = flist[i];
                    }
                    SendOnlineFile_Fun(files, sendfiles, null);
                }
                foreach (string f in flist2)
                {
                    SendOnlineFile_Fun(files, null, f);
                }
            }
            catch(Exception ex)
            {
                // Errors here are logged, whereas the callbacks below mostly swallow theirs.
                ClientStaticDataClass.LogWrite("在线方式发送文件异常:"+ex.ToString());
            }
        }
        /// <summary>
        /// 取消接收文件操作
        /// </summary>
        /// <param name="id"></param>
        public void SendOnlineFile_Cancel(string id)
        {
            try
            {
                // Looks the item up by the key it received as Name; an id matching no control does
                // nothing.
                Control c = this.PanelSendfile_Space.Controls[id];
                if (c == null)
                {
                    return;
                }
                this.PanelSendfile_Space.Controls.Remove(c);
                // The panel is hidden when this was its last item.
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space,false);
                }
                c.Dispose();

                UserOnlineSendFileContorl s = c as UserOnlineSendFileContorl;
                if (s == null)
                {
                    return;
                }
                // The notice shown for a cancelled online send carries the item's _ShowText,
                // HTML-encoded, and is shown as a warning.
                string m = "取消接收文件";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m = CysabexSetLanguage.GetShowString(372);
                }
                m = m + ":" + HtmlText(s._ShowText);
                s.Dispose();
                ShowMsgToShowBox(m, BelreRio.SelnoRex_UserMsg_Type.Warn);
            }
            catch { }
        }
        /// <summary>
        /// 接收方同意接收
        /// </summary>
        /// <param name="id"></param>
        public void SendOnlineFile_Accept(string id,string ipport)
        {
            try
            {
                // An id that matches no item, or matches a control of another type, does nothing;
                // otherwise AcceptSend is called on the item.
                UserOnlineSendFileContorl c = this.PanelSendfile_Space.Controls[id] as UserOnlineSendFileContorl;
                if (c == null)
                {
                    return;
                }

                c.AcceptSend();
            }
            catch { }
        }
        /// <summary>
        /// 接收方要求发送方通过TCP方式发送文件
        /// </summary>
        /// <param name="id"></param>
        public void SendOnlineFile_Tcp(string id,string serverip)
        {
            try
            {
                // Same lookup as for accept; the server address received is handed to the item's
                // TcpSend.
                UserOnlineSendFileContorl c = this.PanelSendfile_Space.Controls[id] as UserOnlineSendFileContorl;
                if (c == null)
                {
                    return;
                }
                c.TcpSend(serverip);
            }
            catch { }
        }
        private void SendOnlineFile_Fun(string[] files, string[] SendFileList, string FolderPath)
        {
            try
            {
               
                // Builds one online sending item and puts it in the panel.
                set_panl_Right_show_control(PanelSendfile_Space, true);
                UserOnlineSendFileContorl usfc = new UserOnlineSendFileContorl();
                // The Name is a new 32-character GUID without hyphens. The accept, TCP and cancel
                // calls above use it as the id to find this item in the panel.
                usfc.Name = System.Guid.NewGuid().ToString("N");
                usfc.MT = this.MT;
                // A null FolderPath means a file batch; otherwise the item sends that single
                // folder and SendFileList is left unset.
                if (FolderPath == null)
                {
                    usfc._IsSendFile = true;
                    usfc._SendFilesList = SendFileList;
                }
                else
                {
                    usfc._IsSendFile = false;
                    usfc._SendFolderPath = FolderPath;
                }
                // The item always gets the full original path list as well, whichever of the two
                // kinds it sends.
                usfc._SendFiles = files;
                usfc._Stn = this.Stn;
                usfc.Width = PanelSendfile_Space.Width - 2;
                // The offline fallback, the end callback and the relay notice are all wired before
                // the item is added and started.
                usfc.OnOfflineSendFile += new UserOnlineSendFileContorl.OnOfflineSendFileEventArgsHandler(sendfile_OnOfflineSendFile);
                usfc.OnFileSended += new UserOnlineSendFileContorl.OnFileSendedEventArgsHandler(sendfile_OnFileSended);
                usfc.OnTransferConnected += new UserOnlineSendFileContorl.OnTransferConnectedEventArgsHandler(ct_OnTransferConnected);
                 
                // Invoke runs the add on the form's thread. BeginSendFileInfo is called only after
                // the add has completed, so the item is already in the panel.
                this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), usfc);
                usfc.BeginSendFileInfo();
            }
            catch { }
        }
        /// <summary>
        /// 文件发送状态回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sendflag"></param>
        private void sendfile_OnFileSended(object sender, int sendflag)
        {
            try
            {
                // This is the end callback of an online sending item. The sender is removed from
                // the panel first, and the panel is hidden when it was the last item.
                Control c = sender as Control;
                if (c == null)
                {
                    return;
                }
                this.PanelSendfile_Space.Controls.Remove(c);
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space, false);
                }
                UserOnlineSendFileContorl s = sender as UserOnlineSendFileContorl;
                if (s == null)
                {
                    return;
                }
                string text = null;
                string m1 = "文件:";
                string m2 = "已发送";
                string m3 = "发送失败。";
                string m4 = "已取消。";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(355);
                    m2 = CysabexSetLanguage.GetShowString(601);
                    m3 = CysabexSetLanguage.GetShowString(357);
                    m4 = CysabexSetLanguage.GetShowString(727);
                
                }
                // issend becomes true only for flag 0, and it is the success value passed to the
                // plugins.
                bool issend=false;
                // Flag 0 reports the file as sent and 3 as cancelled. Flags 1, 2 and 4 all show
                // the same failure text as an error, and any other value shows no message.
                switch (sendflag)
                {
                    case 0:
                        issend = true;
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，"+m2+"。</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                    case 1:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，"+m3+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 2:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，"+m3+"</Font>";
                        this.ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 3:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" +m4+ "</Font>";
                        this.ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                    case 4:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" +m3+ "</Font>";
                        this.ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                }
                #region 处理插件消息
                try
                {
                    // Plugins get either the file list joined by semicolons with no trailing
                    // separator, or the folder path, together with the success flag and the
                    // contact node's Name. Example: a.txt and b.txt give a.txt;b.txt.
                    if (s._SendFilesList != null)
                    {
                        string te = null;
                        for (int i = 0; i < s._SendFilesList.Length;i++ )
                        {
                            if (i == s._SendFilesList.Length - 1)
                            {
                                te += s._SendFilesList[i];
                            }
                            else
                            {
                                te += s._SendFilesList[i]+";";
                            }
                        }
                        // Stn is cast to TreeNode here to read its Name.
                        MT.panl_plugins.OnSendFileFinish(te, issend, ((TreeNode)this.Stn).Name);
                    }
                    if (s._SendFolderPath != null)
                    {
                        MT.panl_plugins.OnSendFileFinish(s._SendFolderPath, issend, ((TreeNode)this.Stn).Name);
                    }
                }
                catch { }
                #endregion
                // The status line is stored locally under a new id, with the server clock time
                // formatted as yyyy-MM-dd HH:mm:ss.
                MT.UserMsgSaveToLocal(System.Guid.NewGuid().ToString("N"), ClientStaticDataClass.UserNo, this.Stn._UserNo, text, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.Msg, 1);
                s.Dispose();
                c.Dispose();
            }
            catch {
            }
        }
        /// <summary>
        /// 通过消息服务器进行文件传输
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="files"></param>
        private void sendfile_OnOfflineSendFile(object sender,string[] files)
        {
            try
            {
                // Blocks the thread that raised the event for two seconds before handing the same
                // files to the server-relayed path.
                Thread.Sleep(2000);
                this.SendOfflineFile(files);
            }
            catch { }
        }
        public void SendOfflineFile(string[] files)
        {
            try
            {
                // Null or empty input does nothing, and no warning is shown.
                if (files == null)
                {
                    return;
                }
                if (files.Length == 0)
                {
                    return;
                }
                // Same split as in SendFile: one path that is neither a file nor a folder aborts
                // the whole send with a warning.
                List<string> flist = new List<string>();
                List<string> flist2 = new List<string>();
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        flist.Add(file);
                    }
                    else if (Directory.Exists(file))
                    {
                        flist2.Add(file);
                    }
                    else
                    {
                        string m1 = "...文件发送不接受当前数据。无法进行文件发送!";
                        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                        {
                            m1 = CysabexSetLanguage.GetShowString(347);
                        }
                        ShowMsgToShowBox(m1, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        return;
                    }
                }
                // Files go as one server-relayed item and each folder as its own item.
                if (flist.Count > 0)
                {
                    string[] sendfiles = new string[flist.Count];
                    for (int i = 0; i < flist.Count; i++)
                    {
                        sendfiles[i] = flist[i];
                    }
                    AddSendFileItemToPanl(sendfiles, null);
                }
                foreach (string f in flist2)
                {
                    AddSendFileItemToPanl(null, f);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("处理文件发送操作时异常:" + ex.ToString());
            }
        }
        private void AddSendFileItemToPanl(string[] files, string folder)
        {
            try
            {
                
                // Builds one server-relayed sending item, shows a sending line for it, and starts
                // it.
                set_panl_Right_show_control(PanelSendfile_Space, true);
                UserSendFileItemControl usfc = new UserSendFileItemControl();
                usfc.MT = MT;
                usfc.Width = PanelSendfile_Space.Width - 2;
                usfc.Stn = Stn;
                // _SendId is a fresh GUID. The sending line is saved under it, and the undo link
                // built when the item finishes carries the same value.
                usfc._SendId = System.Guid.NewGuid().ToString("N").ToString();
                // A null folder means a file batch, so only SendFiles is set and IsSendFile keeps
                // the control's own value; a folder sets IsSendFile to false along with the path.
                if (folder == null)
                {
                    usfc.SendFiles = files;
                }
                else
                {
                    usfc.IsSendFile = false;
                    usfc.SendFolderPath = folder;
                }
                // The end callback is wired before the add, so it is in place before SendTo is
                // called.
                usfc.OnFileSended += new UserSendFileItemControl.OnFileSendedEventArgsHandler(usendfile_OnFileSended);
                this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), usfc);
                string m1 = "正在发送";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(754);
                }
                // The sending line names usfc.ShowText, which is read only after the files or
                // folder have been assigned.
                string text = "<Font color=#009900>"+m1+":" + HtmlText(usfc.ShowText) + "。</Font>";
                ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                MT.UserMsgSaveToLocal(usfc._SendId, ClientStaticDataClass.UserNo, this.Stn._UserNo, text, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.Msg, 1);
                // The item is added and its sending line shown and saved before SendTo is called.
                usfc.SendTo();
                // After the start, the contact is passed to MT.LastLinkUserAddNode with 0.
                MT.LastLinkUserAddNode(this.Stn, 0);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加入文件发送对象:"+ex.ToString());
            }
        }
        private void usendfile_OnFileSended(object sender, int flag)
        {
            try
            {
                string text = null;
                UserSendFileItemControl c = sender as UserSendFileItemControl;
                if (c == null)
                {
                    return;
                }
                // This is the end callback of a server-relayed sending item. It is hidden before
                // removal, and the panel is hidden if this empties it.
                c.Visible = false;
                this.PanelSendfile_Space.Controls.Remove(c);
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space,false);
                }
                bool issend=false;
                string m1 = "文件:";
                string m2 = "发送成功，等待用户接收。";
                string m3 = "无法连接到服务器。";
                string m4 = "发送失败。";
                string m5 = "已取消。";
                string m6 = "撤回";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(355);
                    m2 = CysabexSetLanguage.GetShowString(723);
                    m3 = CysabexSetLanguage.GetShowString(288);
                    m4 = CysabexSetLanguage.GetShowString(357);
                    m5 = CysabexSetLanguage.GetShowString(727);
                    m6 = CysabexSetLanguage.GetShowString(813);
                }
                // Flag 0 means the upload succeeded and now waits for the contact to receive it. 1
                // means no connection to the server, 2 a failed send and 3 a cancel; any other
                // value shows nothing.
                switch (flag)
                {
                    case 0:
                        issend = true;
                        // text starts out null, and += on it simply yields the concatenated text.
                        text += "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m2+"</Font>&nbsp;&nbsp;";
                        // Both the span id and the UndoSendFile call carry the item's _SendId, the
                        // same id under which its sending line was saved.
                        text+="<span id='undo_sendFile_"+c._SendId+"' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('UndoSendFile','" + c._SendId + "');\">" +m6+ "</span>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                    case 1:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，" + m3+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 2:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m4+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 3:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m5+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                }
                #region 处理插件消息
                // Plugins are told of the result the same way as for online sends: joined file
                // list or folder path, success flag and the contact node's Name; a plugin failure
                // is swallowed so the local save still runs.
                try
                {
                    if (c.SendFiles != null)
                    {
                        string te = null;
                        for (int i = 0; i < c.SendFiles.Length; i++)
                        {
                            if (i == c.SendFiles.Length - 1)
                            {
                                te += c.SendFiles[i];
                            }
                            else
                            {
                                te += c.SendFiles[i]+";";
                            }
                        }
                        MT.panl_plugins.OnSendFileFinish(te, issend, ((TreeNode)this.Stn).Name);
                    }
                    if (c.SendFolderPath != null)
                    {
                        MT.panl_plugins.OnSendFileFinish(c.SendFolderPath, issend, ((TreeNode)this.Stn).Name);
                    }
                }
                catch { }
                #endregion
                // The result line is saved under a new GUID, separate from the _SendId used for
                // the sending line.
                MT.UserMsgSaveToLocal(System.Guid.NewGuid().ToString("N"), ClientStaticDataClass.UserNo, this.Stn._UserNo, text, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.Msg, 1);
                c.Dispose();
            }
            catch(Exception ex)
            {
                ClientStaticDataClass.LogWrite("文件发送结束时，产生异常:"+ex.ToString());
            }
        }
        /// <summary>
        /// 在线文件接收操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="detail"></param>
        public void RecvFile_Online(string id, string[] detail)
        {
            try
            {
                // An id already in _RecvFileIdList is ignored, so a repeated offer creates no
                // second item. The id is recorded before any item work starts.
                if (this._RecvFileIdList.Contains(id))
                {
                    return;
                }
                this._RecvFileIdList.Add(id);
                // An item already in the panel under this id is reused. A new item is filled from
                // detail in fixed order: 0 the display text, 1 a bool for file or folder, 2 the
                // file count, 3 the total length, 4 _SendFileServerIP; a malformed array throws
                // and is swallowed.
                UserOnlineRecvFileControl f = this.PanelSendfile_Space.Controls[id] as UserOnlineRecvFileControl;
                if (f == null)
                {
                    f = new UserOnlineRecvFileControl();
                    f.Name = id;
                    f.MT = this.MT;
                    f._Stn = this.Stn;
                    f.Width = PanelSendfile_Space.Width - 2;
                    f._ShowText = detail[0];
                    f._IsSendFile = bool.Parse(detail[1]);
                    f._FileCount = int.Parse(detail[2]);
                    f._SendFileLength = long.Parse(detail[3]);
                    f._SendFileServerIP = detail[4];
                    f.OnFileSended += new UserOnlineRecvFileControl.OnFileSendedEventArgsHandler(ct_OnFileSended);
                    f.OnTransferConnected += new UserOnlineRecvFileControl.OnTransferConnectedEventArgsHandler(ct_OnTransferConnected);
                    set_panl_Right_show_control(this.PanelSendfile_Space, true);
                    this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), f);
                }
                // With auto-receive on, the item is started from a pool thread, whether it was
                // just created or reused.
                if (ClientStaticDataClass.AutoRecvFiles)
                {
                    ThreadPool.QueueUserWorkItem(RecvFile_Online_AutoRecv, f);
                }

            }
            catch { }
        }
        /// <summary>
        /// 通过中转服务器中转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ct_OnTransferConnected(object sender, EventArgs e)
        {
            try
            {
                // Shared by the online sending and receiving items; it only shows a warning that
                // the other side connected through the relay server.
                string m1 = "对方通过服务器中转建立连接,正在进行发送...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(354);
                }
                ShowMsgToShowBox(m1, BelreRio.SelnoRex_UserMsg_Type.Warn);
            }
            catch { }
        }
        private void RecvFile_Online_AutoRecv(object obj)
        {
            try
            {
                // Waits 600 ms on the pool thread, then starts the item's AutoRecvFile; a null or
                // other-typed object throws here and is swallowed.
                Thread.Sleep(600);
                UserOnlineRecvFileControl ot = obj as UserOnlineRecvFileControl;
                ot.AutoRecvFile();
            }
            catch { }
        }
        /// <summary>
        /// 在线方式下取消文件接收操作
        /// </summary>
        /// <param name="id"></param>
        public void RecvFile_Cancel(string id)
        {
            try
            {
                // The item is fetched before RemoveByKey drops whatever child has this key. Only a
                // UserOnlineRecvFileControl is then disposed and leads to the empty-panel check.
                UserOnlineRecvFileControl c = this.PanelSendfile_Space.Controls[id] as UserOnlineRecvFileControl;
                this.PanelSendfile_Space.Controls.RemoveByKey(id);
                if (c == null)
                {
                    return;
                }
                this.PanelSendfile_Space.Controls.Remove(c);
                c.Dispose();
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space, false);
                }
            }
            catch { }
        }

        private void ct_OnFileSended(object sender, int sendflag)
        {
            try
            {
                // This is the end callback of an online receive item. Stn.CloseMsgRsItem is called
                // with this form first, before any type check on the sender.
                this.Stn.CloseMsgRsItem(this, new EventArgs());
                Control c = sender as Control;
                if (c == null)
                {
                    return;
                }
                this.PanelSendfile_Space.Controls.Remove(c);
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space, false);
                }
                UserOnlineRecvFileControl s = sender as UserOnlineRecvFileControl;
                if (s == null)
                {
                    return;
                }
                string m1 = "文件:";
                string m2 = "打开";
                string m3 = "打开目录";
                string m4 = "接收成功。";
                string m5 = "接收失败。";
                string m6 = "已取消。";
                string m7 = "转发";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(355);
                    m2 = CysabexSetLanguage.GetShowString(726);
                    m3 = CysabexSetLanguage.GetShowString(379);
                    m4 = CysabexSetLanguage.GetShowString(725);
                    // This lookup's result is discarded; m5 is taken from the next entry.
                    CysabexSetLanguage.GetShowString(288);
                    m5 = CysabexSetLanguage.GetShowString(377);
                    m6 = CysabexSetLanguage.GetShowString(727);
                    m7 = CysabexSetLanguage.GetShowString(809);
                }
                string text = null;
                // Flag 0 records the receive through RecvFileAdd with local time and builds the
                // links. Flags 1, 2 and 4 show the same failure text, and 3 shows a cancel.
                switch (sendflag)
                {
                    case 0:
                        ClientUserDataBaseClass.RecvFileAdd(System.Guid.NewGuid().ToString("N"), this.Stn._UserNo, s._ShowText, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), s._SavePath);
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" + m4 + "</Font><br>";
                        // Backslashes in the saved path become ? before ScriptArg, so the path
                        // reaches _OpenFiles in that form. Example: D:\Recv\a.txt becomes
                        // D:?Recv?a.txt.
                        text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ScriptArg(s._SavePath.Replace("\\","?")) + "');\">" +m2+"</span>";
                        string dirp = null;
                        try
                        {
                            // If the folder cannot be derived, dirp stays null and the open-folder
                            // link gets an empty argument.
                            dirp = System.IO.Path.GetDirectoryName(s._SavePath);
                            dirp = dirp.Replace("\\", "?");
                        }
                        catch { }
                        text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ScriptArg(dirp) + "');\">" + m3 + "</span>";
                        // Forwarding is offered for a folder transfer or a one-file batch, never
                        // for a batch of several files.
                        if (!s._IsSendFile||s._FileCount==1)//如果是单一文件就可以转发
                        {
                            text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('ReSendFile','" + ScriptArg(s._SavePath.Replace("\\", "?")) + "');\">" + m7 + "</span>";
                        }
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                    case 1:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" + m5 + "</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 2:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" + m5 + "</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 3:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" + m6 + "</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        break;
                    case 4:
                        text = "<Font color=#009900>" + m1 + HtmlText(s.label2.Text) + "，" + m5 + "</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                }
                // The line is saved with the server clock, while RecvFileAdd above uses the local
                // clock.
                MT.UserMsgSaveToLocal(System.Guid.NewGuid().ToString("N"), ClientStaticDataClass.UserNo, this.Stn._UserNo, text, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.Msg, 1);

                s.Dispose();
                c.Dispose();
            }
            catch { }
        }
        #endregion
        #region 服务器上有文件接收操作
        private void urfc_OnFileRecved(object sender, int sendflag)
        {
            try
            {
                //关闭发送提示
                this.Stn.CloseMsgRsItem(this, new EventArgs());
                // This is the end callback of a server-relayed receive item, which is removed from
                // the panel before the flag is examined.
                string text = null;
                UserRecvFileItemControl c = sender as UserRecvFileItemControl;
                if (c == null)
                {
                    return;
                }

                this.PanelSendfile_Space.Controls.Remove(c);
                if (this.PanelSendfile_Space.Controls.Count == 0)
                {
                    set_panl_Right_show_control(this.PanelSendfile_Space, false);
                }
                string m1 = "文件:";
                string m2 = "打开";
                string m3 = "打开目录";
                string m4 = "接收成功。";
                string m5 = "无法连接到服务器。";
                string m6 = "接收失败。";
                string m7 = "已取消。";
                string m8 = "转发";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    m1 = CysabexSetLanguage.GetShowString(355);
                    m2 = CysabexSetLanguage.GetShowString(726);
                    m3 = CysabexSetLanguage.GetShowString(379);
                    m4 = CysabexSetLanguage.GetShowString(725);
                    m5 = CysabexSetLanguage.GetShowString(288);
                    m6 = CysabexSetLanguage.GetShowString(377);
                    m7 = CysabexSetLanguage.GetShowString(727);
                    m8 = CysabexSetLanguage.GetShowString(809);
                }
                switch (sendflag)
                {
                    case 0:
                        // Success records the receive under the item's own _SendId and the local
                        // time.
                        ClientUserDataBaseClass.RecvFileAdd(c._SendId, this.Stn._UserNo, c.ShowText, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), c._SavePath);
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，" + m4 + "</Font><br>";

                        // The open link targets _TempFileSavePathName when it is set. Otherwise it
                        // joins the save folder and the file name part of the sender's ShowTempText,
                        // in both cases with backslashes turned into ?. Example: _SavePath C:\In and
                        // ShowTempText a.txt (or ..\a.txt) give C:?In?a.txt.
                        string path=null;
                        if (c._TempFileSavePathName == null)
                        {
                            path = c._SavePath.Replace("\\", "?") + "?" + Path.GetFileName(c.ShowTempText.Replace("?", "\\"));
                        }
                        else
                        {
                            path = c._TempFileSavePathName.Replace("\\", "?");
                        }

                        text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ScriptArg(path) + "');\">"+m2+"</span>";
                        // The open-folder link always uses _SavePath itself.
                        text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ScriptArg(c._SavePath.Replace("\\", "?")) + "');\">" + m3 + "</span>";
                        if (!c._IsSendFile || c._FileCount == 1)//如果是单一文件就可以转发
                        {
                            // The forward link carries the same converted path as the open link.
                            text += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('ReSendFile','" + ScriptArg(path) + "');\">" + m8 + "</span>";
                        }
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        // On success, a fixed prefix followed by the shown name goes to the
                        // contact through MT.SendOtherMsgToUser.
                        MT.SendOtherMsgToUser("53237d3b-3810-47f8-853c-63b1d2302166"+c.ShowText, this.Stn);//发送接收端接收成功的消息
                        break;
                    case 1:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m5+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 2:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m6 + "</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Error);
                        break;
                    case 3:
                        text = "<Font color=#009900>" + m1 + HtmlText(c.ShowText) + "，"+m7+"</Font>";
                        ShowMsgToShowBox(text, BelreRio.SelnoRex_UserMsg_Type.Warn);
                        // On cancel, a different fixed prefix followed by the shown name is sent
                        // the same way.
                        MT.SendOtherMsgToUser("c716e0e8-3d1e-451c-9c49-cfd31990c269" + c.ShowText, this.Stn);//发送取消通知
                        break;
                    // Flag 4 returns at this point: nothing is shown or saved, and this method
                    // does not dispose the item.
                    case 4://开启接收端文件成功，不显示消息提示
                        return;
                }
                MT.UserMsgSaveToLocal(System.Guid.NewGuid().ToString("N"), ClientStaticDataClass.UserNo, this.Stn._UserNo, text, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.Msg, 1);
                c.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("文件接收结束时，产生异常:" + ex.ToString());
            }
        }
        /// <summary>
        /// 发送方单一文件
        /// </summary>
        /// <param name="cmdid"></param>
        /// <param name="showtext"></param>
        public void RecvFile(string cmdid, string showtext, bool isFile, int count)
        {
            try
            {
                // Hands the offer to AddRecvFileItemToPan unchanged, and any exception from it is
                // swallowed.
                AddRecvFileItemToPan(cmdid, showtext,isFile,count);
            }
            catch { }
        }

        /// <summary>
        /// 发送方群文件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmdid"></param>
        /// <param name="showtext"></param>
        public void RecvGrouFile(string id, string cmdid, string showtext)
        {
            try
            {
                // When called off the form's thread, the method re-enters itself through Invoke,
                // so everything below runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyVoidTStringFun(RecvGrouFile), id, cmdid, showtext);
                    return;
                }
                set_panl_Right_show_control(this.PanelSendfile_Space, true);
                UserRecvFileItemControl urfc = new UserRecvFileItemControl();
                // The document server address is fetched for this contact's user number with the
                // flag true.
                urfc._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this.Stn._UserNo, true);
                urfc.Width = PanelSendfile_Space.Width - 2;
                // _SendId is the contact's user number, then \OutFiles\, then cmdid. Example: user
                // 1001 and cmdid abc give 1001\OutFiles\abc.
                urfc._SendId = this.Stn._UserNo + @"\OutFiles\" + cmdid;
                urfc._DocumentType = 4;//群文件
                urfc.ShowText = showtext;
                // The name is copied into ShowTempText too, so a successful receive without
                // _TempFileSavePathName opens the save folder joined with this name.
                urfc.ShowTempText = showtext;
                urfc.Stn = Stn;
                urfc._TempId = id;
                urfc.MT = MT;

                // Group files always count as a one-file batch, so their success line always
                // carries a forward link.
                urfc._IsSendFile = true;
                urfc._FileCount = 1;
                urfc.OnFileRecved += new UserRecvFileItemControl.OnFileRecvedEventArgsHandler(urfc_OnFileRecved);
                // Because this part already runs on the UI thread, the Invoke call performs the
                // add right away.
                this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), urfc);

                //如果自动接收文件
                if (ClientStaticDataClass.AutoRecvFiles)
                {
                    // With auto-receive on, a pool thread starts the new item after a short wait.
                    ThreadPool.QueueUserWorkItem(AutoRecvFile_fun, urfc);
                }
            }
           catch { }
        }
        private void AutoRecvFile_fun(object obj)
        {
            try
            {
                // Waits 600 ms on the pool thread, then starts the item's AutoRecvFile; an object
                // of another type returns without doing anything.
                Thread.Sleep(600);
                UserRecvFileItemControl urfc = obj as UserRecvFileItemControl;
                if (urfc == null)
                {
                    return;
                }
                urfc.AutoRecvFile();
            }
            catch { }
        }
        #endregion


    }

}
