/*
 * Builds a searchable copy of the contact tree and shows the matches in a one-column list.
 * LoadUserList flattens MT.TreeFriendList into UserDtList, and it must run before SearchUser can
 * find any local contacts. SearchUser starts a worker that filters that table, then asks the
 * server, drops users already found, and hands one ordered queue back to the UI thread, which
 * replaces the list contents. Picking a row with Return or a double-click stores the user's
 * number, name and status code in the _Select fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace SelnoRex
{
    public partial class FindFriendPanel : UserControl
    {
        /// <summary>
        /// One row per user leaf of the tree. All columns are untyped, so UserOnline holds the
        /// status code as text, for example "1".
        /// </summary>
        public DataTable UserDtList;
        private object lockobjs = new object();
        /// <summary>
        /// Counts only the local table matches from the latest search; users added from the server
        /// are not included.
        /// </summary>
        public int SearchUserCount = 0;
        public string _SelectUserNo;
        public string _SelectUserTName;
        public string _SelectUserOnline;
        public MainHome MT;
        /// <summary>
        /// Holds the last search worker so a new search can abort it before starting another.
        /// </summary>
        private Thread SearchUserThread;

        public FindFriendPanel()
        {
            InitializeComponent();
        }

        public void LoadUserList()
        {
            try
            {
                // The table and the column width are set up only on the first call; later calls
                // reuse the table and just clear its rows.
                if (UserDtList == null)
                {
                    try
                    {
                        list_UserList.Columns[0].Width = this.Width - 30;
                    }
                    catch
                    { }
                    UserDtList = new DataTable("UserDt");
                    UserDtList.Columns.Add("UserNo");
                    UserDtList.Columns.Add("UserTName");
                    UserDtList.Columns.Add("UserShowName");
                    UserDtList.Columns.Add("UserPLName");
                    UserDtList.Columns.Add("UserImageKey");
                    UserDtList.Columns.Add("UserOnline");
                    UserDtList.Columns.Add("UserMobile");
                }
                list_UserList.SmallImageList = MT.UsFaceSmallList;
                UserDtList.Rows.Clear();
                // Only top-level groups that have children are walked; an empty group adds
                // nothing.
                foreach (TreeNode node in MT.TreeFriendList.Nodes)
                {
                    if (node.Nodes.Count > 0)
                    {
                        addnode(node);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the tree recursively: a node with children is descended into, and only leaves are
        /// recorded. A leaf is kept only if it is a user node and its Name is not the signed-in
        /// user's number. Every child is cast to CysabexUserTreeNode, so any other node type
        /// throws, and the catch ends the loop for the rest of that group.
        /// </summary>
        private void addnode(TreeNode Gnd)
        {
            try
            {
                foreach (CysabexUserTreeNode item in Gnd.Nodes)
                {
                    if (item.Nodes.Count > 0)
                    {
                        addnode(item);
                    }
                    else
                    {
                        if (item.Name != ClientStaticDataClass.UserNo)
                        {
                            if (item._TreeType == CysabexUserTreeTools.CysabexUserTreeNodeType.UserNode)
                            {
                                string Mobile = "";
                                try
                                {
                                    // Reads Rows[0] without a count check, so empty local data
                                    // throws into the inner catch and leaves Mobile empty, while
                                    // the user is still added.
                                    DataTable dtLocalUser = MT.GetUserLocalData(item._UserNo);
                                    if (dtLocalUser != null)
                                    {
                                        Mobile = dtLocalUser.Rows[0]["UserMobile"].ToString();
                                        dtLocalUser.Dispose();
                                    }
                                }
                                catch
                                {
                                }
                                DataRow drNewUser = UserDtList.NewRow();
                                drNewUser["UserNo"] = item._UserNo;
                                drNewUser["UserTName"] = item._UserTName;
                                drNewUser["UserShowName"] = item.Text;
                                // This column is built from both the real name and the shown text
                                // so the search can match either one through GetChineseCode.
                                drNewUser["UserPLName"] = CysabexStudioClass.CysabexTools.GetChineseCode(item._UserTName) + CysabexStudioClass.CysabexTools.GetChineseCode(item.Text);
                                drNewUser["UserImageKey"] = item.ImageKey;
                                // The status is stored as its integer code, which becomes the list
                                // item's ToolTipText and later _SelectUserOnline.
                                drNewUser["UserOnline"] = (int)item._UserOnline;
                                drNewUser["UserMobile"] = Mobile;
                                UserDtList.Rows.Add(drNewUser);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void SearchUser(string userno)
        {
            try
            {
                // A null or empty text returns before any running search is touched, so the
                // current results stay.
                if (userno == null)
                {
                    return;
                }
                if (userno == "")
                {
                    return;
                }
                if (SearchUserThread != null)
                {
                    // Any earlier worker is stopped even when the length check below then rejects
                    // the text, so an over-long query ends the running search without starting a
                    // new one.
                    SearchUserThread.Abort();
                }
                if (userno.Length > 50)
                {
                    return;
                }
                SearchUserThread = new Thread(SearchUser_Fun);
                // The worker reads the search text from its own thread Name, because
                // SearchUser_Fun takes no parameter.
                SearchUserThread.Name = userno;
                SearchUserThread.IsBackground = true;
                SearchUserThread.Start();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Prepares text for a quoted equality test in a DataTable filter by doubling single
        /// quotes, so O'Neil becomes O''Neil and cannot close the literal early.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Prepares text for a LIKE pattern. The characters [ ] * % are wrapped in brackets so they
        /// match literally instead of acting as wildcards, and single quotes are doubled. For
        /// example, a%b' becomes a[%]b''.
        /// </summary>
        internal static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs on the worker thread in two steps that feed one queue. First come the local
        /// matches, sorted by UserTName. Then come the server results in the order the server
        /// returns them, skipping any UserNo already in lvi_check_list. The queue is only shown
        /// through Invoke at the end, so the list changes once per search.
        /// </summary>
        private void SearchUser_Fun()
        {
            string SearchText = null;
            Queue<ListViewItem> lvi_temp_list = new Queue<ListViewItem>();
            List<string> lvi_check_list = new List<string>();
            try
            {
                SearchText = Thread.CurrentThread.Name;
                if (UserDtList != null)
                {
                    if (UserDtList.Rows.Count > 0)
                    {
                        string LikeText = EscapeLikeValue(SearchText);
                        string EqualText = EscapeFilterValue(SearchText);
                        // Number, name, code column and mobile match anywhere as substrings, but
                        // the shown name must match exactly. So typing 10 finds user 1001 through
                        // UserNo, while part of a display name alone finds nothing.
                        DataRow[] search_rows = UserDtList.Select("UserNo Like '%" + LikeText + "%' " +
                            "Or UserTName Like '%" + LikeText + "%' " +
                            "Or UserPLName Like '%" + LikeText + "%' " +
                            "Or UserShowName ='" + EqualText + "' " +
                            "Or UserMobile Like '%" + LikeText + "%'", "UserTName");
                        SearchUserCount = search_rows.Length;
                        foreach (DataRow dr in search_rows)
                        {
                            ListViewItem lvi_temp = new ListViewItem();
                            lvi_temp.Name = dr["UserNo"].ToString();
                            lvi_temp.Text = dr["UserShowName"].ToString();
                            lvi_temp.ImageKey = dr["UserImageKey"].ToString();
                            lvi_temp.ToolTipText = dr["UserOnline"].ToString();
                            lvi_temp_list.Enqueue(lvi_temp);
                            lvi_check_list.Add(lvi_temp.Name);
                        }
                    }
                }
            }
            catch
            {
            }

            // SearchText stays null only if the first step threw before reading the thread name,
            // and then the server is not queried.
            if (SearchText == null) { return; }
            try
            {
                DataTable SearchUserData = ClientServerDataClass.ClientSearchUserList(SearchText);
                if (SearchUserData != null)
                {
                    for (int i = 0; i < SearchUserData.Rows.Count; i++)
                    {
                        // Removes duplicates by user number, so someone found both locally and on
                        // the server appears once, with the local display name and image.
                        if (!lvi_check_list.Contains(SearchUserData.Rows[i]["UserNo"].ToString()))
                        {
                            ListViewItem lvi_temp = new ListViewItem();
                            lvi_temp.Name = SearchUserData.Rows[i]["UserNo"].ToString();
                            // Server rows show UserTName, while local rows show the tree's display
                            // text.
                            lvi_temp.Text = SearchUserData.Rows[i]["UserTName"].ToString();
                            int UserOnline = 0;
                            try
                            {
                                // A missing or non-numeric status falls back to 0 and gets the
                                // same image key as codes 3 and unknown values.
                                UserOnline = int.Parse(SearchUserData.Rows[i]["UserOnline"].ToString());
                            }
                            catch
                            {
                            }
                            switch (UserOnline)
                            {
                                case 0:
                                    lvi_temp.ImageKey = "下线";
                                    break;
                                case 1:
                                    lvi_temp.ImageKey = "在线";
                                    break;
                                case 2:
                                    lvi_temp.ImageKey = "正忙";
                                    break;
                                case 3:
                                    lvi_temp.ImageKey = "下线";
                                    break;
                                case 4:
                                    lvi_temp.ImageKey = "Web";
                                    break;
                                case 5:
                                    lvi_temp.ImageKey = "手机";
                                    break;
                                default:
                                    lvi_temp.ImageKey = "下线";
                                    break;
                            }

                            // The numeric code is kept in the tooltip text for both sources, so a
                            // selection reads the status the same way wherever the row came from.
                            lvi_temp.ToolTipText = UserOnline.ToString();
                            lvi_temp_list.Enqueue(lvi_temp);
                            lvi_check_list.Add(lvi_temp.Name);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // Marshals the queue to the UI thread; if the control is already gone, Invoke
                // throws and the results are discarded.
                this.Invoke(
                   new addListViewItemTo(addListViewItemTo_Fun),
                   new object[] { lvi_temp_list });
            }
            catch
            { }

        }
        private delegate void addListViewItemTo(Queue<ListViewItem> lvi_temp_list);
        private void addListViewItemTo_Fun(Queue<ListViewItem> lvi_temp_list)
        {
            try
            {
                lock (lockobjs)
                {
                    // Replaces the whole list in one AddRange call instead of merging. Dequeuing
                    // keeps the queue order, so local matches stay above server ones.
                    list_UserList.Items.Clear();
                    ListViewItem[] lvi_temp_array = new ListViewItem[lvi_temp_list.Count];
                    for (int k = 0; k < lvi_temp_array.Length; k++)
                    {
                        lvi_temp_array[k] = lvi_temp_list.Dequeue();
                    }
                    list_UserList.Items.AddRange(lvi_temp_array);
                }
            }
            catch
            {
            }
        }

        private void list_UserList_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the only column 30 pixels narrower than the panel, the same width
                // LoadUserList sets on its first call.
                list_UserList.Columns[0].Width = this.Width - 30;
            }
            catch
            {
            }
        }

        private void list_UserList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    // Return and double-click record the same selection: number, shown text and
                    // status code from the tooltip. They also copy the number into the panel's
                    // Text. With nothing selected, the earlier selection is kept.
                    case Keys.Return:
                        if (list_UserList.SelectedItems.Count == 0)
                        {
                            return;
                        }
                        _SelectUserNo = list_UserList.SelectedItems[0].Name;
                        _SelectUserTName = list_UserList.SelectedItems[0].Text;
                        _SelectUserOnline = list_UserList.SelectedItems[0].ToolTipText;
                        this.Text = list_UserList.SelectedItems[0].Name;
                        break;
                    case Keys.Escape:
                        // Escape does not change the selection here and passes control back to MT.
                        MT.drpSearchUserNo_SetSpace();
                        break;
                }
            }
            catch
            {
            }

        }

        private void list_UserList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (list_UserList.SelectedItems.Count == 0)
                {
                    return;
                }
                _SelectUserNo = list_UserList.SelectedItems[0].Name;
                _SelectUserTName = list_UserList.SelectedItems[0].Text;
                _SelectUserOnline = list_UserList.SelectedItems[0].ToolTipText;
                this.Text = list_UserList.SelectedItems[0].Name;
            }
            catch
            {
            }
        }
    }
}
