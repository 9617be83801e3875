/*
 * A dialog that adds a contact group, or edits one when _GroupId is set before the form is shown.
 * On load, a background thread fetches the user's groups from the server and fills the parent
 * picker with an indented, tree-ordered list. The two special groups named through MT are left
 * out, and so is the group being edited. OK sends either an add with a fresh GUID id or a modify,
 * then asks MT to refresh and closes the form. On failure it shows a message, translated when the
 * language is not Simplified Chinese. MT, and for edits _Gtn, must be set by the caller before
 * loading.
 */
namespace SelnoRex
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using CysabexStudioClass;
    using BririTo;

    /// <summary>
    /// 添加或修改联系人分组主窗口
    /// </summary>
    public class FriendGroupAddForm : Form
    {
        /// <summary>
        /// The main window: its group names are excluded from the picker, and it refreshes the
        /// group list after a save.
        /// </summary>
        public MainHome MT;
        public string _GroupName;
        /// <summary>
        /// A non-null value puts the form in edit mode and hides the parent picker.
        /// </summary>
        public string _GroupId;
        /// <summary>
        /// The parent to preselect; when it is null, the blank top row is selected.
        /// </summary>
        public string _PGroupId;
        public int _PSort;
        /// <summary>
        /// The tree node of the group being edited, updated in place after a successful modify.
        /// </summary>
        public CysabexUserTreeNode _Gtn;
        private IContainer components = null;
        private Label label1;
        private TextBox txtGroupName;
        private Label label3;
        private CysabexComboBox txtUserWorkGroup;
        private Panel panel2;
        private CysabexXPStyleButton BtnCancel;
        private CysabexXPStyleButton BtnOk;
        private Label label2;
        private NumericUpDown txtSortNum;

        public FriendGroupAddForm()
        {

            this.InitializeComponent();

        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FriendGroupAddForm_Load(object sender, EventArgs e)
        {

            try
            {
                // label2 and txtSortNum are anchored to the bottom, so in edit mode they move up
                // with the buttons when the height shrinks to 160.
                if (_GroupId != null)
                {
                    this.txtGroupName.Text = _GroupName;
                    this.txtUserWorkGroup.Visible = false;
                    this.label3.Visible = false;
                    // No Minimum or Maximum is set, so the control keeps its default range of 0 to
                    // 100. A sort value outside that range throws, and the catch closes the form.
                    this.txtSortNum.Value = decimal.Parse(_PSort.ToString());
                    this.Height = 160;
                }

                // The server request runs off the UI thread, so the form can appear before the
                // list is filled.
                Thread th = new Thread(new ThreadStart(LoadFriendGroupList));
                th.IsBackground = true;
                th.Start();
            }
            catch
            {
                this.Close();
                return;
            }

            // Translation runs only when the try completed; the loading thread may still be
            // running.
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
        }

        /// <summary>
        /// 装载联系人分组
        /// </summary>
        private void LoadFriendGroupList()
        {

            try
            {
                DataTable todt = ClientServerDataClass.ClientUserFriendGetGroupList(ClientStaticDataClass.UserNo);
                // Clone copies only the schema, so rows can be appended in display order.
                DataTable theQuerySqls1 = todt.Clone();
                // A blank first row with sort -1 stands for "no parent". Its empty id is turned
                // into "1", the top-level parent, when the form saves.
                DataRow newdr = theQuerySqls1.NewRow();
                newdr["FriendGroupId"]   = "";
                newdr["PFriendGroupId"]  = "1";
                newdr["FriendGroupName"] = "";
                newdr["FriendGroupSort"] = "-1";
                theQuerySqls1.Rows.Add(newdr);

                // Top-level groups are those whose parent is "1", ordered by FriendGroupSort.
                DataRow[] theQuerySqls = todt.Select("PFriendGroupId = '1'", "FriendGroupSort");
                for (int i = 0; i < theQuerySqls.Length; i++)
                {
                    // Rows whose id equals MT.MyBlackUser.Name or MT.MyOtherLinkUser.Name are
                    // skipped. Their subgroups are skipped as well, because recursion starts only
                    // from rows that were imported.
                    if (theQuerySqls[i]["FriendGroupId"].ToString() == this.MT.MyBlackUser.Name)
                    {
                        continue;
                    }

                    if (theQuerySqls[i]["FriendGroupId"].ToString() == this.MT.MyOtherLinkUser.Name)
                    {
                        continue;
                    }

                    theQuerySqls[i]["FriendGroupName"] = theQuerySqls[i]["FriendGroupName"].ToString();
                    theQuerySqls1.ImportRow(theQuerySqls[i]);
                    // Each group's children are appended right after it, so the flat list reads as
                    // a depth-first tree.
                    GetFriendGroupTN(todt, theQuerySqls[i]["FriendGroupId"].ToString(), "", theQuerySqls1);
                }

                if (_GroupId != null)
                {
                    // In edit mode the group's own row is removed so it cannot be picked as its
                    // own parent; its subgroups stay in the list.
                    theQuerySqls = theQuerySqls1.Select("FriendGroupId = '" + _GroupId + "'");
                    if (theQuerySqls.Length != 0)
                    {
                        theQuerySqls[0].Delete();
                    }
                }
                // Accepting changes after Delete removes the row from the table before it is
                // bound.
                theQuerySqls1.AcceptChanges();
                this.Invoke((MethodInvoker)delegate
                {
                    this.txtUserWorkGroup.DisplayMember = "FriendGroupName";
                    this.txtUserWorkGroup.ValueMember = "FriendGroupId";
                    this.txtUserWorkGroup.DataSource = theQuerySqls1;

                    if (_PGroupId != null)
                    {
                        // If the id is not in the list, the selection is not changed to it.
                        this.txtUserWorkGroup.SelectedValue = _PGroupId;
                    }
                    else
                    {
                        this.txtUserWorkGroup.SelectedValue = "";
                    }
                });
                todt.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each level adds three spaces before the name. A top-level "A" stays "A", its child "B"
        /// becomes "   B", and B's child "C" becomes "      C". Names are changed in the source
        /// rows before those rows are copied.
        /// </summary>
        private void GetFriendGroupTN(DataTable dt, string PWorkGroupId, string space, DataTable todt)
        {
            try
            {
                space = space + "   ";
                DataRow[] theQuerySqls = dt.Select("PFriendGroupId = '" + PWorkGroupId + "'", "FriendGroupSort");
                for (int i = 0; i < theQuerySqls.Length; i++)
                {
                    theQuerySqls[i]["FriendGroupName"] = space + theQuerySqls[i]["FriendGroupName"].ToString();
                    todt.ImportRow(theQuerySqls[i]);
                    GetFriendGroupTN(dt, theQuerySqls[i]["FriendGroupId"].ToString(), space, todt);
                }
            }
            catch
            { 
            }
        }


        private void BtnOk_Click(object sender, EventArgs e)
        {

            // An empty or all-space name is ignored without a message.
            if (txtGroupName.Text.Trim() == "")
            {
                return;
            }

            if (_GroupId != null)
            {
                ModifyFriendGroup();
                return;
            }

            AddFriendGroup();
        }


        /// <summary>
        /// 添加联系人分组
        /// </summary>
        private void AddFriendGroup()
        {
            // The blank top row maps to "1", so the new group is created at top level.
            string PWorkGroupId = Convert.ToString(this.txtUserWorkGroup.SelectedValue ?? _PGroupId);
            if (PWorkGroupId == "")
            {
                PWorkGroupId = "1";
            }

            // The new id is a GUID in "N" format: 32 hex digits without hyphens. The sort number
            // is sent as text, such as "3".
            if (ClientServerDataClass.ClientUserFriendGroupAdd(ClientStaticDataClass.UserNo, System.Guid.NewGuid().ToString("N"), PWorkGroupId, this.txtGroupName.Text.Trim(), this.txtSortNum.Value.ToString()))
            {
                // MT is refreshed with the parent id before the form closes, so the new group
                // shows up under that parent.
                MT.RefreshFriendGroupList(PWorkGroupId);
                this.Close();
                return;
            }

            string ps = "添加分组失败!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                // Id 660 supplies the translated failure message for both add and modify.
                ps = CysabexSetLanguage.GetShowString(660);
            }
            Dialog.ShowMsgBox(ps, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }

        /// <summary>
        /// 修改联系人分组
        /// </summary>
        private void ModifyFriendGroup()
        {
            try
            {
                string PWorkGroupId = this.txtUserWorkGroup.SelectedValue.ToString();
                if (PWorkGroupId == "")
                {
                    PWorkGroupId = "1";
                }

                if (ClientServerDataClass.ClientUserFriendGroupModify(ClientStaticDataClass.UserNo, this._GroupId, PWorkGroupId, this.txtGroupName.Text.Trim(), this.txtSortNum.Value.ToString()))
                {
                    // The node's cached name and sort are updated before MT recounts it. The sort
                    // is rounded as the control displays it, since Value may hold a typed fraction.
                    this._Gtn._TempText = this.txtGroupName.Text.Trim();
                    this._Gtn._GroupSort = (int)Math.Round(this.txtSortNum.Value, MidpointRounding.AwayFromZero);
                    MT.SetFriendNumCount(this._Gtn);

                    MT.RefreshFriendGroupList(PWorkGroupId);
                    this.Close();

                }
                else
                {
                    string ps = "修改分组失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        ps = CysabexSetLanguage.GetShowString(660);
                    }
                    Dialog.ShowMsgBox(ps, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and the dialog stays open.
                ClientStaticDataClass.LogWrite("修改分组失败:" + ex.ToString());
            }
        }

        /// <summary>
        /// Also wired to the parent picker's Enter event.
        /// </summary>
        private void txtGroupName_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
        }

        /// <summary>
        /// 设置窗体语言
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                // Ids 625 and 703 to 705 label the title and fields; 271 and 272 label the
                // buttons. An id with no translation keeps the designer text.
                CysabexSetLanguage.SetControlText(this, 625);
                CysabexSetLanguage.SetControlText(this.label1, 703);
                CysabexSetLanguage.SetControlText(this.label3, 704);
                CysabexSetLanguage.SetControlText(this.label2, 705);
                CysabexSetLanguage.SetControlText(this.BtnOk, 271);
                CysabexSetLanguage.SetControlText(this.BtnCancel, 272);
            }
            catch
            { 
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FriendGroupAddForm));
            this.label1 = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtUserWorkGroup = new BririTo.CysabexComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSortNum = new System.Windows.Forms.NumericUpDown();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSortNum)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "分组名称:";
            // 
            // txtGroupName
            // 
            this.txtGroupName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGroupName.Location = new System.Drawing.Point(14, 24);
            this.txtGroupName.MaxLength = 20;
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(266, 21);
            this.txtGroupName.TabIndex = 1;
            this.txtGroupName.Enter += new System.EventHandler(this.txtGroupName_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "上一级分组:";
            // 
            // txtUserWorkGroup
            // 
            this.txtUserWorkGroup.BackColor = System.Drawing.Color.White;
            this.txtUserWorkGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtUserWorkGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUserWorkGroup.Location = new System.Drawing.Point(14, 68);
            this.txtUserWorkGroup.MyBorderColor = System.Drawing.Color.Black;
            this.txtUserWorkGroup.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("txtUserWorkGroup.MyButtonImage")));
            this.txtUserWorkGroup.Name = "txtUserWorkGroup";
            this.txtUserWorkGroup.CysabexSN = "";
            this.txtUserWorkGroup.Size = new System.Drawing.Size(266, 20);
            this.txtUserWorkGroup.TabIndex = 5;
            this.txtUserWorkGroup.Enter += new System.EventHandler(this.txtGroupName_Enter);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 140);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(292, 33);
            this.panel2.TabIndex = 35;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(208, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Orange;
            this.BtnCancel.Size = new System.Drawing.Size(78, 24);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            // 
            // BtnOk
            // 
            this.BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new System.Drawing.Point(124, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.Orange;
            this.BtnOk.Size = new System.Drawing.Size(78, 24);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 36;
            this.label2.Text = "排序号:";
            // 
            // txtSortNum
            // 
            this.txtSortNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSortNum.Location = new System.Drawing.Point(14, 111);
            this.txtSortNum.Name = "txtSortNum";
            this.txtSortNum.Size = new System.Drawing.Size(266, 21);
            this.txtSortNum.TabIndex = 37;
            // 
            // FriendGroupAddForm
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(292, 173);
            this.Controls.Add(this.txtSortNum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtUserWorkGroup);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FriendGroupAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加联系人分组";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FriendGroupAddForm_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSortNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
