/*
 * Shows a modal dialog for picking message recipients: a work-group tree on the left, the members
 * of the selected group in the middle and the chosen recipients on the right. On load it builds
 * the tree on a pool thread from the plugin's work-group table and pre-fills the chosen list from
 * the _D fields. Selecting a group fetches its members through MTClass, which must be set before
 * the form loads. Confirming copies the chosen items into three parallel lists and closes with
 * DialogResult.OK, so callers should read the lists only after that result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using CysabexStudioClass;

namespace DrabeTra
{
    public partial class GSM_SelectUsers : Form
    {
        public GSM_Plugins_Class MTClass;
        /// <summary>
        /// Preset recipients: numbers and names are separated by ';' and mobiles by ','. Entries
        /// pair up by position, and all three fields must be non-null for any of them to be used.
        /// </summary>
        public string _DUserNo;
        public string _DUserName;
        public string _DUserMobile;
        /// <summary>
        /// Filled by selectuser in the order of the chosen list, so index i refers to the same
        /// recipient in all three lists; the mobile entry is empty text when the user had none.
        /// </summary>
        public List<string> _SelectUserNoList = new List<string>();
        public List<string> _SelectUserNameList = new List<string>();
        public List<string> _SelectUserMobileList = new List<string>();
        public GSM_SelectUsers()
        {
            InitializeComponent();
        }

        private void GSM_SelectUsers_Load(object sender, EventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(LoadWorkGroup));
                if (_DUserNo != null && _DUserName != null && _DUserMobile != null)
                {
                    // The check uses the whole preset string as the key, so it only prevents a
                    // repeat when a single number was preset.
                    if (listSelectItems.Items.ContainsKey(_DUserNo)) return;
                    string[] uno_ArrayData = _DUserNo.Split(';');
                    string[] uname_ArrayData = _DUserName.Split(';');
                    string[] umobile_ArrayData = _DUserMobile.Split(',');
                    for (int i = 0; i < uno_ArrayData.Length; i++)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Name = uno_ArrayData[i];
                        lvi.Text = uname_ArrayData[i];
                        lvi.ImageKey = "user";
                        // A missing mobile at this position leaves the tooltip empty; a missing
                        // name instead ends the loop through the outer catch.
                        try { lvi.ToolTipText = umobile_ArrayData[i]; }
                        catch { }
                        listSelectItems.Items.Add(lvi);
                    }
                }
            }
            catch { }
        }

        #region 加载工作组
        /// <summary>
        /// Runs on a thread-pool thread: it waits in GetWorkGroupList, builds the whole tree off
        /// the UI thread and then adds the top-level nodes through Invoke. Top-level groups are
        /// rows whose parent id is '1' or empty, ordered by SortNum.
        /// </summary>
        private void LoadWorkGroup(object obj)
        {
            try
            {
                if (!MTClass.GetWorkGroupList()) return;
                DataTable _WorkGroupTable = GSM_Plugins_Class._WorkGroupTable;
                if (_WorkGroupTable == null) return;
                Queue<TreeNode> _List = new Queue<TreeNode>();
                DataRow[] _DataRows = _WorkGroupTable.Select("PWorkGroupId = '1' Or PWorkGroupId = ''", "SortNum");
                for (int i = 0; i < _DataRows.Length; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Name = _DataRows[i]["WorkGroupId"].ToString();
                    tn.Text = _DataRows[i]["WorkGroupName"].ToString();
                    tn.ImageKey = "workgroup";
                    tn.SelectedImageKey = tn.ImageKey;
                    _List.Enqueue(tn);
                    GetWorkgroupTN(_WorkGroupTable, tn);
                }
                this.Invoke(new MyTreeViewAddTreeNodes(MyTreeViewAddTreeNodes_Fun), _List);
            }
            catch { }
        }

        /// <summary>
        /// 取得工作组TreeNode[]
        /// </summary>
        /// <param name="dt">工作组DataTable</param>
        /// <param name="Gtn">父节点</param>
        private void GetWorkgroupTN(DataTable dt, TreeNode Gtn)
        {
            try
            {
                // Single quotes in the id are doubled so the filter expression stays valid; each
                // child then recurses to add its own children, also ordered by SortNum.
                DataRow[] _DataRows = dt.Select("PWorkGroupId = '" + Gtn.Name.Replace("'", "''") + "'", "SortNum");
                for (int i = 0; i < _DataRows.Length; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Name = _DataRows[i]["WorkGroupId"].ToString();
                    tn.Text = _DataRows[i]["WorkGroupName"].ToString();
                    tn.ImageKey = "workgroup";
                    tn.SelectedImageKey = tn.ImageKey;
                    Gtn.Nodes.Add(tn);
                    GetWorkgroupTN(dt, tn);
                }
            }
            catch { }
        }

        public delegate void MyTreeViewAddTreeNodes(Queue<TreeNode> qlist);
        /// <summary>
        /// Runs on the UI thread and drains the queue in insertion order, so the roots keep their
        /// SortNum order.
        /// </summary>
        private void MyTreeViewAddTreeNodes_Fun(Queue<TreeNode> qlist)
        {
            try
            {
                TreeNode[] tnList = new TreeNode[qlist.Count];
                for (int i = 0; i < tnList.Length; i++)
                {
                    tnList[i] = qlist.Dequeue();
                }
                treeWorkGroupList.Nodes.AddRange(tnList);
            }
            catch { }
        }
        #endregion

        #region 用户列表
        private void treeWorkGroupList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // This handler runs on the UI thread, so the dialog waits while GetUserListTable
            // polls, for up to about 60 seconds; on failure the middle list is left as it was.
            if (!MTClass.GetUserListTable(e.Node.Name)) return;
            LoadUserList();
        }

        private void LoadUserList()
        {
            try
            {
                listSearchUserList.Items.Clear();
                DataTable UserListTable = GSM_Plugins_Class._UserListTable;
                if (UserListTable == null) return;
                for (int i = 0; i < UserListTable.Rows.Count; i++)
                {
                    // Items are keyed by UserNo, so a number that appears in several rows is shown
                    // once.
                    if (listSearchUserList.Items[UserListTable.Rows[i]["UserNo"].ToString()] == null)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Name = UserListTable.Rows[i]["UserNo"].ToString();
                        lvi.Text = UserListTable.Rows[i]["UserTName"].ToString();
                        lvi.SubItems.Add(UserListTable.Rows[i]["UserNo"].ToString());
                        // Without a UserMobile column the item gets no tooltip and no third
                        // column.
                        try
                        {
                            lvi.ToolTipText = UserListTable.Rows[i]["UserMobile"].ToString();
                            lvi.SubItems.Add(lvi.ToolTipText);
                        }
                        catch { }
                        lvi.ImageKey = "user";
                        listSearchUserList.Items.Add(lvi);
                    }
                }
            }
            catch { }
        }
        #endregion

        private void btn_AddAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in listSearchUserList.Items)
            {
                addtouser(lvi);
            }
        }

        private void btn_AddOne_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in listSearchUserList.SelectedItems)
            {
                addtouser(lvi);
            }
        }

        private void btn_RemoveOne_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in listSelectItems.SelectedItems)
            {
                lvi.Remove();
            }
        }

        private void btn_RemoveAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in listSelectItems.Items)
            {
                lvi.Remove();
            }
        }

        private void addtouser(ListViewItem lvi)
        {
            // Items are keyed by user number, so adding the same user twice keeps one entry. The
            // display text is the name followed by the number, so name A with number 5 shows as
            // A(5).
            if (listSelectItems.Items.ContainsKey(lvi.Name)) return;
            ListViewItem _lvi = new ListViewItem();
            _lvi.Name = lvi.Name;
            _lvi.Text = lvi.Text + "(" + lvi.SubItems[1].Text + ")";
            _lvi.ImageKey = lvi.ImageKey;
            // The mobile number travels in the tooltip, which selectuser later copies into
            // _SelectUserMobileList.
            _lvi.ToolTipText = lvi.ToolTipText;
            listSelectItems.Items.Add(_lvi);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            selectuser();
        }

        private void listSearchUserList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double-click with nothing selected throws on index 0 and is ignored.
                addtouser(listSearchUserList.SelectedItems[0]);
            }
            catch { }
        }

        private void selectuser()
        {
            try
            {
                // With nothing chosen the dialog stays open and records nothing; with more than
                // 200 it shows a warning and also stays open, so the user can trim the list.
                if (listSelectItems.Items.Count == 0) return;
                if (listSelectItems.Items.Count > 200)
                {
                    Dialog.ShowMsgBox("已超过群发上限!\n群发上限为每次200人。", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                foreach (ListViewItem lvi in listSelectItems.Items)
                {
                    _SelectUserNoList.Add(lvi.Name);
                    _SelectUserNameList.Add(lvi.Text);
                    _SelectUserMobileList.Add(lvi.ToolTipText);
                }

                // Setting DialogResult closes a modally shown form and returns OK to the caller.
                this.DialogResult = DialogResult.OK;
            }
            catch { }
        }

    }
}
