/*
 * Holds the group chat window's handlers: the side-panel toggles, outgoing file and folder sends,
 * incoming file notices and skin loading. Sending runs SendFile → SendFile_File or SendFile_Folder
 * → SendFile_Fun. SendFile checks the role and sorts and sizes the paths. The next step uploads
 * through a Document_Upload dialog. SendFile_Fun then stores a tab-separated detail record and
 * pushes a "UGMS" notice. Receivers parse that same record in RecvGroupFile, which builds a
 * receive item; the item's completion event, urfc_OnFileRecved, writes the result and its links.
 * All of it keys on the shared _MsgGroupId, MGn and MT, and no announcement is made unless the
 * upload dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelreRio;
using System.IO;
using System.Drawing;
using System.Data;
namespace SelnoRex
{
    public partial class MsgGroupForm : BririTo.CysabexForm.CysabexWindows
    {
        private void toolStripDropDownButton3_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A press in the rightmost 10 pixels returns at once, so the drop-down part keeps
                // its own behaviour; any other press hides the drop-down and treats the button as
                // a toggle.
                if (e.X > this.toolStripDropDownButton3.Width - 10)
                {
                    return;
                }
                this.toolStripDropDownButton3.HideDropDown();
                // The button's back colour is the toggle state: a colour different from the
                // toolbar's means "on", so this press turns it off and hides panl_usermsg;
                // otherwise it paints the highlight colour and opens the panel.
                if (toolStripDropDownButton3.BackColor != this.MsgToolBar.BackColor)
                {
                    toolStripDropDownButton3.BackColor = this.MsgToolBar.BackColor;
                    this.set_panl_Right_show_control(this.panl_usermsg, false);
                }
                else
                {
                    this.toolStripDropDownButton3.BackColor = Color.FromArgb(0xb8, 0xbf, 0xd3);
                    showmsg_fun();

                }

            }
            catch
            {
            }
        }
        private void 查看聊天记录ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the message-history form for this group's node (MGn._ShowMiniStn).
                MT.OpenShowMsgForm(this.MGn._ShowMiniStn);

            }
            catch
            {
            }
        }
        private void showmsg_fun()
        {
            try
            {
                // The panel is made visible and given the shared MT reference before it is asked
                // to load this group's node.
                this.set_panl_Right_show_control(panl_usermsg, true);
                panl_usermsg.MT = this.MT;
                panl_usermsg.ShowNode(this.MGn._ShowMiniStn);
            }
            catch
            {

            }
        }
        #region 共享资料

        private void doc_show_OnClose(object sender, EventArgs e)
        {
            try
            {
                // Clearing the checked flag matters because btn_Document_MouseClick flips it; left
                // set, the next button click would close the already closed panel instead of
                // reopening it.
                this.btn_Document.CysabexChecked = false;
                this.set_panl_Right_show_control(this.doc_show, false);

            }
            catch
            {
            }
        }

        private void doc_show_OnUploaded(object sender, string filename)
        {
            try
            {
                // Only the bare file name is announced, never the local path, e.g.
                // "D:\docs\plan.xls" becomes "plan.xls".
                string _FileName = System.IO.Path.GetFileName(filename);
                SelnoRex_UserMsg_Sturct _UserMsg = new SelnoRex_UserMsg_Sturct();//用户消息
                // Detail is a fixed marker prefix, a colon, then the file name.
                _UserMsg.Detail = "419cc513-5560-4110-8f86-02cd3df195e0:" + _FileName;
                _UserMsg.ImageList = null;
                _UserMsg.ImagePathList = null;
                // The timestamp comes from server time, not the local clock, in "yyyy-MM-dd
                // HH:mm:ss" form.
                _UserMsg.MsgDateTime = ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                _UserMsg.UserNo = ClientStaticDataClass.UserNo;
                byte[] _SendData = SelnoRex_Standard_Class.ObjectToBytes(_UserMsg);
                // Message ids are 8 hex characters, taken from positions 16–23 of a 32-character
                // "N"-format GUID.
                string _MsgId = Guid.NewGuid().ToString("N").Substring(16, 8);
                string ret = ClientServerDataClass.ClientMsgGroupAddMsgToPro(this._MsgGroupId, _MsgId, ClientStaticDataClass.UserNo, _SendData, 0);
                // An empty or null result from the server store stops here, so the message is
                // neither saved locally, pushed, nor shown.
                if (ret == "" || ret == null)
                {
                    return;
                }
                MT.UserMsgSaveToLocal(_MsgId, ClientStaticDataClass.UserNo, this._MsgGroupId, _UserMsg.Detail, _UserMsg.MsgDateTime, ClientUserDataBaseClass.UserMsgType.GroupMsg, 0);

                // The "UGMS" notice carries only the group id and sender, not the message body,
                // which was already stored on the server above.
                SelnoRex_Msg_Sturct Msg = new SelnoRex_Msg_Sturct();
                Msg.Id = this._MsgGroupId;
                Msg.DataHead = "UGMS";
                Msg.ToUserNo = "MsgGroup";
                Msg.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(Msg);
                // The id is set on the struct only after it was serialized, so it is used for
                // local display but not sent inside _SendData.
                _UserMsg.ID = _MsgId;
                this.ShowMsgInfo(_UserMsg,true );
            }
            catch
            {
            }
        }

        #endregion

        #region 群组发送文件
        /// <summary>
        /// Returns the total size in bytes of either the given files or, when SendFiles is null,
        /// every file under SendFolderPath, recursively. Each file is opened for reading to take
        /// its Length and disposed straight away. Example: files of 3 MiB and 2.5 MiB give
        /// 5,767,168.
        /// </summary>
        private Int64 GetSendFileCount(string[] SendFiles, string SendFolderPath)
        {
            Int64 n = 0;
            try
            {
                string[] _SendFiles = SendFiles;
                if (_SendFiles == null)
                {
                    // If SendFolderPath is null as well, GetFiles throws and the outer catch shows
                    // the error and makes the method return Int64.MaxValue.
                    _SendFiles = System.IO.Directory.GetFiles(SendFolderPath, "*.*", System.IO.SearchOption.AllDirectories);
                }
                foreach (string File in _SendFiles)
                {
                    FileStream myfile = null;
                    try
                    {
                        myfile = new FileStream(File, FileMode.Open, FileAccess.Read);
                        n += myfile.Length;
                    }
                    catch (Exception ex)
                    {
                        if (myfile != null)
                        { myfile.Dispose(); }
                        CysabexStudioClass.Dialog.ShowMsgBox(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // One unreadable file shows its error and abandons the whole count with
                        // Int64.MaxValue, not a partial sum.
                        return Int64.MaxValue;
                    }
                    if (myfile != null)
                    { myfile.Dispose(); }
                }
            }
            catch (Exception ex)
            {
                CysabexStudioClass.Dialog.ShowMsgBox(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Int64.MaxValue;
            }
            return n;

        }
        private void 传送文件ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Multi-select lets several files go out as one send; all chosen paths are passed
                // together to SendFile.
                OpenFileDialog ofdg = new OpenFileDialog();
                ofdg.Filter = "*.*|*.*";
                ofdg.Multiselect = true;
                if (ofdg.ShowDialog() != DialogResult.OK)
                {
                    // A cancelled dialog is disposed and nothing is sent.
                    ofdg.Dispose();
                    return;
                }
                this.SendFile(ofdg.FileNames);
                ofdg.Dispose();
            }
            catch
            {
            }
        }

        private void 传送文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fldd = new FolderBrowserDialog();
                if (fldd.ShowDialog() != DialogResult.OK)
                {
                    fldd.Dispose();
                    return;
                }
                // The single folder path is wrapped in an array because SendFile expects a
                // string[] passed as object.
                string[] _Folder = new string[1] { fldd.SelectedPath };

                this.SendFile(_Folder);
                fldd.Dispose();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 拖拽进入：传递可用数据
        /// </summary>
        private void panl_GroupInfo_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Copy is offered for any dragged data; non-file data is filtered out on drop.
                e.Effect = DragDropEffects.Copy;
            }
            catch
            {
            }
        }
        /// <summary>
        /// 鼠标释放：接收传递的数据
        /// </summary>
        private void panl_GroupInfo_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // FileDrop data is a string[] of paths. Other formats give null through "as", and
                // SendFile returns on null.
                string[] sessdata = e.Data.GetData(DataFormats.FileDrop) as string[];
                this.SendFile(sessdata);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes files dropped on the show box and uploads them to the group's shared documents,
        /// opening the document panel first if it is closed.
        /// </summary>
        private void ShowBox_OnFileLoaded(string[] files)
        {
            try
            {
                if (this.btn_Document.CysabexChecked == false)
                {
                    // Calling the click handler with a synthetic left click both checks the button
                    // and connects and lists the document panel before the upload.
                    this.btn_Document_MouseClick(this.btn_Document, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                }
                if (files.Length == 1)
                {
                    string _FileExtension = System.IO.Path.GetExtension(files[0]);
                    // The match is a substring test on the lower-cased extension, so ".doc",
                    // ".docx", ".xls" and ".xlsx" all qualify, but only when exactly one file is
                    // given.
                    if (_FileExtension.ToLower().IndexOf("doc") != -1 || _FileExtension.ToLower().IndexOf("xls") != -1)
                    {
                        try
                        {

                            // This is a probe: the bytes are discarded, and only whether the read
                            // throws matters.
                            System.IO.File.ReadAllBytes(files[0]);
                        }
                        catch
                        {

                            try
                            {
                                // When reading fails, the file is copied into TempSendFile under
                                // the user's receive temp folder. An existing copy of the same
                                // name is overwritten, and the copy is uploaded instead.
                                System.IO.Directory.CreateDirectory(ClientStaticDataClass.GetUserRecvFileTempFolder + "\\TempSendFile");
                                string _File = System.IO.Path.GetFileNameWithoutExtension(files[0]) + _FileExtension;
                                System.IO.File.Copy(files[0], ClientStaticDataClass.GetUserRecvFileTempFolder + "\\TempSendFile\\" + _File, true);
                                // Replaces the path inside the caller's array. If the copy also
                                // fails, the original path stays and is uploaded as is.
                                files[0] = ClientStaticDataClass.GetUserRecvFileTempFolder + "\\TempSendFile\\" + _File;
                            }
                            catch
                            {
                            }


                        }
                    }

                }
                // Uploads go to the document panel, whose OnUploaded event then triggers
                // doc_show_OnUploaded to announce the file.
                this.doc_show.UploadFile(files, "");
            }
            catch
            {
            }
        }

        public void SendFile(object obj)
        {
            try
            {
                // Users whose role lacks the "群发" item get the role's refusal box and nothing else
                // happens.
                if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("群发"))
                {
                    SelnoRex_UserRole_Class.ShowFalseMsgBox();
                    return;
                }

                #region 分析是文件还是目录
                // Anything other than a string[] returns silently, as does an empty array.
                string[] files = obj as string[];
                if (files == null)
                {
                    return;
                }
                if (files.Length == 0)
                {
                    return;
                }
                //是否存在文件
                List<string> _SendFiles = new List<string>();
                List<string> _SendFolder = new List<string>();
                foreach (string file in files)
                {
                    // Each path is sorted as an existing file or an existing folder. A path that
                    // is neither aborts the whole send with a message, even if other paths were
                    // valid.
                    if (System.IO.File.Exists(file))
                    {
                        _SendFiles.Add(file);
                        continue;
                    }
                    if (System.IO.Directory.Exists(file))
                    {
                        _SendFolder.Add(file);
                        continue;
                    }
                    string _NoStr = "...文件发送不接受当前数据。无法进行文件发送!";
                    // The built-in Chinese text is used unless another language is selected, in
                    // which case the localized string replaces it; the same pattern recurs below.
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        _NoStr = CysabexSetLanguage.GetShowString(347);
                    }
                    this.ShowMsgToShowBox(_NoStr, SelnoRex_UserMsg_Type.Normal);
                    return;
                }
                #endregion
                #region 判断文件大小
                // The size limit is only enforced when IsAccessVersion is set.
                if (ClientStaticDataClass.IsAccessVersion)
                {
                    string[] _CheckSendFiles = null;
                    if (_SendFiles.Count > 0)
                    {
                        // Files take precedence: when any files exist, GetSendFileCount measures
                        // only them; the first folder is measured only when there are no files.
                        _CheckSendFiles = _SendFiles.ToArray();
                    }
                    string _CheckSendfolder = null;
                    if (_SendFolder.Count > 0)
                    {
                        _CheckSendfolder = _SendFolder[0];
                    }
                    Int64 _AllCount = GetSendFileCount(_CheckSendFiles, _CheckSendfolder);
                    int _MaxSendFileSize = SelnoRex_UserRole_Class.GetRoleItemIntValue("文件发送限制大小");
                    // Bytes are cut to whole MiB by integer division before comparing, and a limit
                    // of 0 or less means no limit. Example: 11,429,478 bytes (about 10.9 MiB)
                    // gives 10, which is not above a limit of 10, so the send proceeds.
                    if (_AllCount / 1024 / 1024 > _MaxSendFileSize && _MaxSendFileSize > 0)
                    {
                        string _WarmingMsg = "文件发送大小超过权限设置!";
                        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                        {
                            _WarmingMsg = CysabexSetLanguage.GetShowString(804);
                        }
                        CysabexStudioClass.Dialog.ShowMsgBox(_WarmingMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                #endregion
                #region 发送文件
                // When the selection mixes files and folders, only the files are sent and the
                // folders are dropped.
                if (_SendFiles.Count > 0)
                {
                    string[] Files = new string[_SendFiles.Count];
                    for (int i = 0; i < _SendFiles.Count; i++)
                    {
                        Files[i] = _SendFiles[i];
                    }
                    SendFile_File(Files);
                    return;
                }
                if (_SendFolder.Count > 0)
                {
                    // Only the first folder is ever sent.
                    SendFile_Folder(new string[] { _SendFolder[0] });
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures here are logged, not shown to the user.
                ClientStaticDataClass.LogWrite("通讯群组发送文件异常:" + ex.ToString());
            }
        }
        //发送文件
        private void SendFile_File(string[] files)
        {
            // The 8-character command id names the upload's server subfolder and also serves as
            // the group message id in SendFile_Fun.
            string _CmdId = Guid.NewGuid().ToString("N").Substring(16, 8);
            Document_Upload fru = new Document_Upload();
            fru._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._MsgGroupId, false);
            fru._SendFiles = files;
            fru._DocumentType = ClientDocumentClass.Document_FileType.MsgGroupFile;
            // Remote target is "<group id>\<command id>", so each send gets its own folder, e.g.
            // "G001\a1b2c3d4".
            fru._ToPath = this.MGn._MsgGroupId + "\\" + _CmdId;
            fru._ToNo = "";
            fru.StartPosition = FormStartPosition.CenterParent;
            // If the upload dialog does not end with OK, nothing is shown, stored or pushed.
            DialogResult _UploadResult = fru.ShowDialog((this));
            fru.Dispose();
            if (_UploadResult != DialogResult.OK)
            {
                return;
            }

            string a = "文件:";
            string b = "共";
            string c = "个文件";

            string d = "发送成功，等待用户接收。";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                a = CysabexSetLanguage.GetShowString(355);
                b = CysabexSetLanguage.GetShowString(359);
                c = CysabexSetLanguage.GetShowString(360);
                d = CysabexSetLanguage.GetShowString(723);

            }
            // The local confirmation names only the first file plus the total count, e.g.
            // "文件:a.txt[共:3个文件]，…".
            string str = "<Font color=#009900>" + a + System.IO.Path.GetFileName(files[0]) + "[" + b + ":" + files.Length.ToString() + c + "]，" + d + "</Font>";
            this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Normal);
            //发送文件信息给客户端
            string detail = _CmdId + "\t" + System.IO.Path.GetFileName(files[0]) + "\t" + files.Length.ToString() + "\t1";
            SendFile_Fun(detail, _CmdId, true);
            try
            {
                string FilePaths = null;
                // Paths are joined with ';' and no trailing separator; FilePaths starts null,
                // which concatenation treats as empty, e.g. "C:\a.txt;C:\b.txt".
                for (int i = 0; i < files.Length; i++)
                {
                    if (i == files.Length - 1)
                    {
                        FilePaths += files[i];
                    }
                    else
                    {
                        FilePaths += files[i] + ";";
                    }
                }
                // Plugin failures are swallowed so they cannot undo a send that already succeeded.
                MT.panl_plugins.OnSendFileFinish(FilePaths, true, "群组(" + _MsgGroupId + ")");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Works like SendFile_File but uploads one folder. The count in the message and record is
        /// always 1 because the array holds one path, and the record ends with the folder flag "0".
        /// </summary>
        private void SendFile_Folder(string[] files)
        {
            string _CmdId = Guid.NewGuid().ToString("N").Substring(16, 8);
            Document_Upload fru = new Document_Upload();
            fru._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._MsgGroupId, false);
            // The folder goes in _SendFolderPath rather than _SendFiles, so the upload dialog
            // walks the folder itself.
            fru._SendFolderPath = files[0];
            fru._DocumentType = ClientDocumentClass.Document_FileType.MsgGroupFile;
            fru._ToPath = this.MGn._MsgGroupId + "\\" + _CmdId;
            fru._ToNo = "";
            fru.StartPosition = FormStartPosition.CenterParent;
            DialogResult _UploadResult = fru.ShowDialog((this));
            fru.Dispose();
            if (_UploadResult != DialogResult.OK)
            {
                return;
            }

            string a = "目录:";
            string b = "共";
            string c = "个";

            string d = "发送成功，等待用户接收。";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                a = CysabexSetLanguage.GetShowString(355);
                b = CysabexSetLanguage.GetShowString(359);
                c = CysabexSetLanguage.GetShowString(360);
                d = CysabexSetLanguage.GetShowString(723);

            }
            string str = "<Font color=#009900>" + a + System.IO.Path.GetFileName(files[0]) + "[" + b + ":" + files.Length.ToString() + c + "]，" + d + "</Font>";
            this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Normal);
            //发送文件信息给客户端
            string detail = _CmdId + "\t" + System.IO.Path.GetFileName(files[0]) + "\t" + files.Length.ToString() + "\t0";
            SendFile_Fun(detail, _CmdId, false);
            try
            {
                MT.panl_plugins.OnSendFileFinish(files[0], true, "群组(" + _MsgGroupId + ")");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stores the tab-separated detail as UTF-8 bytes under type File, then pushes a "UGMS"
        /// notice so other members learn of it. A false result from the store ends the method
        /// before the notice.
        /// </summary>
        private void SendFile_Fun(string detail, string cmdid, bool IsFileOrFolder)
        {
            try
            {
                byte[] _SendData = System.Text.Encoding.UTF8.GetBytes(detail);
                if (!ClientServerDataClass.ClientMsgGroupAddMsgTo(this._MsgGroupId, cmdid, ClientStaticDataClass.UserNo, _SendData, ClientMsgGroupClass.MsgGroup_DateType.File))
                {
                    return;
                }
                #region 发送消息
                SelnoRex_Msg_Sturct Msg = new SelnoRex_Msg_Sturct();
                Msg.Id = this._MsgGroupId;
                Msg.DataHead = "UGMS";
                Msg.ToUserNo = "MsgGroup";
                Msg.UserNo = ClientStaticDataClass.UserNo;

                MT.SendDataToServer(Msg);
                #endregion
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送群组消息异常1:" + ex.ToString());
            }
        }



        //收到发送文件消息
        public void RecvGroupFile(string detail, string sender)
        {
            try
            {
                // Incoming calls may arrive off the UI thread; they are re-sent through Invoke so
                // all control work below runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MainHome.MyVoidDStringFun(this.RecvGroupFile), new object[] { detail, sender });
                    return;
                }
                #region 处理信息
                // Expects at least three tab fields. Fewer fields, or a non-numeric count, throw
                // into the outer catch and nothing is shown.
                string[] _RecvaFileInfor = detail.Split(new char[] { '\t' });
                string _TempCmdId = _RecvaFileInfor[0];
                string _spath = _RecvaFileInfor[1];
                int _filecount = int.Parse(_RecvaFileInfor[2]);
                #endregion

                #region 显示文件传送界面
                this.set_panl_Right_show_control(this.PanelSendfile_Space, true);
                UserRecvFileItemControl urf = new UserRecvFileItemControl();
                urf.Width = this.PanelSendfile_Space.Width - 2;
                // _SendId rebuilds the sender's upload path "<group id>\<command id>", so the item
                // fetches from the same server folder.
                urf._SendId = this._MsgGroupId + "\\" + _TempCmdId;
                urf._DocumentType = ClientDocumentClass.Document_FileType.MsgGroupFile;
                urf.ShowText = _spath;
                urf.ShowTempText = _spath;
                urf._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._MsgGroupId, false);
                urf.Stn = this.MGn._ShowMiniStn;
                urf._TempId = _TempCmdId;
                urf.MT = this.MT;
                urf._IsSendFile = true;
                // The fourth field is optional. When it is absent the index throws and _IsSendFile
                // stays true; only an explicit "0" marks a folder.
                try
                {
                    if (_RecvaFileInfor[3] == "0")
                    {
                        urf._IsSendFile = false;
                    }
                }
                catch
                {

                }
                urf._FileCount = _filecount;
                // Completion, failure and cancel all arrive through this one handler, which
                // removes the item and reports the result.
                urf.OnFileRecved += new UserRecvFileItemControl.OnFileRecvedEventArgsHandler(urfc_OnFileRecved);


                // Invoke is already on the UI thread here, so the item is added synchronously
                // before the notice is shown.
                this.Invoke(new SendFileItemAddToPanel(SendFileItemAddToPanel_Fun), new object[] { urf });
                #endregion
                #region 消息提示
                string a = GetUserName(sender);
                string b = "传送文件:";
                string c = "共";
                string d = "个文件";

                string e = "请接收...";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    b = CysabexSetLanguage.GetShowString(568);
                    c = CysabexSetLanguage.GetShowString(359);
                    d = CysabexSetLanguage.GetShowString(360);
                    e = CysabexSetLanguage.GetShowString(724);

                }
                // The path comes from another client's record, so it is HTML-encoded before going
                // into the message markup.
                string str = "<Font color=#009900>" + a + " " + b + System.Net.WebUtility.HtmlEncode(_spath) + "[" + c + ":" + _filecount.ToString() + d + "]，" + e + "</Font>";
                this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Normal);
                #endregion
                // With automatic receiving on, the download starts at once; otherwise the user
                // starts it from the item.
                if (ClientStaticDataClass.AutoRecvFiles)
                {
                    urf.AutoRecvFile();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 文件传送完成
        /// </summary>
        private void urfc_OnFileRecved(object sender, int sendflag)
        {
            // Runs when a receive item finishes. It removes the item, reports the outcome as HTML,
            // stores that HTML as a local group message, then disposes the item.
            try
            {
                string str = null;
                #region 接收方法
                UserRecvFileItemControl f = sender as UserRecvFileItemControl;
                if (f == null)
                {
                    return;
                }
                // Once the last item is gone, the transfer panel is hidden.
                PanelSendfile_Space.Controls.Remove(f);
                if (PanelSendfile_Space.Controls.Count == 0)
                {
                    this.set_panl_Right_show_control(PanelSendfile_Space, false);
                }


                string a = "文件:";
                string b = "打开";
                string c = "打开目录";
                string d = "接收成功。";
                string e = "无法连接到服务器。";
                string f2 = "接收失败。";
                string g = "已取消。";
                string forward = "转发";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    a = CysabexSetLanguage.GetShowString(355);
                    b = CysabexSetLanguage.GetShowString(726);
                    c = CysabexSetLanguage.GetShowString(379);
                    d = CysabexSetLanguage.GetShowString(725);
                    e = CysabexSetLanguage.GetShowString(288);
                    f2 = CysabexSetLanguage.GetShowString(377);
                    g = CysabexSetLanguage.GetShowString(727);
                    forward = CysabexSetLanguage.GetShowString(809);

                }
                switch (sendflag)
                {
                    case (int)SelnoRex_Document_Recv_Type.RecvOk:
                        // On success, the message gets an "open" link, an "open folder" link and
                        // sometimes a "forward" link.
                        str = "<Font color=#009900 style=\"font-size:12px;\">" + a + System.Net.WebUtility.HtmlEncode(f.ShowText) + "，" + d + "</Font><br>";

                        string reSendparam = null;
                        // Paths in links have every backslash replaced with '?', which
                        // OnCysabexOpenFiles reverses, e.g. "C:\Recv\a.txt" becomes
                        // "C:?Recv?a.txt".
                        if (f._TempFileSavePathName != null)
                        {
                            str += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ToScriptArgument(f._TempFileSavePathName.Replace("\\", "?")) + "');\">" + b + "</span>";
                            reSendparam = f._TempFileSavePathName.Replace("\\", "?");
                        }
                        else
                        {
                            // Without a temp save name, the opened path is the save folder plus
                            // the shown name, joined with '?'.
                            str += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ToScriptArgument(f._SavePath.Replace("\\", "?") + "?" + System.IO.Path.GetFileName(f.ShowTempText.Replace("?", "\\"))) + "');\">" + b + "</span>";
                            reSendparam = f._SavePath.Replace("\\", "?") + "?" + System.IO.Path.GetFileName(f.ShowTempText.Replace("?", "\\"));
                        }
                        str += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + ToScriptArgument(f._SavePath.Replace("\\", "?")) + "');\">" + c + "</span>";
                        // Forwarding is offered for folders or single-file sends, since
                        // reSendparam holds just one path.
                        if (f._IsSendFile == false || f._FileCount == 1)
                        {
                            str += "&nbsp;&nbsp;<span style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('ReSendFile','" + ToScriptArgument(reSendparam) + "');\">" + forward + "</span>";
                        }
                        this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Normal);
                        break;
                    case (int)SelnoRex_Document_Recv_Type.RecvConnectServerError:
                        str = "<Font color=#009900 style=\"font-size:12px;\">" + a + System.Net.WebUtility.HtmlEncode(f.ShowText) + "，" + e + "</Font>";
                        this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Warning);
                        break;
                    case (int)SelnoRex_Document_Recv_Type.RecvError:
                        str = "<Font color=#009900 style=\"font-size:12px;\">" + a + System.Net.WebUtility.HtmlEncode(f.ShowText) + "，" + f2 + "</Font>";
                        this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Warning);
                        break;
                    case (int)SelnoRex_Document_Recv_Type.RecvCancel:
                        str = "<Font color=#009900 style=\"font-size:12px;\">" + a + System.Net.WebUtility.HtmlEncode(f.ShowText) + "，" + g + "</Font>";
                        this.ShowMsgToShowBox(str, SelnoRex_UserMsg_Type.Normal);
                        break;
                    // This flag returns before the local save and before the item is disposed.
                    case (int)SelnoRex_Document_Recv_Type.ReceError:
                        return;
                }
                #endregion
                // str is saved exactly as shown, markup included. A flag not matched above leaves
                // str null.
                MT.UserMsgSaveToLocal(Guid.NewGuid().ToString("N"), ClientStaticDataClass.UserNo, this._MsgGroupId, str, ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss"), ClientUserDataBaseClass.UserMsgType.GroupMsg, 1);
                f.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("文件接收结束时，产生异常:" + ex.ToString());

            }
        }
        /// <summary>
        /// Makes a value fit inside a single-quoted script string within an HTML attribute.
        /// Backslashes are doubled first, so the escapes added after them are not doubled again.
        /// Quotes, CR and LF are then escaped, and the result is HTML-encoded; null becomes "".
        /// Example: "O'Neil" → "O\'Neil" → "O\&amp;#39;Neil".
        /// </summary>
        private static string ToScriptArgument(string value)
        {
            if (value == null)
            {
                return "";
            }
            string _Escaped = value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            return System.Net.WebUtility.HtmlEncode(_Escaped);
        }
        /// <summary>
        /// Adding through this method lets RecvGroupFile place the item via a delegate, and logs
        /// instead of throwing.
        /// </summary>
        private void SendFileItemAddToPanel_Fun(Control ct)
        {
            try
            {
                this.PanelSendfile_Space.Controls.Add(ct);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("群组文件发送或接收，加入对象失败:" + ex.ToString());
            }
        }
        public void OnCysabexOpenFiles(string filepath)
        {
            try
            {
                // Turns '?' back into '\' and starts the path with its associated program; a
                // folder path opens the folder, and failures are ignored.
                System.Diagnostics.Process.Start(filepath.Replace("?", "\\"));
            }
            catch
            {
            }
        }

        #endregion
        private void btn_Sendfile_MouseClick(object sender, MouseEventArgs e)
        {

            // The send menu opens just below the button's bottom-left corner.
            this.menu_sendFile.Show(this.btn_Sendfile, 0, this.btn_Sendfile.Height);
        }

        public void btn_Document_MouseClick(object sender, MouseEventArgs e)
        {
            // Each click flips the checked flag and shows or hides the document panel to match.
            this.btn_Document.CysabexChecked = !this.btn_Document.CysabexChecked;
            if (this.btn_Document.CysabexChecked == true)
            {
                this.set_panl_Right_show_control(this.doc_show, true);
                // The server connection is made only once, while _DocumentClass is null; the root
                // folder and the group's file list are refetched on every opening.
                if (this.doc_show._DocumentClass == null)
                {
                    this.doc_show.ConnectServer(ClientServerDataClass.ClientGetDocumentServerAddress(this._MsgGroupId, false));
                }
                this.doc_show.GetFolder("");
                this.doc_show.GetFiles(this._MsgGroupId);
            }
            else
            {
                this.set_panl_Right_show_control(this.doc_show, false);
            }
        }

        private void btn_Config_MouseClick(object sender, MouseEventArgs e)
        {
            // Reuses the menu item's handler so the button and the menu do the same thing.
            this.查看群资料ToolStripMenuItem_Click(this.查看群资料ToolStripMenuItem, new EventArgs());


        }
        private void btn_ShowMsgDetail_MouseClick(object sender, MouseEventArgs e)
        {
            this.查看聊天记录ToolStripMenuItem1_Click(this.查看聊天记录ToolStripMenuItem1, new EventArgs());
        }
        private void btn_Exit_MouseClick(object sender, MouseEventArgs e)
        {
            // Hands this group's node to the group control to quit or delete.
            MT.msgGroupControl.QuitOrDeleteMsgGroup(this.MGn);

        }
        private void MT_OnSkin()
        {
            // A skin change reloads every image and colour for the newly selected skin.
            LoadSkin();
        }
        private void LoadSkin()
        {
            List<Image> _OldImages = this.GetSkinImages();
            try
            {
                // Window-specific images come from "<startup>\ConfigSkin\<skin>\msgform"; caption
                // buttons and a few others come from the skin's root folder.
                string _Path = Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\msgform";
                // The first missing or unreadable image throws into the catch, so later images
                // keep their old values, while the Refresh at the end still runs.
                this.CysabexAngleBottomLeftImage = Image.FromFile(_Path + "\\CysabexWindowBottomLeftImage.jpg");
                this.CysabexAngleBottomRightImage = Image.FromFile(_Path + "\\CysabexWindowBottomRightImage.jpg");
                this.CysabexAngleTopLeftImage = Image.FromFile(_Path + "\\CysabexCaptionLeftImage.png");
                this.CysabexAngleTopRightImage = Image.FromFile(_Path + "\\CysabexCaptionRightImage.png");

                this.CysabexBorderBottomImage = Image.FromFile(_Path + "\\CysabexWindowBottomImage.jpg");
                this.CysabexBorderLeftImage = Image.FromFile(_Path + "\\CysabexBorderLeftImage.png");
                this.CysabexBorderRightImage = Image.FromFile(_Path + "\\CysabexBorderRightImage.png");
                this.CysabexBorderTopImage = Image.FromFile(_Path + "\\CysabexCaptionImage.png");

                this.CysabexWindowsCloseMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnClose1.png");
                this.CysabexWindowsCloseMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnClose2.png");

                this.CysabexWindowsMaxMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMax1.png");
                this.CysabexWindowsMaxMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMax2.png");

                this.CysabexWindowsMinMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMin1.png");
                this.CysabexWindowsMinMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMin2.png");

                this.CysabexWindowsNormalMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnNormal1.png");
                this.CysabexWindowsNormalMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnNormal2.png");

                this.menuStrip1.BackgroundImage = Image.FromFile(_Path + "\\menuStrip1.jpg");
                panlLine.CysabexBackImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Line_Center.jpg");
                pan_Top_Toolbar.BackgroundImage = Image.FromFile(_Path + "\\MainToolbar.jpg");
                btn_MySelectPanl_Up.BackgroundImage = Image.FromFile(_Path + "\\Left_Selected_Left.png");
                btn_MySelectPanl_Down.BackgroundImage = Image.FromFile(_Path + "\\Left_Selected_Right.png");
                this.MsgToolBar.BackgroundImage = Image.FromFile(_Path + "\\toolbar.jpg");

                this.btn_Close.MouseLeaveImage = Image.FromFile(_Path + "\\C-L.png");
                this.btn_Close.MouseMoveImage = Image.FromFile(_Path + "\\C-M.png");
                this.btn_Send_Msg.MouseLeaveImage = Image.FromFile(_Path + "\\m_L.png");
                this.btn_Send_Msg.MouseMoveImage = Image.FromFile(_Path + "\\m_M_1.png");
                cysabexImagePanels2.CysabexBackImage = Image.FromFile(_Path + "\\cysabexImagePanels2.jpg");
                cysabexImagePanels3.CysabexBackImage = Image.FromFile(_Path + "\\cysabexImagePanels2.jpg");
                // Per-button images are loaded from the skin's ButtonImage subfolder.
                this.LoadButtonImage(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\ButtonImage\\");
                // The custom colour file is optional; without it, the panels keep their current
                // colours.
                if (System.IO.File.Exists(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Cus_Skin.xml"))
                {
                    DataTable _CusColor = new DataTable();
                    _CusColor.ReadXml(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Cus_Skin.xml");
                    // An empty table refreshes and returns early, so the two space-bar images
                    // below are not loaded.
                    if (_CusColor.Rows.Count == 0)
                    {
                        this.DisposeReplacedSkinImages(_OldImages);
                        this.Refresh();
                        return;
                    }
                    // The back colour is built from the R, G and B columns of row index 1, then
                    // applied to both panels, the splitter and the right panel.
                    if (_CusColor.Rows.Count > 1)
                    {
                        Color _Back = Color.FromArgb(Int32.Parse(_CusColor.Rows[1]["R"].ToString()), Int32.Parse(_CusColor.Rows[1]["G"].ToString()), Int32.Parse(_CusColor.Rows[1]["B"].ToString()));
                        this.panel3.BackColor = _Back;
                        this.panel2.BackColor = _Back;
                        this.splitter1.BackColor = _Back;
                        this.panl_Right.BackColor = _Back;
                    }
                }
                cysabexImagePanels4.BackgroundImage = Image.FromFile(_Path + "\\SpaceBar.jpg");
                cysabexImagePanels5.BackgroundImage = Image.FromFile(_Path + "\\SpaceBarBack.jpg");
            }
            catch
            {

            }

            this.DisposeReplacedSkinImages(_OldImages);
            this.Refresh();
        }
        private List<Image> GetSkinImages()
        {
            return new List<Image> { this.CysabexAngleBottomLeftImage, this.CysabexAngleBottomRightImage, this.CysabexAngleTopLeftImage, this.CysabexAngleTopRightImage,
                this.CysabexBorderBottomImage, this.CysabexBorderLeftImage, this.CysabexBorderRightImage, this.CysabexBorderTopImage,
                this.menuStrip1.BackgroundImage, panlLine.CysabexBackImage, pan_Top_Toolbar.BackgroundImage, btn_MySelectPanl_Up.BackgroundImage, btn_MySelectPanl_Down.BackgroundImage, this.MsgToolBar.BackgroundImage,
                this.btn_Close.MouseLeaveImage, this.btn_Close.MouseMoveImage, this.btn_Send_Msg.MouseLeaveImage, this.btn_Send_Msg.MouseMoveImage,
                cysabexImagePanels2.CysabexBackImage, cysabexImagePanels3.CysabexBackImage, cysabexImagePanels4.BackgroundImage, cysabexImagePanels5.BackgroundImage };
        }
        private void DisposeReplacedSkinImages(List<Image> oldImages)
        {
            List<Image> _NewImages = this.GetSkinImages();
            foreach (Image _Old in oldImages)
            {
                if (_Old != null && !_NewImages.Contains(_Old))
                {
                    _Old.Dispose();
                }
            }
        }
        private void MT_OnSetLanguage(object sender, EventArgs e)
        {

            // Re-applies the window's texts whenever the language changes.
            this.SetLanguage();
        }
    }
}
