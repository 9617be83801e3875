/*
 * Builds a user's contact-group tree as nested HTML. It reads the user's friend groups from the
 * database, adds three built-in groups to the in-memory table when they are missing, and renders
 * the groups recursively into MainDiv. Database objects come from factory methods that read a
 * connection string and database type from Session. On a session's first use, these values are
 * read from Config.xml through GetConfig and stored in Session. Page errors are sent to a shared
 * error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.IO;

using MineVo;

public partial class Contact_ContactList : System.Web.UI.Page
{
    /// <summary>
    /// The error handler and tree rendering run only on the first, non-postback request, and the
    /// user is identified by the UserNo value in Request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Error += new System.EventHandler(Page_Error);

            LoadFriendGroupList(Request["UserNo"]);
        }
    }
    #region 加载分组组成panl
    private void LoadFriendGroupList(string userNo)
    {
        // The database object is created from the session's cached connection string and database
        // type.
        MineVo.MineVo MineVo = GetUserDbClass();
        //通过UserNo,直接取得所有组织，不用再通过WebService取得
        string SqlCommandStr = "Select * From UserFriendGroupList Where UserNo =@UserNo";
        // Parameter names and values are parallel arrays matched by index, so "UserNo" here binds
        // to userNo for @UserNo in the query.
        string[] GetUserNoList = new string[] { "UserNo" };
        object[] GUserValueNoList = new object[] { userNo };
        System.Data.DataTable GroupDt = MineVo.DTList(SqlCommandStr, GetUserNoList, GUserValueNoList);

        #region 查找我的好友Group在不在
        // Built-in group ids are a fixed prefix plus userNo. Only the filter literal is escaped:
        // for userNo O'Neil the filter reads 'MyFriendO''Neil', while the row added below stores
        // the raw MyFriendO'Neil.
        DataRow[] NDrs = GroupDt.Select("FriendGroupId ='MyFriend" + EscapeFilterValue(userNo) + "'");
        if (NDrs.Length == 0)
        {
            DataRow ndr = GroupDt.NewRow();
            ndr["FriendGroupId"] = "MyFriend" + userNo;
            // A parent id of "1" marks a top-level group. Sort value -1 makes the row come before
            // any group with a sort of 0 or more in the top-level ordering.
            ndr["PFriendGroupId"] = "1";
            ndr["FriendGroupName"] = "联系人";
            ndr["FriendGroupSort"] = -1;
            ndr["UserNo"] = userNo;
            GroupDt.Rows.Add(ndr);
            // AcceptChanges marks the added row as unchanged. The table is only read afterwards to
            // build the tree.
            GroupDt.AcceptChanges();
        }
        #endregion

        #region 查找我的临时联系人Group在不在
        NDrs = GroupDt.Select("FriendGroupId ='MyOtherLinkUser" + EscapeFilterValue(userNo) + "'");
        if (NDrs.Length == 0)
        {
            DataRow ndr = GroupDt.NewRow();
            ndr["FriendGroupId"] = "MyOtherLinkUser" + userNo;
            ndr["PFriendGroupId"] = "1";
            ndr["FriendGroupName"] = "临时联系人";
            // Sort value 9999 puts temporary contacts after groups with lower sort values but
            // before the blacklist, whose value is 10001.
            ndr["FriendGroupSort"] = 9999;
            ndr["UserNo"] = userNo;
            GroupDt.Rows.Add(ndr);
            GroupDt.AcceptChanges();
        }
        #endregion

        #region 查找我的黑名单Group在不在
        NDrs = GroupDt.Select("FriendGroupId ='MyBlackUser" + EscapeFilterValue(userNo) + "'");
        if (NDrs.Length == 0)
        {
            DataRow ndr = GroupDt.NewRow();
            ndr["FriendGroupId"] = "MyBlackUser" + userNo;
            ndr["PFriendGroupId"] = "1";
            ndr["FriendGroupName"] = "黑名单";
            ndr["FriendGroupSort"] = 10001;
            ndr["UserNo"] = userNo;
            GroupDt.Rows.Add(ndr);
            GroupDt.AcceptChanges();
        }
        #endregion

        #region 组成分组列表:树形

        string MakeListStr = "";
        // Only top-level rows are selected here, ordered by sort value and then by name for ties.
        // Deeper levels are handled by SetGroupList_Sub.
        DataRow[] ProlistDR = GroupDt.Select("PFriendGroupId ='1'", "FriendGroupSort,FriendGroupName");
        int m;
        for (m = 0; m < ProlistDR.Length; m++)
        {
            //找下级节点
            string subnodeList = SetGroupList_Sub(GroupDt, ProlistDR[m]["FriendGroupId"].ToString());
            string groupId = ProlistDR[m]["FriendGroupId"].ToString();
            // The id is HTML-encoded for use in attribute values.
            string idAttr = HttpUtility.HtmlEncode(groupId);
            // The onclick argument sits inside a JavaScript string inside an HTML attribute. It is
            // therefore JavaScript-escaped first and then HTML-encoded.
            string idScript = HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(groupId));
            string nameHtml = HttpUtility.HtmlEncode(ProlistDR[m]["FriendGroupName"].ToString());
            // Each group renders as a div with the group id. Inside it is a clickable header
            // calling ShowGroupUserList, then a hidden ProNode- div holding the subgroups and an
            // empty UserList- div. The ShowPoint-, ProNode- and UserList- ids all derive from the
            // group id.
            MakeListStr += "<div id = '" + idAttr + "' style='padding-left: 16px;'><div style='height:26px;color:#333333;vertical-align:middle;'  onclick=\"ShowGroupUserList('" + idScript + "');\"><img id='ShowPoint-" + idAttr + "' alt='' src='../Images/sppp.gif' width='12' height='12' style='padding-left: 4px;' />&nbsp;&nbsp;" + nameHtml + "</div><div id='ProNode-" + idAttr + "' style='display:none;'>" + subnodeList + "<div id='UserList-" + idAttr + "' style='padding-left: 16px;'></div></div></div>";
        }
        // Trailing line breaks are appended after the last group.
        MainDiv.InnerHtml = MakeListStr + "<br /><br /><br />";
        #endregion
    }

    /// <summary>
    /// Returns the markup for every group whose parent is Pid, recursing into each one. Recursion
    /// ends at a group with no children, which yields an empty string.
    /// </summary>
    private string SetGroupList_Sub(DataTable GroupDt, string Pid)
    {
        // Pid is escaped because group ids read from the database are placed inside a quoted
        // filter literal.
        DataRow[] ProlistDR = GroupDt.Select("PFriendGroupId ='" + EscapeFilterValue(Pid) + "'", "FriendGroupSort,FriendGroupName");

        string MakeListStr = "";
        for (int m = 0; m < ProlistDR.Length; m++)
        {
            string subnodeList = SetGroupList_Sub(GroupDt, ProlistDR[m]["FriendGroupId"].ToString());
            string groupId = ProlistDR[m]["FriendGroupId"].ToString();
            string idAttr = HttpUtility.HtmlEncode(groupId);
            string idScript = HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(groupId));
            string nameHtml = HttpUtility.HtmlEncode(ProlistDR[m]["FriendGroupName"].ToString());
            MakeListStr += "<div id = '" + idAttr + "' style='padding-left: 16px;'><div style='height:26px;color:#333333;vertical-align:middle;'  onclick=\"ShowGroupUserList('" + idScript + "');\"><img id='ShowPoint-" + idAttr + "' alt='' src='../Images/sppp.gif' width='12' height='12' style='padding-left: 4px;' />&nbsp;&nbsp;" + nameHtml + "</div><div id='ProNode-" + idAttr + "' style='display:none;'>" + subnodeList + "<div id='UserList-" + idAttr + "' style='padding-left: 16px;'></div></div></div>";
        }
        return MakeListStr;
    }

    /// <summary>
    /// Doubles single quotes for DataTable filter literals. A null input is returned as null.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    #endregion

    #region 取得类库

    /// <summary>
    /// Returns the ItemValue of the first Config.xml row whose ItemName matches. It returns null
    /// when the file is absent, no row matches or reading fails.
    /// </summary>
    public string GetConfig(string ItemName)
    {
        string XmlRoot = Server.MapPath("..");
        // The trailing separator is trimmed and the path is then cut at the last separator, moving
        // one folder above the mapped parent. For example, C:\a\b\ becomes C:\a.
        XmlRoot = XmlRoot.Substring(0, XmlRoot.TrimEnd(Path.DirectorySeparatorChar).LastIndexOf(Path.DirectorySeparatorChar));
        string xmlurl = Path.Combine(XmlRoot, "Config.xml");
        string IValue = null;
        if (File.Exists(xmlurl) == false)
            return IValue;
        DataTable Config_DT = new DataTable();
        try
        {
            // ReadXml infers the columns from the file, so the rows are expected to carry ItemName
            // and ItemValue.
            Config_DT.ReadXml(xmlurl);
            DataRow[] Config_DRS = Config_DT.Select("ItemName ='" + ItemName + "'");
            if (Config_DRS.Length > 0)
                IValue = Config_DRS[0]["ItemValue"].ToString();
        }
        catch { }
        Config_DT.Dispose();
        return IValue;
    }
    /// <summary>
    /// 从Session里取得，连接字符串，然后建MineVo对象
    /// </summary>
    /// <returns></returns>
    public MineVo.MineVo GetUserDbClass()
    {
        // Any exception while resolving settings or constructing the database object makes the
        // method return null.
        try
        {
            string ConnStr = null;
            // Whatever GetConfig returns, including null, is stored in Session.
            if (Session["SqlConnStr"] == null || Session["SqlConnStr"] == "")
            {  //从配置文件中取得连接
                ConnStr = GetConfig("UserDataBaseSQLConnStr");
                Session["SqlConnStr"] = ConnStr;
            }
            else
                ConnStr = Session["SqlConnStr"].ToString();
            string DataType = null;
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == "")
            {  //从配置文件中取得连接
                DataType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataType;
            }
            else
                DataType = Session["DataBaseType"].ToString();
            // With no database type configured, no database object is created.
            if (DataType == null) return null;
            DataBaseType dataBaseType;
            // Matching ignores case through ToUpper. Any value other than SQL or MYSQL falls back
            // to SQL Server.
            switch (DataType.ToUpper())
            {
                case "SQL":
                    dataBaseType = DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dataBaseType = DataBaseType.MySql;
                    break;
                default:
                    dataBaseType = DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo _DbClass = new MineVo.MineVo(ConnStr, dataBaseType);

            return _DbClass;
        }
        catch { return null; }
    }
    /// <summary>
    /// 从Session里取得，消息连接字符串，然后建MineVo对象
    /// </summary>
    /// <returns></returns>
    public MineVo.MineVo GetMsgDbClass()
    {
        // Follows the same steps as GetUserDbClass but uses the SqlMsgConnStr session key and the
        // UserMsgDataBaseSQLConnStr config item. It shares the DataBaseType session entry.
        try
        {
            string ConnStr = null;
            if (Session["SqlMsgConnStr"] == null || Session["SqlMsgConnStr"] == "")
            {  //从配置文件中取得连接
                ConnStr = GetConfig("UserMsgDataBaseSQLConnStr");
                Session["SqlMsgConnStr"] = ConnStr;
            }
            else
                ConnStr = Session["SqlMsgConnStr"].ToString();
            string DataType = null;
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == "")
            {  //从配置文件中取得连接
                DataType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataType;
            }
            else
                DataType = Session["DataBaseType"].ToString();
            if (DataType == null) return null;
            DataBaseType dataBaseType;
            switch (DataType.ToUpper())
            {
                case "SQL":
                    dataBaseType = DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dataBaseType = DataBaseType.MySql;
                    break;
                default:
                    dataBaseType = DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo _DbClass = new MineVo.MineVo(ConnStr, dataBaseType);

            return _DbClass;
        }
        catch { return null; }
    }
    /// <summary>
    /// 从Session里取得，头像连接字符串，然后建MineVo对象
    /// </summary>
    /// <returns></returns>
    public MineVo.MineVo GetUserIconDbClass()
    {
        // Follows the same steps as GetUserDbClass for the SqlUserIconConnStr key and the
        // UserIconDataBaseSQLConnStr item, again sharing DataBaseType.
        try
        {
            string ConnStr = null;
            if (Session["SqlUserIconConnStr"] == null || Session["SqlUserIconConnStr"] == "")
            {  //从配置文件中取得连接
                ConnStr = GetConfig("UserIconDataBaseSQLConnStr");
                Session["SqlUserIconConnStr"] = ConnStr;
            }
            else
                ConnStr = Session["SqlUserIconConnStr"].ToString();
            string DataType = null;
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == "")
            {  //从配置文件中取得连接
                DataType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataType;
            }
            else
                DataType = Session["DataBaseType"].ToString();
            if (DataType == null) return null;
            DataBaseType dataBaseType;
            switch (DataType.ToUpper())
            {
                case "SQL":
                    dataBaseType = DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dataBaseType = DataBaseType.MySql;
                    break;
                default:
                    dataBaseType = DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo _DbClass = new MineVo.MineVo(ConnStr, dataBaseType);

            return _DbClass;
        }
        catch { return null; }
    }

    #endregion

    /// <summary>
    /// Redirects the client to the error page one folder up. Any exception raised while redirecting
    /// is swallowed by the empty catch.
    /// </summary>
    private void Page_Error(System.Object sender, System.EventArgs e)
    {
        try
        {
            // An error occurred.
            Response.Redirect("../ErrorPage.aspx");
        }
        catch
        {
        }
    }
}
