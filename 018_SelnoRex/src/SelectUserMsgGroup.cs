/*
 * Lets the user pick people from one message group and returns the picks as parallel arrays. Load
 * shares the main window's face images, attaches the column sorter and binds the group combo box.
 * Changing the group, pressing Enter in the search box or clicking the search link all rebuild the
 * left list through LoadUserList. The add buttons copy rows into the right-hand list through
 * addtouser, which skips accounts already there, and the remove buttons drop them again. OK copies
 * the right-hand list into the public result fields and closes the dialog; MT must be set before
 * the form is shown, since Load and row building both read it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace SelnoRex
{
    public class SelectUserMsgGroup : Form
    {
        /// <summary>
        /// Main window that supplies face images, tree nodes, icon keys and profile windows; Load
        /// dereferences it, so the caller assigns it before Show or ShowDialog.
        /// </summary>
        public MainHome MT;

        public SelectUserMsgGroup()
        {
            InitializeComponent();
        }

        #region 控件加载
        /// <summary>
        /// 选择用户窗口加载
        /// </summary>
        private void SelectUserMsgGroup_Load(object sender, EventArgs e)
        {
            // Both lists use the main window's small image list, so an ImageKey obtained from
            // SetUserIcon resolves to a face in either list.
            this.listSearchUserList.SmallImageList = MT.UsFaceSmallList;
            this.listSelectItems.SmallImageList = MT.UsFaceSmallList;
            //初始化用户列表排序控件
            this.lvwColumnSorter = new ListViewColumnSorterClass();
            // The column click handler changes SortColumn and Order on this same instance and then
            // re-sorts, so the sorter must stay attached for the life of the form.
            this.listSearchUserList.ListViewItemSorter = this.lvwColumnSorter;
            LoadMsgGroupList();
            //设置窗口语言
            if (CysabexSetLanguage._SelectDefaultLanguage != 0) SetLanguage();
        }

        /// <summary>
        /// 加载消息群组名称列表
        /// </summary>
        private void LoadMsgGroupList()
        {
            DataTable DT_MsgGroupList = MsgGroupListControl.MsgGroupDtList;
            // With no cached group table the combo box stays empty and no member list is ever
            // loaded.
            if (DT_MsgGroupList == null) return;
            // DisplayMember and ValueMember are set before DataSource so that the
            // SelectedIndexChanged raised by binding already sees SelectedValue as the MsgGroupId
            // column; that event loads the first group's members.
            txtUserWorkGroup.DisplayMember = "MsgGroupName";
            txtUserWorkGroup.ValueMember = "MsgGroupId";
            txtUserWorkGroup.DataSource = DT_MsgGroupList;
        }

        private ListViewColumnSorterClass lvwColumnSorter;
        /// <summary>
        /// 用户列表点击列头排序
        /// </summary>
        private void listSearchUserList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Clicking the current sort column flips its direction; clicking any other column
                // switches to it and starts ascending. Exceptions from sorting are ignored.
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
        #endregion

        #region 加载用户列表
        /// <summary>
        /// 关键字搜索
        /// </summary>
        private void txt_Serach_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) //回车执行搜索
            {
                this.LoadUserList();
            }
        }

        /// <summary>
        /// 查找按钮点击
        /// </summary>
        private void btn_Serach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.LoadUserList();
        }

        /// <summary>
        /// 切换下拉列表加载用户
        /// </summary>
        private void txtUserWorkGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadUserList();
        }

        /// <summary>
        /// Rebuilds the left list from scratch: fetches the selected group's members, filters and
        /// orders them in memory, then adds one row per person whose sub-items follow the column
        /// order name, account, admin mark, work groups. Any exception is logged, and rows added
        /// before the failure stay in the list.
        /// </summary>
        public void LoadUserList()
        {
            try
            {
                this.listSearchUserList.Items.Clear();
                DataTable DT_SearchUserList = ClientServerDataClass.ClientMsgGroupGetUserList(this.txtUserWorkGroup.SelectedValue.ToString());
                if (DT_SearchUserList == null) return;
                for (int i = 0; i < DT_SearchUserList.Rows.Count; i++)
                {
                    // Blank UserOnline values are filled with "3" in the fetched table before the
                    // Select below runs.
                    if (DT_SearchUserList.Rows[i]["UserOnline"].ToString() == "") DT_SearchUserList.Rows[i]["UserOnline"] = "3";
                }
                // The typed text goes through EscapeFilterValue so quotes and wildcard characters
                // match literally inside the LIKE patterns; an empty box produces '%%', which
                // keeps every row with a value.
                string keyword = EscapeFilterValue(this.txt_Serach.Text);
                // Matches the keyword anywhere in account or full name, and orders IsAdmin from
                // highest down, then UserLevel ascending, then name.
                DataRow[] DR_SearchUserList = DT_SearchUserList.Select("UserNo Like '%" + keyword + "%' Or UserTName Like '%" + keyword + "%'", "IsAdmin DESC,UserLevel,UserTName");
                // Toggles between 0 and 1 so every second row is tinted: rows 0 and 2 keep the
                // default background, rows 1 and 3 get Azure.
                int ShowColor = 0;
                for (int i = 0; i < DR_SearchUserList.Length; i++)
                {
                    ListViewItem lvi = new ListViewItem(); ;
                    lvi.Name = DR_SearchUserList[i]["UserNo"].ToString(); ;
                    lvi.Text = DR_SearchUserList[i]["UserTName"].ToString();
                    lvi.SubItems.Add(DR_SearchUserList[i]["UserNo"].ToString());
                    // The node is built only to obtain an icon key from SetUserIcon, and it always
                    // uses the Online state rather than the row's UserOnline value.
                    CysabexUserTreeNode tn = MT.CreateNewUserTreeNode(DR_SearchUserList[i]["UserNo"].ToString(), DR_SearchUserList[i]["UserTName"].ToString(), UserOnlineState.Online);
                    MT.SetUserIcon(tn);
                    lvi.ImageKey = tn.ImageKey;
                    if (ShowColor == 0)
                    {
                        ShowColor += 1;
                    }
                    else
                    {
                        lvi.BackColor = Color.Azure;
                        ShowColor = 0;
                    }
                    // An IsAdmin of "2" shows a hollow star, "3" a filled star, and anything else
                    // an empty string, so every row keeps the same number of sub-items.
                    switch (DR_SearchUserList[i]["IsAdmin"].ToString())
                    {
                        case "2":
                            lvi.SubItems.Add("[☆]");
                            break;
                        case "3":
                            lvi.SubItems.Add("[★]");
                            break;
                        default:
                            lvi.SubItems.Add("");
                            break;
                    }
                    // One work-group lookup per row; each group is bracketed and followed by a
                    // space, so {"Sales","HR"} becomes "[Sales] [HR] ".
                    string[] WorkGroupM = ClientServerDataClass.ClientGetUserWorkGroup(lvi.Name);
                    StringBuilder ss = new StringBuilder();
                    foreach (string items in WorkGroupM)
                    {
                        ss.Append("[" + items + "] ");
                    }
                    lvi.SubItems.Add(ss.ToString());
                    this.listSearchUserList.Items.Add(lvi);
                }
                DT_SearchUserList.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("选择用户加载群组用户列表异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 转义筛选表达式中的特殊字符
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Prepares text for a DataTable filter: a single quote is doubled so it cannot end the
            // string literal, and *, %, [ and ] are wrapped in brackets so LIKE treats them as
            // plain characters. For example, O'Hara 50% becomes O''Hara 50[%]. Null or empty input
            // returns an empty string.
            if (string.IsNullOrEmpty(value)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion

        private void linkLabel2_MouseClick(object sender, MouseEventArgs e)
        {
            ShowUserInfo();
        }

        /// <summary>
        /// Acts only on the first selected row and does nothing when no row is selected. If the
        /// main window's tree has a node for the account, that node's full profile window opens;
        /// otherwise a modal shortcut form is shown, titled with the localized label, the name and
        /// the account. Errors are ignored.
        /// </summary>
        private void ShowUserInfo()
        {
            try
            {
                if (this.listSearchUserList.SelectedItems.Count == 0) return;
                ListViewItem selectItem = this.listSearchUserList.SelectedItems[0];
                if (selectItem == null) return;
                //先查找该TreeView中是否存在该用户的节点
                CysabexUserTreeNode subItemTn = MT.FindTreeNode(selectItem.Name, 1);
                //存在则显示用户资料窗口，否则显示简易资料窗口
                if (subItemTn != null)
                {
                    MT.ShowUserInfoWindows(subItemTn);
                }
                else
                {
                    string subText1 = "用户资料";
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0) subText1 = CysabexSetLanguage.GetShowString(481);
                    subText1 += ": ";

                    UserInfoForm_Shortcut UserInfoNew = new UserInfoForm_Shortcut();
                    UserInfoNew.Text = subText1 + selectItem.Text + "(" + selectItem.Name + ")";
                    UserInfoNew.MT = MT;
                    // The shortcut form's Name carries the account, not a control name.
                    UserInfoNew.Name = selectItem.Name;
                    UserInfoNew.ShowDialog(this);
                }
            }
            catch
            {
            }
        }

        #region 选择窗
        private void btn_SelectAll_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem selectItem in this.listSearchUserList.Items)
            {
                selectItem.Selected = true;
            }
            this.listSearchUserList.Focus();
        }

        private void btn_SelectNull_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem selectItem in this.listSearchUserList.Items)
            {
                selectItem.Selected = false;
            }
        }

        /// <summary>
        /// Adds only the rows currently shown, that is, those that pass the current group and
        /// keyword filter; addtouser skips any that are already picked.
        /// </summary>
        private void btn_AddAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem selectItem in this.listSearchUserList.Items)
            {
                this.addtouser(selectItem);
            }
        }

        private void btn_AddOne_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem selectItem in this.listSearchUserList.SelectedItems)
            {
                this.addtouser(selectItem);
            }
        }

        private void btn_RemoveOne_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listSelectItems.SelectedItems)
            {
                item.Remove();
            }
        }

        private void btn_RemoveAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listSelectItems.Items)
            {
                item.Remove();
            }
        }

        /// <summary>
        /// Keys each copy by account, so ContainsKey on Name blocks the same person from being
        /// added twice, even from a different group or search.
        /// </summary>
        private void addtouser(ListViewItem lvi)
        {

            if (this.listSelectItems.Items.ContainsKey(lvi.Name)) return;
            ListViewItem item = new ListViewItem();
            item.Name = lvi.Name;
            // The display text is the name plus the account from SubItems[1], so a row
            // "Ann"/"ann01" becomes "Ann(ann01)". The plain name goes into ToolTipText, which
            // SelectUser later returns as _UserTName.
            item.Text = lvi.Text + "(" + lvi.SubItems[1].Text + ")";
            item.ImageKey = lvi.ImageKey;
            item.ToolTipText = lvi.Text;
            this.listSelectItems.Items.Add(item);
        }
        #endregion

        #region 选择与取消
        /// <summary>
        /// Result arrays filled by SelectUser. All four have the same length and follow the
        /// right-hand list order, so index i describes one person in each. They stay null unless OK
        /// succeeds with at least one pick.
        /// </summary>
        public string[] _SelectUserList;
        public string[] _SelectUserShowList;
        public string[] _SelectUserShowImageKeys;
        public CysabexUserTreeNode[] _SelectUserNodeList;
        private void BtnOk_Click(object sender, EventArgs e)
        {
            SelectUser();
        }

        /// <summary>
        /// 选择用户
        /// </summary>
        private void SelectUser()
        {
            try
            {
                // An empty pick list returns without setting DialogResult; because BtnOk's own
                // DialogResult is None, the dialog stays open.
                if (this.listSelectItems.Items.Count == 0) return;
                this._SelectUserList = new string[this.listSelectItems.Items.Count];
                this._SelectUserShowList = new string[this._SelectUserList.Length];
                this._SelectUserShowImageKeys = new string[this._SelectUserList.Length];
                this._SelectUserNodeList = new CysabexUserTreeNode[this._SelectUserList.Length];

                for (int i = 0; i < this.listSelectItems.Items.Count; i++)
                {
                    this._SelectUserList[i] = this.listSelectItems.Items[i].Name;
                    this._SelectUserShowList[i] = this.listSelectItems.Items[i].Text;
                    this._SelectUserShowImageKeys[i] = this.listSelectItems.Items[i].ImageKey;
                    // Each entry gets a new node rather than the main window's tree node; it
                    // carries the account, display text, icon key and plain name for the caller.
                    this._SelectUserNodeList[i] = new CysabexUserTreeNode();
                    this._SelectUserNodeList[i].Name = this.listSelectItems.Items[i].Name;
                    this._SelectUserNodeList[i].Text = this.listSelectItems.Items[i].Text;
                    this._SelectUserNodeList[i].ImageKey = this.listSelectItems.Items[i].ImageKey;
                    this._SelectUserNodeList[i].SelectedImageKey = this._SelectUserNodeList[i].ImageKey;
                    this._SelectUserNodeList[i]._UserNo = this.listSelectItems.Items[i].Name;
                    this._SelectUserNodeList[i]._UserTName = this.listSelectItems.Items[i].ToolTipText;
                }
                // Setting OK closes the modal dialog; an exception while copying closes it with
                // Cancel instead.
                this.DialogResult = DialogResult.OK;
            }
            catch { this.DialogResult = DialogResult.Cancel; }
        }

        private void txt_Serach_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
        }
        #endregion

        #region 设置语言
        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguage()
        {
            // Each text is replaced by a string looked up by number. The search link reuses string
            // 41 with its colons removed, and a fifth column is relabelled only when one exists.
            // An exception stops the loop, leaving the remaining controls with their designer
            // text.
            try
            {
                CysabexSetLanguage.SetControlText(this, 670); //查找联系人
                CysabexSetLanguage.SetControlText(this.groupBox1, 652); //查询
                CysabexSetLanguage.SetControlText(this.label2, 671); //姓名/用户名
                CysabexSetLanguage.SetControlText(this.label4, 165); //群组:
                string subText1 = CysabexSetLanguage.GetShowString(41);
                if (subText1 != null) this.btn_Serach.Text = subText1.Replace(":", ""); //查找
                CysabexSetLanguage.SetControlText(this.label3, 672); //联系人列表
                CysabexSetLanguage.SetControlText(this.label6, 673); //已选择的联系人
                CysabexSetLanguage.SetControlText(this.label7, 655); //正在加载...
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[0], 453); //姓名
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[1], 435); //用户名
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[2], 479); //管理员
                CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[3], 459); //部门
                if (this.listSearchUserList.Columns.Count > 4) CysabexSetLanguage.SetControlText(this.listSearchUserList.Columns[4], 169);

                CysabexSetLanguage.SetControlText(this.btn_SelectAll, 273); //全选
                CysabexSetLanguage.SetControlText(this.btn_SelectNull, 674); //不选
                CysabexSetLanguage.SetControlText(this.linkLabel2, 120); //查看资料
                CysabexSetLanguage.SetControlText(this.label5, 654); //提示: 使用Ctrl或Shift键配合鼠标可进行多选。
                CysabexSetLanguage.SetControlText(this.BtnOk, 271); //确定
                CysabexSetLanguage.SetControlText(this.BtnCancel, 272); //取消
            }
            catch { }
        }
        #endregion

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Label label6;
        private LinkLabel btn_SelectNull;
        private LinkLabel btn_SelectAll;
        private Button btn_AddAll;
        private ColumnHeader columnHeader3;
        private Button btn_RemoveAll;
        private Button btn_RemoveOne;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader4;
        private Button btn_AddOne;
        private ListView listSelectItems;
        private LinkLabel linkLabel2;
        private Panel panel2;
        private Label label5;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private Label label2;
        private TextBox txt_Serach;
        private Label label3;
        private Label label4;
        private GroupBox groupBox1;
        private BririTo.CysabexComboBox txtUserWorkGroup;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel btn_Serach;
        private ListView listSearchUserList;
        private Label label7;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The left list has name, account, admin and department columns in the
        /// same order that LoadUserList fills sub-items; the right list has one headerless column.
        /// BtnOk has DialogResult None so SelectUser decides whether to close, while BtnCancel
        /// closes with Cancel directly.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUserMsgGroup));
            this.label6 = new Label();
            this.btn_SelectNull = new LinkLabel();
            this.btn_SelectAll = new LinkLabel();
            this.btn_AddAll = new Button();
            this.columnHeader3 = new ColumnHeader();
            this.btn_RemoveAll = new Button();
            this.btn_RemoveOne = new Button();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.btn_AddOne = new Button();
            this.listSelectItems = new ListView();
            this.linkLabel2 = new LinkLabel();
            this.panel2 = new Panel();
            this.label5 = new Label();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.label2 = new Label();
            this.txt_Serach = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.groupBox1 = new GroupBox();
            this.txtUserWorkGroup = new BririTo.CysabexComboBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btn_Serach = new LinkLabel();
            this.listSearchUserList = new ListView();
            this.label7 = new Label();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new Point(604, 2);
            this.label6.Name = "label6";
            this.label6.Size = new Size(95, 13);
            this.label6.TabIndex = 67;
            this.label6.Text = "已选择的联系人:";
            //
            // btn_SelectNull
            //
            this.btn_SelectNull.AutoSize = true;
            this.btn_SelectNull.Cursor = Cursors.Hand;
            this.btn_SelectNull.ForeColor = Color.Blue;
            this.btn_SelectNull.LinkArea = new LinkArea(0, 0);
            this.btn_SelectNull.Location = new Point(57, 384);
            this.btn_SelectNull.Name = "btn_SelectNull";
            this.btn_SelectNull.Padding = new Padding(5, 0, 10, 0);
            this.btn_SelectNull.Size = new Size(46, 13);
            this.btn_SelectNull.TabIndex = 66;
            this.btn_SelectNull.Text = "不选";
            this.btn_SelectNull.MouseClick += new MouseEventHandler(this.btn_SelectNull_MouseClick);
            //
            // btn_SelectAll
            //
            this.btn_SelectAll.AutoSize = true;
            this.btn_SelectAll.Cursor = Cursors.Hand;
            this.btn_SelectAll.ForeColor = Color.Blue;
            this.btn_SelectAll.LinkArea = new LinkArea(0, 0);
            this.btn_SelectAll.Location = new Point(6, 384);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Padding = new Padding(5, 0, 10, 0);
            this.btn_SelectAll.Size = new Size(46, 13);
            this.btn_SelectAll.TabIndex = 65;
            this.btn_SelectAll.Text = "全选";
            this.btn_SelectAll.MouseClick += new MouseEventHandler(this.btn_SelectAll_MouseClick);
            //
            // btn_AddAll
            //
            this.btn_AddAll.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddAll.Location = new Point(558, 124);
            this.btn_AddAll.Name = "btn_AddAll";
            this.btn_AddAll.Size = new Size(44, 23);
            this.btn_AddAll.TabIndex = 64;
            this.btn_AddAll.Text = ">>";
            this.btn_AddAll.UseVisualStyleBackColor = true;
            this.btn_AddAll.Click += new EventHandler(this.btn_AddAll_Click);
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "部门";
            this.columnHeader3.Width = 250;
            //
            // btn_RemoveAll
            //
            this.btn_RemoveAll.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.btn_RemoveAll.Location = new Point(558, 220);
            this.btn_RemoveAll.Name = "btn_RemoveAll";
            this.btn_RemoveAll.Size = new Size(44, 23);
            this.btn_RemoveAll.TabIndex = 63;
            this.btn_RemoveAll.Text = "<<";
            this.btn_RemoveAll.UseVisualStyleBackColor = true;
            this.btn_RemoveAll.Click += new EventHandler(this.btn_RemoveAll_Click);
            //
            // btn_RemoveOne
            //
            this.btn_RemoveOne.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.btn_RemoveOne.Location = new Point(558, 191);
            this.btn_RemoveOne.Name = "btn_RemoveOne";
            this.btn_RemoveOne.Size = new Size(44, 23);
            this.btn_RemoveOne.TabIndex = 62;
            this.btn_RemoveOne.Text = "<";
            this.btn_RemoveOne.UseVisualStyleBackColor = true;
            this.btn_RemoveOne.Click += new EventHandler(this.btn_RemoveOne_Click);
            //
            // columnHeader6
            //
            this.columnHeader6.Text = "用户";
            this.columnHeader6.Width = 130;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "管理员";
            this.columnHeader4.Width = 80;
            //
            // btn_AddOne
            //
            this.btn_AddOne.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.btn_AddOne.Location = new Point(558, 153);
            this.btn_AddOne.Name = "btn_AddOne";
            this.btn_AddOne.Size = new Size(44, 23);
            this.btn_AddOne.TabIndex = 61;
            this.btn_AddOne.Text = ">";
            this.btn_AddOne.UseVisualStyleBackColor = true;
            this.btn_AddOne.Click += new EventHandler(this.btn_AddOne_Click);
            //
            // listSelectItems
            //
            this.listSelectItems.BackColor = Color.White;
            this.listSelectItems.BorderStyle = BorderStyle.FixedSingle;
            this.listSelectItems.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader6});
            this.listSelectItems.FullRowSelect = true;
            this.listSelectItems.HeaderStyle = ColumnHeaderStyle.None;
            this.listSelectItems.HideSelection = false;
            this.listSelectItems.Location = new Point(607, 19);
            this.listSelectItems.Name = "listSelectItems";
            this.listSelectItems.Size = new Size(152, 361);
            this.listSelectItems.TabIndex = 60;
            this.listSelectItems.UseCompatibleStateImageBehavior = false;
            this.listSelectItems.View = View.Details;
            //
            // linkLabel2
            //
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Cursor = Cursors.Hand;
            this.linkLabel2.ForeColor = Color.Blue;
            this.linkLabel2.LinkArea = new LinkArea(0, 0);
            this.linkLabel2.Location = new Point(488, 384);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Padding = new Padding(5, 0, 5, 0);
            this.linkLabel2.Size = new Size(65, 13);
            this.linkLabel2.TabIndex = 58;
            this.linkLabel2.Text = "查看资料";
            this.linkLabel2.MouseClick += new MouseEventHandler(this.linkLabel2_MouseClick);
            //
            // panel2
            //
            this.panel2.BackgroundImage = ((Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 403);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(764, 33);
            this.panel2.TabIndex = 54;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Enabled = false;
            this.label5.Location = new Point(11, 10);
            this.label5.Name = "label5";
            this.label5.Size = new Size(251, 18);
            this.label5.TabIndex = 16;
            this.label5.Text = "提示: 使用Ctrl或Shift键配合鼠标可进行多选。";
            this.label5.UseCompatibleTextRendering = true;
            //
            // BtnCancel
            //
            this.BtnCancel.BackColor = Color.FromArgb(0, 212, 208, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new Point(678, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnCancel.Size = new Size(78, 24);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            //
            // BtnOk
            //
            this.BtnOk.BackColor = Color.FromArgb(0, 212, 208, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new Point(594, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.OliveGreen;
            this.BtnOk.Size = new Size(78, 24);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "用户名";
            this.columnHeader2.Width = 90;
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "姓名";
            this.columnHeader1.Width = 100;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(31, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(75, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "姓名/用户名:";
            //
            // txt_Serach
            //
            this.txt_Serach.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Serach.Location = new Point(113, 18);
            this.txt_Serach.Name = "txt_Serach";
            this.txt_Serach.Size = new Size(133, 21);
            this.txt_Serach.TabIndex = 36;
            this.txt_Serach.KeyDown += new KeyEventHandler(this.txt_Serach_KeyDown);
            this.txt_Serach.Enter += new EventHandler(this.txt_Serach_Enter);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 54);
            this.label3.Name = "label3";
            this.label3.Size = new Size(71, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "联系人列表:";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(28, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(35, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "群组:";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.txt_Serach);
            this.groupBox1.Controls.Add(this.txtUserWorkGroup);
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.btn_Serach);
            this.groupBox1.Location = new Point(6, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(547, 50);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询";
            //
            // txtUserWorkGroup
            //
            this.txtUserWorkGroup.BackColor = Color.White;
            this.txtUserWorkGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txtUserWorkGroup.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtUserWorkGroup.Location = new Point(313, 18);
            this.txtUserWorkGroup.MyBorderColor = Color.Black;
            this.txtUserWorkGroup.MyButtonImage = ((Bitmap)(resources.GetObject("txtUserWorkGroup.MyButtonImage")));
            this.txtUserWorkGroup.Name = "txtUserWorkGroup";
            this.txtUserWorkGroup.CysabexSN = "YOUR_CONTROL_SERIAL";
            this.txtUserWorkGroup.Size = new Size(174, 20);
            this.txtUserWorkGroup.TabIndex = 47;
            this.txtUserWorkGroup.SelectedIndexChanged += new EventHandler(this.txtUserWorkGroup_SelectedIndexChanged);
            //
            // flowLayoutPanel2
            //
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new Point(4, 21);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(109, 20);
            this.flowLayoutPanel2.TabIndex = 55;
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(247, 20);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(66, 20);
            this.flowLayoutPanel1.TabIndex = 54;
            //
            // btn_Serach
            //
            this.btn_Serach.AutoSize = true;
            this.btn_Serach.Location = new Point(493, 20);
            this.btn_Serach.Name = "btn_Serach";
            this.btn_Serach.Size = new Size(31, 13);
            this.btn_Serach.TabIndex = 46;
            this.btn_Serach.TabStop = true;
            this.btn_Serach.Text = "查找";
            this.btn_Serach.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btn_Serach_LinkClicked);
            //
            // listSearchUserList
            //
            this.listSearchUserList.AllowColumnReorder = true;
            this.listSearchUserList.BackColor = Color.White;
            this.listSearchUserList.BorderStyle = BorderStyle.FixedSingle;
            this.listSearchUserList.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader3});
            this.listSearchUserList.FullRowSelect = true;
            this.listSearchUserList.HideSelection = false;
            this.listSearchUserList.Location = new Point(4, 70);
            this.listSearchUserList.Name = "listSearchUserList";
            this.listSearchUserList.Size = new Size(549, 310);
            this.listSearchUserList.TabIndex = 57;
            this.listSearchUserList.UseCompatibleStateImageBehavior = false;
            this.listSearchUserList.View = View.Details;
            this.listSearchUserList.ColumnClick += new ColumnClickEventHandler(this.listSearchUserList_ColumnClick);
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new Point(239, 191);
            this.label7.Name = "label7";
            this.label7.Size = new Size(67, 13);
            this.label7.TabIndex = 68;
            this.label7.Text = "正在加载...";
            //
            // SelectUserMsgGroup
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(764, 436);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_SelectNull);
            this.Controls.Add(this.btn_SelectAll);
            this.Controls.Add(this.btn_AddAll);
            this.Controls.Add(this.btn_RemoveAll);
            this.Controls.Add(this.btn_RemoveOne);
            this.Controls.Add(this.btn_AddOne);
            this.Controls.Add(this.listSelectItems);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.listSearchUserList);
            this.Controls.Add(this.label7);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectUserMsgGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找联系人";
            this.Load += new EventHandler(this.SelectUserMsgGroup_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
