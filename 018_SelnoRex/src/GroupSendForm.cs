/*
 * Shows a modal dialog for sending one message, and optionally one file, to several users at once.
 * Recipients are kept in listSelectItems, where each item's Name is a user number; they come from
 * the initial node array, from the picker dialog, or are removed by selection. Send and Ctrl+Enter
 * both check the role item first and then call sendto_fun. sendto_fun runs these steps in order:
 * it sends the file (size check, upload dialog, server record and USGF packet), notifies the
 * plugin panel, sends the UGSM text packet, logs it locally, and closes the form. MT must be set
 * before the form loads, because loading and sending both use it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CysabexStudioClass;

namespace SelnoRex
{
	public class GroupSendForm : Form
    {
        /// <summary>
        /// Must be assigned before Show. Load reads its small face image list, and the send paths
        /// call SendDataToServer, UserMsgSaveToLocal and panl_plugins on it.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// Initial recipients, read once during Load. Null leaves the list empty until users are
        /// added through the picker.
        /// </summary>
        public CysabexUserTreeNode[] _SelectedUserList = null;
		private IContainer components;
        protected  TextBox txtMsg;
		private CheckBox chk_Sign_Msg;
		private Label label2;
		private Button button3;
		private Label label1;
		private TextBox txtfilepath;
		private BririTo.CysabexXPStyleButton BtnLogin;
		private BririTo.CysabexXPStyleButton BtnCancel;
		private Label label3;
		private ListView listSelectItems;
		private ColumnHeader columnHeader6;
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel2;

        public GroupSendForm()
        {
            InitializeComponent();
        }

        private void GroupSendForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The ImageKey values that LoadUser copies from the tree nodes are looked up in
                // this list, so it must be attached before items are added.
                listSelectItems.SmallImageList = MT.UsFaceSmallList;

                LoadUser(_SelectedUserList);
    
                // The designer texts are Chinese, so they are replaced only when another language
                // is selected.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    SetLanguage();
                }
            }
            catch { }
        }

        /// <summary>
        /// 加载用户
        /// </summary>
        /// <param name="_selectedUserList"></param>
        private void LoadUser(CysabexUserTreeNode[] _selectedUserList)
        {
            try
            {
                // A null array, for example when no initial selection was given, simply adds
                // nothing.
                if (_selectedUserList == null)
                {
                    return;
                }

                foreach (CysabexUserTreeNode node in _selectedUserList)
                {
                    // The item Name is the user number and acts as the list key, so a user appears
                    // at most once however often they are added. The current user and anyone for
                    // whom IsWorkGroupRestrict returns false are skipped.
                    if (!listSelectItems.Items.ContainsKey(node.Name)
                        && node.Name != ClientStaticDataClass.UserNo
                        && ClientStaticDataClass.IsWorkGroupRestrict(node.Name))
                    {
                        ListViewItem item = new ListViewItem();
                        item.Name = node.Name;
                        // For example, a node with Text "Sales" and Name "1001" shows as
                        // "Sales(1001)".
                        item.Text = node.Text + "(" + node.Name + ")";
                        item.ImageKey = node.ImageKey;
                        listSelectItems.Items.Add(item);
                    }
                }
            }
            catch { }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelectUserForm win = new SelectUserForm();
            win.MT = MT;
            win.IsSelectMine = false;

            if (win.ShowDialog() == DialogResult.OK)
            {
                // LoadUser applies the same duplicate and restriction filters, so picking users
                // who are already listed has no effect.
                LoadUser(win._SelectUserNodeList);
                win.Dispose();
            }
            else
            {
                win.Dispose();
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The selected items are copied out first, because removing items while enumerating
            // SelectedItems would change the collection being enumerated.
            Queue<ListViewItem> selitem = new Queue<ListViewItem>();

            foreach (ListViewItem item in listSelectItems.SelectedItems)
            {
                selitem.Enqueue(item);
            }

            while (selitem.Count > 0)
            {
                ListViewItem item = selitem.Dequeue();
                item.Remove();
            }
        }
            
		private void button3_Click(object sender, System.EventArgs e)
		{	
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = @"c:\";

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtfilepath.Text = openFileDialog1.FileName;
				openFileDialog1.Dispose();
			}
			else
			{
				// Cancelling the file dialog also clears a file chosen earlier, so the next send
				// goes as text only.
				txtfilepath.Text = ""; 
				openFileDialog1.Dispose();
				return;
			}
		}

		private void GroupSendForm_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// Only a Unicode file-name drop yields a string array. Any other data leaves
				// Effect unchanged and the drop is refused.
				object filename = e.Data.GetData("FileNameW");

				if (!(filename is string[]))
				{
					return;
				}

				e.Effect = DragDropEffects.Copy; ;
			}
			catch { }
		}

		private void GroupSendForm_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				object filename = e.Data.GetData("FileNameW");

				string[] ss = filename as string[];

				// Only the first dropped path is used. Folders fail File.Exists and leave the
				// field as it was.
				if (File.Exists(ss[0]))
				{
					txtfilepath.Text = ss[0];
				}
			}
			catch { }
		}

		private void BtnLogin_Click(object sender, System.EventArgs e)
		{
            // This is the same role check as the Ctrl+Enter path in txtMsg_KeyDown. Both must pass
            // before sendto_fun runs.
            if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("群发"))
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return; 
            }

		    sendto_fun();	
		}

        private void txtMsg_KeyDown(object sender, KeyEventArgs e)
        {
            // AcceptsReturn makes plain Enter insert a newline, so only Ctrl+Enter sends.
            if (!e.Control) return;
            if (e.KeyCode != Keys.Return) return;

            if (!SelnoRex_UserRole_Class.GetRoleItemBoolValue("群发"))
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }

            sendto_fun();					
        }

		private void sendto_fun()
		{
            // With no recipients nothing happens and the dialog stays open.
            if (listSelectItems.Items.Count == 0)
            {
                return;
            }

			// Whitespace-only text with no file counts as empty and is ignored.
			if (txtMsg.Text.Trim() == "" && txtfilepath.Text.Trim() == "") return;

			// A path that no longer exists is skipped without notice, and the text message is
			// still sent.
			if (File.Exists(txtfilepath.Text.Trim()))
			{
				// If the size check fails or the upload is not completed, the whole send stops,
				// the text message included, and the dialog stays open.
				if (!sendfile()) return;

                try
                {
                    string _ToName = null;

                    for (int i = 0; i < listSelectItems.Items.Count; i++)
                    {
                        // _ToName starts as null, which concatenates as empty. Recipients 1001 and
                        // 1002 give "1001-1002-".
                        _ToName += listSelectItems.Items[i].Name + "-";
                    }

                    MT.panl_plugins.OnSendFileFinish(txtfilepath.Text.Trim(), true, "群发(" + _ToName + ")");
                }
                catch { }
			}
			
			if (txtMsg.Text.Trim() != "")
			{
				sendmsg();
			}

			// The form closes only after every requested part has been attempted.
			this.Close();
		}

        private bool sendfile()
        {
            // The size limit applies only when IsAccessVersion is true.
            if (ClientStaticDataClass.IsAccessVersion)
            {
                long _count = GetSendFileCount();
                int _ii = SelnoRex_UserRole_Class.GetRoleItemIntValue("文件发送限制大小");

                // Integer division rounds down to whole megabytes. A 6,186,598-byte file counts as
                // 5, so it passes a limit of 5. A limit of zero or less disables the check.
                if (_count / 1024 / 1024 > _ii && _ii > 0)
                {
                    string _str = "文件发送大小超过权限设置!";

                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        _str = CysabexSetLanguage.GetShowString(804);
                    }

                    Dialog.ShowMsgBox(_str, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }
            }

			// This 32-hex-digit id names the upload folder and is reused as the id of the group
			// file record and of the USGF packet, which ties the three together.
			string senddate = Guid.NewGuid().ToString("N");

			Document_Upload winc = new Document_Upload();
            winc._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
			winc._SendFolderPath = null;			
			winc._SendFiles =  new string[] {txtfilepath.Text.Trim()};
			winc._DocumentType = 4;

			// For user 1001 the target folder is "1001\OutFiles\" followed by the id.
			winc._ToPath = ClientStaticDataClass.UserNo + @"\OutFiles\" + senddate;
			winc._ToNo = @"";
            winc.StartPosition = FormStartPosition.CenterParent;
			
			// Only OK from the upload dialog counts as success. Recipients are told about the file
			// only after that.
			DialogResult _result = winc.ShowDialog(this);
			winc.Dispose();

			if (_result == DialogResult.OK)
			{				
                string[] _tonolist = new string[listSelectItems.Items.Count];
				string _toNolist = null;

                for (int i = 0; i < listSelectItems.Items.Count; i++)
				{
					_tonolist[i] = listSelectItems.Items[i].Name;

					// Recipient numbers are joined with tabs and end with a trailing tab, for
					// example "1001\t1002\t".
					_toNolist += listSelectItems.Items[i].Name + "\t";
				}

                ClientServerDataClass.ClientUserSendFileToGroupUser(senddate, Path.GetFileName(txtfilepath.Text.Trim()), _tonolist, ClientStaticDataClass.UserNo);

				BelreRio.SelnoRex_Msg_Sturct data1 = new BelreRio.SelnoRex_Msg_Sturct();

				data1.Id = senddate;
				data1.DataHead = "USGF"; //消息头
                data1.UserNo = ClientStaticDataClass.UserNo;                
				data1.ToUserNo = _toNolist;

				MT.SendDataToServer(data1);
                return true;
			}
            return false;
        }

        /// <summary>
        /// 获取最近发送文件大小
        /// </summary>
        /// <returns></returns>
        private long GetSendFileCount()
        {
            long _size = 0;
            try
            {
                // The method handles a single path, wrapped in an array so that the summing loop
                // can be used.
                string[] _filename = new string[] { txtfilepath.Text.Trim() };

                foreach (string _fname in _filename)
                {
                    FileStream _fs = null;

                    try
                    {
                        // The file is opened read-only just to read its length. If opening fails,
                        // the error is shown and 0 is returned.
                        _fs = new FileStream(_fname, FileMode.Open, FileAccess.Read);
                        _size += _fs.Length;
                    }
                    catch (Exception ex)
                    {
                        if (_fs != null)
                        {
                            _fs.Dispose();
                        }

                        Dialog.ShowMsgBox(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return 0;
                    }

                    if (_fs != null)
                    {
                        _fs.Dispose();
                    }
                }
            }
            catch { }

            return _size;
        }

		private void sendmsg()
		{
            try
            {
                string _ulist = null;
                string _unamelist = null;

                // Both lists are built in the same pass, so numbers and display names stay in the
                // same order.
                foreach (ListViewItem item in listSelectItems.Items)
                {
                    _ulist += item.Name + "\t";
                    // Display names are HTML-encoded because they are inserted into the HTML local
                    // log entry, with two non-breaking spaces between names.
                    _unamelist += System.Net.WebUtility.HtmlEncode(item.Text) + "&nbsp;&nbsp;";
                }

                BelreRio.SelnoRex_UserMsg_Sturct _data = new BelreRio.SelnoRex_UserMsg_Sturct();
                // The body is a fixed GUID string followed by the message converted to HTML.
                _data.Detail = "4aa43c5a-78a8-4ba9-9f63-8efefb9ea8b3" + TextToHtml(txtMsg.Text);
                _data.ImageList = null;
                _data.ImagePathList = null;
                // The server clock supplies the timestamp, and the same string is used for the
                // local record.
                _data.MsgDateTime = ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                _data.UserNo = ClientStaticDataClass.UserNo;

                if (chk_Sign_Msg.Checked)
                {
                    // OtherData is set to a second fixed string only when signed mode is checked.
                    // Otherwise it stays unset.
                    _data.OtherData = "3f852891-3a99-4dbf-bc27-2efd387e542e";
                }
                
                BelreRio.SelnoRex_Msg_Sturct data1 = new BelreRio.SelnoRex_Msg_Sturct();

                // The first 8 characters of a 32-character GUID are dropped, leaving a
                // 24-character id.
                data1.Id = Guid.NewGuid().ToString("N").Substring(8);
                data1.DataHead = "UGSM"; //消息头
                // The user message structure is serialized into the packet's Detail bytes.
                data1.Detail = BelreRio.SelnoRex_Standard_Class.ObjectToBytes(_data);
                data1.UserNo = ClientStaticDataClass.UserNo;
                data1.ToUserNo = _ulist;

                MT.SendDataToServer(data1);

                // The local record uses the form title and the current label texts, so it appears
                // in the interface language. It lists the encoded recipient names, then the
                // message body.
                MT.UserMsgSaveToLocal(data1.Id, ClientStaticDataClass.UserNo, this.Text, @"<font style=""font-size:12px;"">" + label3.Text + _unamelist + "<br>" + label1.Text + TextToHtml(txtMsg.Text) + @"</font>", _data.MsgDateTime, ClientUserDataBaseClass.UserMsgType.Msg, 0);
            }
            catch (Exception ex)
            {
                Dialog.ShowMsgBox(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

        private static string TextToHtml(string text)
        {
            // The text is encoded before newlines become tags, so the tags themselves are not
            // escaped. For example "a<b\r\nc" becomes "a&lt;b<br>c", with the carriage return
            // dropped.
            return System.Net.WebUtility.HtmlEncode(text).Replace("\n", "<br>").Replace("\r", "");
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(this, 186);

                CysabexSetLanguage.SetControlText(label1, 146);
                CysabexSetLanguage.SetControlText(label3, 32);
                CysabexSetLanguage.SetControlText(linkLabel1, 151);
                CysabexSetLanguage.SetControlText(linkLabel2, 61);
                CysabexSetLanguage.SetControlText(label2, 168);
                CysabexSetLanguage.SetControlText(chk_Sign_Msg, 139);

                CysabexSetLanguage.SetControlText(BtnCancel, 64);
                CysabexSetLanguage.SetControlText(BtnLogin, 65);
            }
            catch { }
        }

        private void txtMsg_Enter(object sender, EventArgs e)
        {
            try
            {
                // On focus, input method setup for the message box is handed to
                // ClientStaticDataClass.SetIMEInput, and any error from it is ignored.
                ClientStaticDataClass.SetIMEInput(sender);
            }
            catch { }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupSendForm));
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.chk_Sign_Msg = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtfilepath = new System.Windows.Forms.TextBox();
            this.BtnLogin = new BririTo.CysabexXPStyleButton();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.label3 = new System.Windows.Forms.Label();
            this.listSelectItems = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // txtMsg
            // 
            this.txtMsg.AcceptsReturn = true;
            this.txtMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMsg.Location = new System.Drawing.Point(4, 20);
            this.txtMsg.MaxLength = 500;
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMsg.Size = new System.Drawing.Size(344, 289);
            this.txtMsg.TabIndex = 129;
            this.txtMsg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMsg_KeyDown);
            this.txtMsg.Enter += new System.EventHandler(this.txtMsg_Enter);
            // 
            // chk_Sign_Msg
            // 
            this.chk_Sign_Msg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chk_Sign_Msg.AutoSize = true;
            this.chk_Sign_Msg.BackColor = System.Drawing.Color.Transparent;
            this.chk_Sign_Msg.Location = new System.Drawing.Point(4, 350);
            this.chk_Sign_Msg.Name = "chk_Sign_Msg";
            this.chk_Sign_Msg.Size = new System.Drawing.Size(134, 17);
            this.chk_Sign_Msg.TabIndex = 134;
            this.chk_Sign_Msg.Text = "消息以签收模式发送";
            this.chk_Sign_Msg.UseVisualStyleBackColor = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 321);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 130;
            this.label2.Text = "文件:";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(314, 315);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(34, 25);
            this.button3.TabIndex = 136;
            this.button3.Text = "...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 133;
            this.label1.Text = "内容:";
            // 
            // txtfilepath
            // 
            this.txtfilepath.Location = new System.Drawing.Point(55, 317);
            this.txtfilepath.Name = "txtfilepath";
            this.txtfilepath.ReadOnly = true;
            this.txtfilepath.Size = new System.Drawing.Size(253, 21);
            this.txtfilepath.TabIndex = 135;
            this.txtfilepath.TabStop = false;
            // 
            // BtnLogin
            // 
            this.BtnLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnLogin.DefaultScheme = true;
            this.BtnLogin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnLogin.ForeColor = System.Drawing.Color.Blue;
            this.BtnLogin.Hint = "";
            this.BtnLogin.Location = new System.Drawing.Point(454, 347);
            this.BtnLogin.Name = "BtnLogin";
            this.BtnLogin.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnLogin.Size = new System.Drawing.Size(98, 24);
            this.BtnLogin.TabIndex = 131;
            this.BtnLogin.Text = "发送(&S)";
            this.BtnLogin.TextColor = System.Drawing.Color.Blue;
            this.BtnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.ForeColor = System.Drawing.Color.DimGray;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(381, 347);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnCancel.Size = new System.Drawing.Size(67, 24);
            this.BtnCancel.TabIndex = 132;
            this.BtnCancel.Text = "关闭(&W)";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(353, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 138;
            this.label3.Text = "接收用户:";
            // 
            // listSelectItems
            // 
            this.listSelectItems.BackColor = System.Drawing.Color.White;
            this.listSelectItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listSelectItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6});
            this.listSelectItems.FullRowSelect = true;
            this.listSelectItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listSelectItems.HideSelection = false;
            this.listSelectItems.Location = new System.Drawing.Point(354, 20);
            this.listSelectItems.Name = "listSelectItems";
            this.listSelectItems.Size = new System.Drawing.Size(198, 321);
            this.listSelectItems.TabIndex = 139;
            this.listSelectItems.UseCompatibleStateImageBehavior = false;
            this.listSelectItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "用户";
            this.columnHeader6.Width = 175;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(488, 3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(31, 13);
            this.linkLabel1.TabIndex = 140;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "添加";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(523, 3);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(31, 13);
            this.linkLabel2.TabIndex = 141;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "删除";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // GroupSendForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(555, 380);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.listSelectItems);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.chk_Sign_Msg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtfilepath);
            this.Controls.Add(this.BtnLogin);
            this.Controls.Add(this.BtnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupSendForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "群发消息";
            this.Load += new System.EventHandler(this.GroupSendForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.GroupSendForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.GroupSendForm_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
