/*
 * Lets the user search colleagues by name or user number, optionally within one department, then
 * copy matches into a selection list and confirm it, handing the picks back through public arrays.
 * On load, a background thread builds an indented department list for the combo box. Until that
 * finishes, the search box and OK button stay disabled and the loading label stays visible, and
 * that label also stops any search from running. Each search queries the server and adds one row
 * per user, with sex, position and departments, in a single batch. From the result rows the user
 * can pick contacts, open a chat or view a profile, all through the main window in MT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// Modal picker: the caller sets MT, and optionally SStn and IsSelectMine, before showing it,
    /// and reads the _SelectUser arrays after a DialogResult of OK.
    /// </summary>
    public class SelectUserForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Main window this dialog depends on for the avatar image list, the department table, tree
        /// node lookup and creation, and opening chat or profile windows; it must be set before
        /// Load runs or nearly every handler fails.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// When false, addtouser refuses the logged-in user's own number, so the signed-in user can
        /// never end up in the selection.
        /// </summary>
        public bool IsSelectMine = true; 
        /// <summary>
        /// Filled by SelectUser, in list order, with each selected item's key, which is the user
        /// number.
        /// </summary>
        public string[] _SelectUserList;
        /// <summary>
        /// Parallel to _SelectUserList: the display text in the form "Name(UserNo)".
        /// </summary>
        public string[] _SelectUserShowList;
        /// <summary>
        /// Parallel to _SelectUserList: the avatar or status image key of each pick.
        /// </summary>
        public string[] _SelectUserShowImageKeys;
        /// <summary>
        /// Parallel to _SelectUserList: new standalone nodes built from the list items, not nodes
        /// taken from the main tree.
        /// </summary>
        public CysabexUserTreeNode[] _SelectUserNodeList;
        /// <summary>
        /// Optional user placed in the selection list when the dialog loads.
        /// </summary>
        public CysabexUserTreeNode SStn;
        /// <summary>
        /// Remembers the sort column and direction between header clicks on the result list.
        /// </summary>
        private ListViewColumnSorterClass lvwColumnSorter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private System.Windows.Forms.TextBox txt_Serach;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView listSearchUserList;
        private System.Windows.Forms.LinkLabel btn_Serach;
        private BririTo.CysabexComboBox txtUserWorkGroup;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel btn_OpenMsgForm;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private Label label5;
        private ListView listSelectItems;
        private ColumnHeader columnHeader6;
        private Button btn_AddOne;
        private Button btn_RemoveOne;
        private Button btn_RemoveAll;
        private Button btn_AddAll;
        private LinkLabel btn_SelectAll;
        private LinkLabel btn_SelectNull;
        private Label label6;
        private Label label7;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
       

            public SelectUserForm()
		{
			InitializeComponent();
		}

		private void SelectUserForm_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Both lists share the main window's image list, so the image keys copied between
                // them resolve to the same pictures.
                this.listSearchUserList.SmallImageList = MT.UsFaceSmallList; //赋予系统用户头像控件
                this.listSelectItems.SmallImageList = MT.UsFaceSmallList;
                this.lvwColumnSorter = new ListViewColumnSorterClass();
                this.listSearchUserList.ListViewItemSorter = this.lvwColumnSorter;


                // The department list is built off the UI thread so the dialog can appear at once;
                // LoadWorkGroupList re-enables the search area when it is done.
                System.Threading.Thread myThread = new System.Threading.Thread(new System.Threading.ThreadStart(LoadWorkGroupList));
                myThread.IsBackground = true;//作为后台执行                               
                myThread.Start();

                if (SStn != null)
                {
                    ListViewItem item = new ListViewItem();
                    // The item key is the user number, which addtouser later checks to avoid
                    // adding the same user twice.
                    item.Name = this.SStn._UserNo;
                    item.Text = this.SStn.Text + "(" + this.SStn._UserNo + ")";

                    // Anything other than the four known states, including None, falls back to the
                    // offline image.
                    switch (this.SStn._UserOnline)
                    {
                        case UserOnlineState.None:
                            item.ImageKey = "下线";  //因为要考虑多语言支持的问题，所以所有关于用户状态的判断都要用系统保留名字。
                            break;
                        case UserOnlineState.Online:
                            item.ImageKey = "在线";
                            break;
                        case UserOnlineState.Busy:
                            item.ImageKey = "正忙";
                            break;
                        case UserOnlineState.Web:
                            item.ImageKey = "Web";
                            break;
                        case UserOnlineState.Mobile:
                            item.ImageKey = "手机";
                            break;
                        default:
                            item.ImageKey = "下线";
                            break;
                    }

                    this.listSelectItems.Items.Add(item);
                }
            }
            catch
            {
            }
            // The designer texts are Chinese, so translated texts are applied only for another
            // language.
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
		}


        /// <summary>
        /// Runs on the background thread started in Load. It sorts departments into a flat list,
        /// depth first, with each child's name indented under its parent. The rows are a copy of
        /// the main window's table, so the indenting never changes the original. In every outcome,
        /// including a null table or an exception, it enables the search area and OK button and
        /// hides the loading label.
        /// </summary>
        private void LoadWorkGroupList()
        {
            try
            {
                DataTable srcDt = this.MT.GetWorkGroupDataTable().Copy();

                if (srcDt == null)
                {
                    EnableSearchArea();
                    return;
                }

                DataTable resultDt = srcDt.Clone();

                // The extra row has an empty id and the top-level parent "1", and sorts first
                // because of its -1 sort number. It becomes the blank first entry of the combo
                // box.
                DataRow topRow = srcDt.NewRow();
                topRow["WorkGroupId"] = "";
                topRow["PWorkGroupId"] = "1";
                topRow["SortNum"] = "-1";
                srcDt.Rows.Add(topRow);

                DataRow[] Prows = srcDt.Select("PWorkGroupId = '1'", "SortNum");
                for (int p = 0; p < Prows.Length; p++)
                {
                    Prows[p]["WorkGroupName"] = Prows[p]["WorkGroupName"].ToString();
                    resultDt.ImportRow(Prows[p]);
                    // For the blank top row this also imports any rows whose parent id is empty,
                    // placed straight after it.
                    GetWorkgroupTN(srcDt, Prows[p]["WorkGroupId"].ToString(), "", resultDt);
                }

                this.Invoke(new MethodInvoker(delegate
                {
                this.txtUserWorkGroup.DisplayMember = "WorkGroupName";
                this.txtUserWorkGroup.ValueMember = "WorkGroupId";
                // Binding the data source selects the first entry and fires SelectedIndexChanged;
                // SerchUser returns early then because the loading label is still visible.
                this.txtUserWorkGroup.DataSource = resultDt;
                }));
                srcDt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("选择用户加载部门信息失败:" + ex.ToString());
            }

            EnableSearchArea();
        }

        private void EnableSearchArea()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MethodInvoker(EnableSearchArea));
                }
                catch (InvalidOperationException)
                {
                }
                return;
            }
            groupBox1.Enabled = true;
            label7.Visible = false;
            this.BtnOk.Enabled = true;
        }

        //递归到下级部门
        private void GetWorkgroupTN(DataTable dt, string PWorkGroupId, string space, DataTable todt)
        {
            try
            {
                space += "   ";
                // The id is put inside quotes in the filter text, so an id containing a quote
                // makes Select throw; the catch then logs it and skips that branch.
                DataRow[] rows = dt.Select("PWorkGroupId = '" + PWorkGroupId + "'", "SortNum");

                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i]["WorkGroupName"] = space + rows[i]["WorkGroupName"].ToString();
                    todt.ImportRow(rows[i]);
                    GetWorkgroupTN(dt, rows[i]["WorkGroupId"].ToString(), space, todt);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("选择用户加载子部门信息失败:" + ex.ToString());
            }
        }
        private void txt_Serach_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter searches at once; txt_Serach_KeyPress swallows the matching character.
            if (e.KeyCode == Keys.Return)
            {
                SerchUser();
            }
        }

        private void txtUserWorkGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SerchUser();
        }

        private void btn_Serach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SerchUser();
        }

        /// <summary>
        /// Queries the server with the selected department and with the box text, passed both as
        /// name and as user number. Each result row becomes a list item, and all items are added in
        /// one AddRange after the loop.
        /// </summary>
        private void SerchUser()
        {
            // The loading label works as a flag that department loading is still running.
            if (label7.Visible)
            {
                return;
            }
            try
            {
                DataTable DtTemp = null;

                string uid = "";
                try
                {
                    // SelectedValue is null when nothing is selected, so ToString throws and uid
                    // stays empty.
                    uid = this.txtUserWorkGroup.SelectedValue.ToString();
                }
                catch
                {
                }
                // With no department and no text there is nothing to search for, and the previous
                // results are left in place.
                if (uid == "" && this.txt_Serach.Text == "")
                    return;

                this.listSearchUserList.Items.Clear();

                DtTemp = ClientServerDataClass.ClientSearchUserList(uid, this.txt_Serach.Text,this.txt_Serach.Text);

                if (DtTemp == null) return;

                Queue<ListViewItem> TmpQueue = new Queue<ListViewItem>();

                // Switches 0,1,0,… so every second row gets an Azure background: rows 0 and 2 keep
                // the default, and rows 1 and 3 are tinted.
                int bgcolor = 0;

                string unknow = "保密";
                string men = "男";
                string women = "女";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    unknow = CysabexSetLanguage.GetShowString(454);
                    men = CysabexSetLanguage.GetShowString(455);
                    women = CysabexSetLanguage.GetShowString(456);
                }

                for (int i = 0; i < DtTemp.Rows.Count; i++)
                {
                    if (listSearchUserList.Items[DtTemp.Rows[i]["UserNo"].ToString()] == null)
                    {
                        int UserOnline = 0;
                        try
                        {
                            // A missing or non-numeric value leaves 0, which is cast to
                            // UserOnlineState.
                            UserOnline = int.Parse(DtTemp.DefaultView[i]["UserOnline"].ToString());
                        }
                        catch
                        {
                        }
                        // A node is made only so SetUserIcon can work out the image key that fits
                        // the user's state.
                        CysabexUserTreeNode SUTN = MT.CreateNewUserTreeNode(DtTemp.Rows[i]["UserNo"].ToString(), DtTemp.Rows[i]["UserTName"].ToString(), (UserOnlineState)UserOnline);
                        MT.SetUserIcon(SUTN);

                        ListViewItem item = new ListViewItem();
                        item.Name = DtTemp.Rows[i]["UserNo"].ToString();
                        item.Text = DtTemp.Rows[i]["UserTName"].ToString();
                        // Sub-item 1 holds the user number; addtouser reads it from there for the
                        // selection text.
                        item.SubItems.Add(DtTemp.Rows[i]["UserNo"].ToString());

                        item.ImageKey = SUTN.ImageKey;

                        // "1" shows as male, "2" as female, and any other value as withheld, in
                        // the current language.
                        switch (DtTemp.Rows[i]["UserSex"].ToString())
                        {
                            case "1":
                                item.SubItems.Add(men);
                                break;
                            case "2":
                                item.SubItems.Add(women);
                                break;
                            default:
                                item.SubItems.Add(unknow);
                                break;
                        }

                        if (bgcolor == 0)
                        {
                            bgcolor = 1;
                        }
                        else
                        {
                            item.BackColor = Color.Azure;
                            bgcolor = 0;
                        }

                        item.SubItems.Add(DtTemp.Rows[i]["UserZW"].ToString());

                        // Departments are fetched one user at a time and joined as "[A] [B] ",
                        // with a trailing space.
                        string[] ss = ClientServerDataClass.ClientGetUserWorkGroup(item.Name);
                        System.Text.StringBuilder sb = new StringBuilder();
                        foreach (string s in ss)
                        {
                            sb.Append("[" + s + "] ");
                        }

                        item.SubItems.Add(sb.ToString());

                        TmpQueue.Enqueue(item);
                    }
                }
                DtTemp.Dispose();

                ListViewItem[] items = new ListViewItem[TmpQueue.Count];
                for (int i = 0; i < items.Length; i++)
                {
                     items[i] = TmpQueue.Dequeue();
                }
                this.listSearchUserList.Items.AddRange(items);
            }
            catch (System.Exception ex)
            {
                ClientStaticDataClass.LogWrite("搜索用户时产生错误:" + ex.ToString());
            }
        }

        private void linkLabel2_MouseClick(object sender, MouseEventArgs e)
        {
            ShowUserInfo();
        }

        /// <summary>
        /// A user already in the main tree gets the main window's profile window. Otherwise a
        /// standalone profile form opens modally, titled "label: Name(UserNo)", with its Name set
        /// to the user number.
        /// </summary>
        private void ShowUserInfo()
        {
            try
            {
                if (this.listSearchUserList.SelectedItems.Count == 0)
                    return;

                System.Windows.Forms.ListViewItem item = this.listSearchUserList.SelectedItems[0];
                if (item == null) return;
                CysabexUserTreeNode sNode = MT.FindTreeNode(item.Name, 1);
                if (sNode != null)
                {
                    MT.ShowUserInfoWindows(sNode);
                    return;
                }

                string UserInfoText = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    UserInfoText = CysabexSetLanguage.GetShowString(481);
                }

                UserInfoText += ": ";
                UserInfoForm_Shortcut frm = new UserInfoForm_Shortcut();
                frm.Text = UserInfoText + item.Text + "(" + item.Name + ")";
                frm.MT = this.MT;
                frm.Name = item.Name;
                frm.ShowDialog(this);
                frm.Dispose();
            }
            catch
            {
            }
        }

        private void listSearchUserList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OpenOneMsgForm();
        }

        /// <summary>
        /// A chat opens only when exactly one row is selected; with several rows selected, nothing
        /// happens.
        /// </summary>
        private void btn_OpenMsgForm_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.listSearchUserList.SelectedItems.Count == 0) return;
                if (this.listSearchUserList.SelectedItems.Count == 1)
                    OpenOneMsgForm();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens a chat with the first selected row. With nothing selected, SelectedItems[0] throws
        /// and the catch ignores it, which covers a double click on empty space. The signed-in user
        /// is skipped, and a user not found in the main tree is first added through MyOtherUserAdd.
        /// </summary>
        private void OpenOneMsgForm()
        {
            try
            {
                System.Windows.Forms.ListViewItem item = this.listSearchUserList.SelectedItems[0];

                if (item == null) return;
                if (item.Name == ClientStaticDataClass.UserNo) return;

                CysabexUserTreeNode sNode = (CysabexUserTreeNode)MT.FindTreeNode(item.Name, 1);
                if (sNode == null)
                {
                    sNode = MT.MyOtherUserAdd(item.Name);
                }
                MT.OpenUserMsgForm(sNode);
            }
            catch
            {
            }
        }


        private void BtnOk_Click(object sender, System.EventArgs e)
        {
            SelectUser();
        }

        /// <summary>
        /// An empty selection returns without setting DialogResult, and BtnOk's own result is None,
        /// so the dialog stays open. Otherwise the four arrays are refilled in list order and OK
        /// closes the dialog; any exception closes it with Cancel.
        /// </summary>
        private void SelectUser()
        {
            try
            {
                if (this.listSelectItems.Items.Count == 0)
                {
                    return;
                }

                _SelectUserList = new string[this.listSelectItems.Items.Count];
                _SelectUserShowList = new string[_SelectUserList.Length];
                _SelectUserShowImageKeys = new string[_SelectUserList.Length];
                _SelectUserNodeList = new CysabexUserTreeNode[_SelectUserList.Length];

                for (int i = 0; i < this.listSelectItems.Items.Count; i++)
                {
                    this._SelectUserList[i] = this.listSelectItems.Items[i].Name; //数组;
                    this._SelectUserShowList[i] = this.listSelectItems.Items[i].Text;
                    this._SelectUserShowImageKeys[i] = this.listSelectItems.Items[i].ImageKey;
                    this._SelectUserNodeList[i] = new CysabexUserTreeNode();
                    this._SelectUserNodeList[i].Name = this.listSelectItems.Items[i].Name; //用户名;
                    this._SelectUserNodeList[i].Text = this.listSelectItems.Items[i].Text;
                    this._SelectUserNodeList[i].ImageKey = this.listSelectItems.Items[i].ImageKey;
                    this._SelectUserNodeList[i].SelectedImageKey = this._SelectUserNodeList[i].ImageKey;
                    this._SelectUserNodeList[i]._UserNo = this.listSelectItems.Items[i].Name;
                    // The tooltip holds the bare name set by addtouser. The item added for SStn in
                    // Load sets no tooltip, so its _UserTName comes out empty.
                    this._SelectUserNodeList[i]._UserTName = this.listSelectItems.Items[i].ToolTipText;
                }

                this.DialogResult = DialogResult.OK;

            }
            catch
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btn_AddAll_Click(object sender, System.EventArgs e)
        { 
            foreach (ListViewItem item in listSearchUserList.Items) 
            { 
                addtouser(item); 
            } 
        }

        private void btn_AddOne_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in listSearchUserList.SelectedItems) 
            { 
                addtouser(item); 
            }
        }

        private void btn_RemoveOne_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in listSelectItems.SelectedItems) 
            { 
                item.Remove(); 
            } 
        }

        private void btn_RemoveAll_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in listSelectItems.Items) 
            { 
                item.Remove(); 
            } 
        }

        /// <summary>
        /// Copies a result row into the selection list. The key stays the user number and the text
        /// becomes "Name(UserNo)", so a row "Zhang" with number "zs01" shows "Zhang(zs01)". The
        /// bare name is kept in the tooltip for SelectUser.
        /// </summary>
        private void addtouser(ListViewItem lvi)
        {
            // Duplicates are found by key, so adding a user who is already selected, including
            // SStn, does nothing.
            if (listSelectItems.Items.ContainsKey(lvi.Name)) 
            {
                return;
            }

            if (!this.IsSelectMine && lvi.Name == ClientStaticDataClass.UserNo)
            {
                return;
            }

            ListViewItem item = new ListViewItem(); 
            item.Name = lvi.Name;
            item.Text = lvi.Text + "(" + lvi.SubItems[1].Text + ")";
            item.ImageKey = lvi.ImageKey;
            item.ToolTipText = lvi.Text; 
            listSelectItems.Items.Add(item); 
        }

        private void btn_SelectAll_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem item in listSearchUserList.Items)
            {
                item.Selected = true;
            }
            // Focus is set so the new selection shows as active.
            listSearchUserList.Focus();
        }

        private void btn_SelectNull_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem item in listSearchUserList.Items)
            {
                item.Selected = false;
            }
        }

        private void txt_Serach_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender); // 设置文本框输入法设置为中文
        }

        private void txt_Serach_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is marked handled here because txt_Serach_KeyDown has already run the search
            // for it.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clicking the current sort column reverses the order; clicking another column sorts by it
        /// ascending.
        /// </summary>
        private void listSearchUserList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == this.lvwColumnSorter.SortColumn)
                {
                    if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        this.lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        this.lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    this.lvwColumnSorter.SortColumn = e.Column;
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }

                this.listSearchUserList.Sort();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Replaces the caption texts with strings looked up by numeric id. It is called only when
        /// the chosen language is not Chinese.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(this, 670);
                CysabexSetLanguage.SetControlText(this.groupBox1, 652);
                CysabexSetLanguage.SetControlText(this.label2, 671);
                CysabexSetLanguage.SetControlText(this.label4, 169);
                string qq = CysabexSetLanguage.GetShowString(41);
                if (qq != null)
                {
                    // The colon is dropped from this text so it reads as a link caption.
                    this.btn_Serach.Text = qq.Replace(":", "");
                }
                CysabexSetLanguage.SetControlText(this.label3, 672);
                CysabexSetLanguage.SetControlText(this.label6, 673);
                CysabexSetLanguage.SetControlText(this.label7, 655);

                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[0], 453);
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[1], 435);
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[2], 479);
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[3], 459);
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[4], 169);
                

                CysabexSetLanguage.SetControlText(this.btn_SelectAll, 273);
                CysabexSetLanguage.SetControlText(this.btn_SelectNull, 674);
                CysabexSetLanguage.SetControlText(this.btn_OpenMsgForm, 666);
                CysabexSetLanguage.SetControlText(this.linkLabel2, 120);
                CysabexSetLanguage.SetControlText(this.label5, 654);
                CysabexSetLanguage.SetControlText(this.BtnOk, 271);
                CysabexSetLanguage.SetControlText(this.BtnCancel, 272);
            }
            catch
            {
            }
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Disposes the designer container, and through it the components it holds, only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing); 
		}

		/// <summary>
		/// Builds the layout. The search group and OK button start disabled and the loading label
		/// starts visible; LoadWorkGroupList changes all three. Cancel returns DialogResult.Cancel
		/// and is also the form's CancelButton, so Esc closes the dialog.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUserForm));
            panel2 = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            BtnCancel = new BririTo.CysabexXPStyleButton();
            BtnOk = new BririTo.CysabexXPStyleButton();
            txt_Serach = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtUserWorkGroup = new BririTo.CysabexComboBox();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            btn_Serach = new System.Windows.Forms.LinkLabel();
            listSearchUserList = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            linkLabel2 = new System.Windows.Forms.LinkLabel();
            btn_OpenMsgForm = new System.Windows.Forms.LinkLabel();
            listSelectItems = new System.Windows.Forms.ListView();
            columnHeader6 = new System.Windows.Forms.ColumnHeader();
            btn_AddOne = new System.Windows.Forms.Button();
            btn_RemoveOne = new System.Windows.Forms.Button();
            btn_RemoveAll = new System.Windows.Forms.Button();
            btn_AddAll = new System.Windows.Forms.Button();
            btn_SelectAll = new System.Windows.Forms.LinkLabel();
            btn_SelectNull = new System.Windows.Forms.LinkLabel();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            panel2.SuspendLayout();
            groupBox1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.BackgroundImage = (System.Drawing.Image)resources.GetObject("panel2.BackgroundImage");
            panel2.Controls.Add(label5);
            panel2.Controls.Add(BtnCancel);
            panel2.Controls.Add(BtnOk);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 402);
            panel2.Margin = new System.Windows.Forms.Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(760, 33);
            panel2.TabIndex = 35;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Enabled = false;
            label5.Location = new System.Drawing.Point(11, 10);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(251, 18);
            label5.TabIndex = 16;
            label5.Text = "提示: 使用Ctrl或Shift键配合鼠标可进行多选。";
            label5.UseCompatibleTextRendering = true;
            // 
            // BtnCancel
            // 
            BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)((byte)0)), ((int)((byte)212)), ((int)((byte)208)), ((int)((byte)200)));
            BtnCancel.DefaultScheme = true;
            BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnCancel.Hint = "";
            BtnCancel.Location = new System.Drawing.Point(678, 5);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            BtnCancel.Size = new System.Drawing.Size(78, 24);
            BtnCancel.TabIndex = 15;
            BtnCancel.Text = "取消";
            // 
            // BtnOk
            // 
            BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)((byte)0)), ((int)((byte)212)), ((int)((byte)208)), ((int)((byte)200)));
            BtnOk.DefaultScheme = true;
            BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            BtnOk.Enabled = false;
            BtnOk.Hint = "";
            BtnOk.Location = new System.Drawing.Point(594, 5);
            BtnOk.Name = "BtnOk";
            BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            BtnOk.Size = new System.Drawing.Size(78, 24);
            BtnOk.TabIndex = 14;
            BtnOk.Text = "确定";
            BtnOk.Click += BtnOk_Click;
            // 
            // txt_Serach
            // 
            txt_Serach.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txt_Serach.Location = new System.Drawing.Point(113, 18);
            txt_Serach.Name = "txt_Serach";
            txt_Serach.Size = new System.Drawing.Size(133, 21);
            txt_Serach.TabIndex = 36;
            txt_Serach.KeyDown += txt_Serach_KeyDown;
            txt_Serach.KeyPress += txt_Serach_KeyPress;
            txt_Serach.Enter += txt_Serach_Enter;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(31, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(75, 13);
            label2.TabIndex = 14;
            label2.Text = "姓名/用户名:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(2, 55);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(71, 13);
            label3.TabIndex = 37;
            label3.Text = "联系人列表:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(28, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(35, 13);
            label4.TabIndex = 40;
            label4.Text = "部门:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(txt_Serach);
            groupBox1.Controls.Add(txtUserWorkGroup);
            groupBox1.Controls.Add(flowLayoutPanel2);
            groupBox1.Controls.Add(flowLayoutPanel1);
            groupBox1.Controls.Add(btn_Serach);
            groupBox1.Enabled = false;
            groupBox1.Location = new System.Drawing.Point(2, 2);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(547, 50);
            groupBox1.TabIndex = 41;
            groupBox1.TabStop = false;
            groupBox1.Text = "查询";
            // 
            // txtUserWorkGroup
            // 
            txtUserWorkGroup.BackColor = System.Drawing.Color.White;
            txtUserWorkGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            txtUserWorkGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtUserWorkGroup.Location = new System.Drawing.Point(313, 18);
            txtUserWorkGroup.MyBorderColor = System.Drawing.Color.Black;
            txtUserWorkGroup.MyButtonImage = (System.Drawing.Bitmap)resources.GetObject("txtUserWorkGroup.MyButtonImage");
            txtUserWorkGroup.Name = "txtUserWorkGroup";
            txtUserWorkGroup.CysabexSN = "CysabexLoveMoneyAndGirl";
            txtUserWorkGroup.Size = new System.Drawing.Size(174, 20);
            txtUserWorkGroup.TabIndex = 47;
            txtUserWorkGroup.SelectedIndexChanged += txtUserWorkGroup_SelectedIndexChanged;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(label2);
            flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new System.Drawing.Point(4, 21);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(109, 20);
            flowLayoutPanel2.TabIndex = 55;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(label4);
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            flowLayoutPanel1.Location = new System.Drawing.Point(247, 20);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(66, 20);
            flowLayoutPanel1.TabIndex = 54;
            // 
            // btn_Serach
            // 
            btn_Serach.AutoSize = true;
            btn_Serach.Location = new System.Drawing.Point(493, 20);
            btn_Serach.Name = "btn_Serach";
            btn_Serach.Size = new System.Drawing.Size(31, 13);
            btn_Serach.TabIndex = 46;
            btn_Serach.TabStop = true;
            btn_Serach.Text = "查找";
            btn_Serach.LinkClicked += btn_Serach_LinkClicked;
            // 
            // listSearchUserList
            // 
            listSearchUserList.AllowColumnReorder = true;
            listSearchUserList.BackColor = System.Drawing.Color.White;
            listSearchUserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            listSearchUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader4, columnHeader5, columnHeader3 });
            listSearchUserList.FullRowSelect = true;
            listSearchUserList.HideSelection = false;
            listSearchUserList.Location = new System.Drawing.Point(0, 71);
            listSearchUserList.Name = "listSearchUserList";
            listSearchUserList.Size = new System.Drawing.Size(549, 310);
            listSearchUserList.TabIndex = 42;
            listSearchUserList.UseCompatibleStateImageBehavior = false;
            listSearchUserList.View = System.Windows.Forms.View.Details;
            listSearchUserList.MouseDoubleClick += listSearchUserList_MouseDoubleClick;
            listSearchUserList.ColumnClick += listSearchUserList_ColumnClick;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "姓名";
            columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "用户名";
            columnHeader2.Width = 90;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "性别";
            columnHeader4.Width = 50;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "职位";
            columnHeader5.Width = 80;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "部门";
            columnHeader3.Width = 200;
            // 
            // linkLabel2
            // 
            linkLabel2.AutoSize = true;
            linkLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            linkLabel2.ForeColor = System.Drawing.Color.Blue;
            linkLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            linkLabel2.Location = new System.Drawing.Point(484, 385);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            linkLabel2.Size = new System.Drawing.Size(65, 13);
            linkLabel2.TabIndex = 43;
            linkLabel2.Text = "查看资料";
            linkLabel2.MouseClick += linkLabel2_MouseClick;
            // 
            // btn_OpenMsgForm
            // 
            btn_OpenMsgForm.AutoSize = true;
            btn_OpenMsgForm.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_OpenMsgForm.ForeColor = System.Drawing.Color.Blue;
            btn_OpenMsgForm.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            btn_OpenMsgForm.Location = new System.Drawing.Point(408, 385);
            btn_OpenMsgForm.Name = "btn_OpenMsgForm";
            btn_OpenMsgForm.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
            btn_OpenMsgForm.Size = new System.Drawing.Size(70, 13);
            btn_OpenMsgForm.TabIndex = 44;
            btn_OpenMsgForm.Text = "发起会话";
            btn_OpenMsgForm.MouseClick += btn_OpenMsgForm_MouseClick;
            // 
            // listSelectItems
            // 
            listSelectItems.BackColor = System.Drawing.Color.White;
            listSelectItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            listSelectItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader6 });
            listSelectItems.FullRowSelect = true;
            listSelectItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listSelectItems.HideSelection = false;
            listSelectItems.Location = new System.Drawing.Point(603, 20);
            listSelectItems.Name = "listSelectItems";
            listSelectItems.Size = new System.Drawing.Size(152, 361);
            listSelectItems.TabIndex = 45;
            listSelectItems.UseCompatibleStateImageBehavior = false;
            listSelectItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "用户";
            columnHeader6.Width = 130;
            // 
            // btn_AddOne
            // 
            btn_AddOne.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            btn_AddOne.Location = new System.Drawing.Point(554, 154);
            btn_AddOne.Name = "btn_AddOne";
            btn_AddOne.Size = new System.Drawing.Size(44, 23);
            btn_AddOne.TabIndex = 46;
            btn_AddOne.Text = ">";
            btn_AddOne.UseVisualStyleBackColor = true;
            btn_AddOne.Click += btn_AddOne_Click;
            // 
            // btn_RemoveOne
            // 
            btn_RemoveOne.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            btn_RemoveOne.Location = new System.Drawing.Point(554, 192);
            btn_RemoveOne.Name = "btn_RemoveOne";
            btn_RemoveOne.Size = new System.Drawing.Size(44, 23);
            btn_RemoveOne.TabIndex = 47;
            btn_RemoveOne.Text = "<";
            btn_RemoveOne.UseVisualStyleBackColor = true;
            btn_RemoveOne.Click += btn_RemoveOne_Click;
            // 
            // btn_RemoveAll
            // 
            btn_RemoveAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            btn_RemoveAll.Location = new System.Drawing.Point(554, 221);
            btn_RemoveAll.Name = "btn_RemoveAll";
            btn_RemoveAll.Size = new System.Drawing.Size(44, 23);
            btn_RemoveAll.TabIndex = 48;
            btn_RemoveAll.Text = "<<";
            btn_RemoveAll.UseVisualStyleBackColor = true;
            btn_RemoveAll.Click += btn_RemoveAll_Click;
            // 
            // btn_AddAll
            // 
            btn_AddAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)0));
            btn_AddAll.Location = new System.Drawing.Point(554, 125);
            btn_AddAll.Name = "btn_AddAll";
            btn_AddAll.Size = new System.Drawing.Size(44, 23);
            btn_AddAll.TabIndex = 49;
            btn_AddAll.Text = ">>";
            btn_AddAll.UseVisualStyleBackColor = true;
            btn_AddAll.Click += btn_AddAll_Click;
            // 
            // btn_SelectAll
            // 
            btn_SelectAll.AutoSize = true;
            btn_SelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_SelectAll.ForeColor = System.Drawing.Color.Blue;
            btn_SelectAll.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            btn_SelectAll.Location = new System.Drawing.Point(2, 385);
            btn_SelectAll.Name = "btn_SelectAll";
            btn_SelectAll.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
            btn_SelectAll.Size = new System.Drawing.Size(46, 13);
            btn_SelectAll.TabIndex = 50;
            btn_SelectAll.Text = "全选";
            btn_SelectAll.MouseClick += btn_SelectAll_MouseClick;
            // 
            // btn_SelectNull
            // 
            btn_SelectNull.AutoSize = true;
            btn_SelectNull.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_SelectNull.ForeColor = System.Drawing.Color.Blue;
            btn_SelectNull.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            btn_SelectNull.Location = new System.Drawing.Point(53, 385);
            btn_SelectNull.Name = "btn_SelectNull";
            btn_SelectNull.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
            btn_SelectNull.Size = new System.Drawing.Size(46, 13);
            btn_SelectNull.TabIndex = 51;
            btn_SelectNull.Text = "不选";
            btn_SelectNull.MouseClick += btn_SelectNull_MouseClick;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(600, 3);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(95, 13);
            label6.TabIndex = 52;
            label6.Text = "已选择的联系人:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(235, 192);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(67, 13);
            label7.TabIndex = 53;
            label7.Text = "正在加载...";
            // 
            // SelectUserForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = BtnCancel;
            ClientSize = new System.Drawing.Size(760, 435);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(btn_SelectNull);
            Controls.Add(btn_SelectAll);
            Controls.Add(btn_AddAll);
            Controls.Add(btn_RemoveAll);
            Controls.Add(btn_RemoveOne);
            Controls.Add(btn_AddOne);
            Controls.Add(listSelectItems);
            Controls.Add(btn_OpenMsgForm);
            Controls.Add(linkLabel2);
            Controls.Add(listSearchUserList);
            Controls.Add(groupBox1);
            Controls.Add(label3);
            Controls.Add(panel2);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectUserForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "查找联系人";
            Load += SelectUserForm_Load;
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
	}
}
