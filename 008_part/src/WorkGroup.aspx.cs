/*
 * Renders a work group tree into MainDiv as nested HTML and provides database helpers configured
 * from a Config.xml file. On the first load, LoadWorkGroup gets a MineVo helper from
 * GetUserDbClass and reads every WorkGroup row once. It picks the top-level rows, then lets
 * SetGroupList_Sub recurse over the same DataTable to nest each group's children. The three helper
 * getters share one pattern: a connection string and a database type are read through GetConfig on
 * first use, then cached in Session.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using MineVo;

public class WorkGroup_WorkGroup : System.Web.UI.Page
{
    /// <summary>
    /// Receives the whole generated tree; LoadWorkGroup replaces its content rather than appending
    /// to it.
    /// </summary>
    protected HtmlGenericControl MainDiv;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The tree is built and the error handler attached only on the initial request, not on
        // postbacks.
        if (IsPostBack == false)
        {
            // Unhandled exceptions raised later in this request go to Page_Error, which redirects
            // to the error page.
            this.Error += new EventHandler(Page_Error);
            LoadWorkGroup();
        }
    }

    void LoadWorkGroup()
    {
        MineVo.MineVo UserDbCTRL = GetUserDbClass();

        DataTable GroupDt = null;

        try
        {
            // All groups are loaded in one query, and the tree is then assembled in memory with
            // DataTable.Select, so each node needs no further database call.
            string SqlStr = "Select WorkGroupId,PWorkGroupId,WorkGroupName,SortNum From WorkGroup";

            GroupDt = UserDbCTRL.DTList(SqlStr);

            // A null table leaves MainDiv untouched.
            if (GroupDt == null)
            {
                return;
            }

            String GroupStr = "";

            // Rows whose PWorkGroupId is '1' form the top level, ordered by SortNum and then by
            // name.
            DataRow[] drs = GroupDt.Select("PWorkGroupId ='1'", "SortNum,WorkGroupName");

            for (int i = 0; i < drs.Length; i++)
            {
                // Children are rendered first so their markup can be placed inside this group's
                // hidden ProNode container.
                string ss = SetGroupList_Sub(GroupDt, drs[i]["WorkGroupId"].ToString());
                // Each group yields an outer div whose id is the group id, then a clickable header
                // with a ShowPoint icon and the HTML-encoded name, then a hidden ProNode div
                // holding the child groups followed by an empty UserList div. For group 5 named
                // A&B, the ids are 5, ShowPoint-5, ProNode-5 and UserList-5, and the name is
                // written as A&amp;B.
                GroupStr += "<div id = '" + drs[i]["WorkGroupId"].ToString() + "' style='padding-left: 16px;'>"
                                + "<div style='height:26px;color:#333333;vertical-align:middle;'  onclick=\"ShowGroupUserList('" + drs[i]["WorkGroupId"].ToString() + "');\">"
                                + "<img id='ShowPoint-" + drs[i]["WorkGroupId"].ToString() + "' alt='' src='../Images/sppp.gif' width='12' height='12' style='padding-left: 4px;' />&nbsp;&nbsp;" + Server.HtmlEncode(drs[i]["WorkGroupName"].ToString())
                                + "</div>"
                                + "<div id='ProNode-" + drs[i]["WorkGroupId"].ToString() + "' style='display:none;'>"
                                + ss
                                + "<div id='UserList-" + drs[i]["WorkGroupId"].ToString() + "' style='padding-left: 16px;'>"
                                + "</div>"
                                + "</div>"
                                + "</div>";
            }

            // Trailing line breaks add space below the last group.
            this.MainDiv.InnerHtml = GroupStr + "<br /><br /><br />";
        }
        catch (System.Exception ex)
        {
        }
    }

    //子结点的节点
    string SetGroupList_Sub(DataTable GroupDt, string Pid)
    {
        // Selects the direct children of Pid with the same ordering as the top level; an empty
        // result ends the recursion and returns an empty string, so a leaf group gets an empty
        // nested section.
        DataRow[] drs = GroupDt.Select("PWorkGroupId ='" + Pid + "'", "SortNum,WorkGroupName");
        string SubGroupStr = "";
        for (int j = 0; j < drs.Length; j++)
        {
            string ss = SetGroupList_Sub(GroupDt, drs[j]["WorkGroupId"].ToString());
            // The markup matches the top-level layout, so every depth uses the same id scheme, and
            // each level sits a further 16px in through its padding-left.
            SubGroupStr += "<div id = '" + drs[j]["WorkGroupId"].ToString() + "' style='padding-left: 16px;'>"
                                + "<div style='height:26px;color:#333333;vertical-align:middle;'  onclick=\"ShowGroupUserList('" + drs[j]["WorkGroupId"].ToString() + "');\">"
                                + "<img id='ShowPoint-" + drs[j]["WorkGroupId"].ToString() + "' alt='' src='../Images/sppp.gif' width='12' height='12' style='padding-left: 4px;' />&nbsp;&nbsp;" + Server.HtmlEncode(drs[j]["WorkGroupName"].ToString())
                                + "</div>"
                                + "<div id='ProNode-" + drs[j]["WorkGroupId"].ToString() + "' style='display:none;'>"
                                + ss
                                + "<div id='UserList-" + drs[j]["WorkGroupId"].ToString() + "' style='padding-left: 16px;'>"
                                + "</div>"
                                + "</div>"
                                + "</div>";
        }

        return SubGroupStr;
    }


    public string GetConfig(string ItemName)
    {
        // MapPath("..") gives the physical folder above the page, for example D:\web\app\.
        // Trimming the trailing separator and cutting at the last one yields D:\web, so Config.xml
        // is looked for one level above that folder.
        string MainDir = Server.MapPath("..");
        MainDir = MainDir.Substring(0, MainDir.TrimEnd(Path.DirectorySeparatorChar).LastIndexOf(Path.DirectorySeparatorChar));

        string ConfigFile = Path.Combine(MainDir, "Config.xml");
        string ResultStr = null;

        // A missing file returns null, the same result as an item that is absent.
        if (System.IO.File.Exists(ConfigFile) == false)
        {
            return null;
        }
        DataTable ConfigDt = new DataTable();
        try
        {
            // The XML must load as a table with ItemName and ItemValue columns; a read failure or
            // a missing column is swallowed, and the method then returns null.
            ConfigDt.ReadXml(ConfigFile);
            // Single quotes are doubled so the name stays one literal inside the Select filter:
            // a'b becomes a''b.
            string SafeItemName = ItemName == null ? null : ItemName.Replace("'", "''");
            DataRow[] dr = ConfigDt.Select("ItemName ='" + SafeItemName + "'");
            if (dr.Length > 0)
            {
                // When an item name repeats, only the first match is used.
                ResultStr = dr[0]["ItemValue"].ToString();
            }
        }
        catch
        {
        }

        ConfigDt.Dispose();
        return ResultStr;
    }

    //连接组织架构库
    public MineVo.MineVo GetUserDbClass()
    {
        try
        {
            string SqlConnStr = null;

            // The connection string is read from Config.xml once and cached in Session; a null
            // result is cached too.
            if (Session["SqlConnStr"] == null || Session["SqlConnStr"] == (object)"")
            {
                SqlConnStr = GetConfig("UserDataBaseSQLConnStr");
                Session["SqlConnStr"] = SqlConnStr;
            }
            else
            {
                SqlConnStr = Session["SqlConnStr"].ToString();
            }

            string DataBaseType = null;
            // All three helpers use this one session key, so whichever helper runs first loads the
            // type for the others.
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == (object)"")
            {
                DataBaseType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataBaseType;
            }
            else
            {
                DataBaseType = Session["DataBaseType"].ToString();
            }

            // Without a configured type, no helper is built and callers receive null.
            if (DataBaseType == null)
            {
                return null;
            }

            MineVo.DataBaseType DbType;

            // Matching ignores case: 'sql' selects SQL Server, 'mysql' selects MySql, and any
            // other value also falls back to SQL Server.
            switch (DataBaseType.ToUpper())
            {
                case "SQL":
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    DbType = MineVo.DataBaseType.MySql;
                    break;
                default:
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
            }
            // The helper is created with the connection string as cached, even if that is null;
            // any exception here or above results in a null return.
            MineVo.MineVo SqlHelper = new MineVo.MineVo(SqlConnStr, DbType);

            return SqlHelper;
        }
        catch
        {

        }

        return null;
    }


    //连接聊天库
    public MineVo.MineVo GetMsgDbClass()
    {
        try
        {
            string SqlConnStr = null;

            // Same flow as GetUserDbClass, but with its own connection string cached under
            // SqlMsgConnStr and read from the UserMsgDataBaseSQLConnStr item.
            if (Session["SqlMsgConnStr"] == null || Session["SqlMsgConnStr"] == (object)"")
            {
                SqlConnStr = GetConfig("UserMsgDataBaseSQLConnStr");
                Session["SqlMsgConnStr"] = SqlConnStr;
            }
            else
            {
                SqlConnStr = Session["SqlMsgConnStr"].ToString();
            }

            string DataBaseType = null;
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == (object)"")
            {
                DataBaseType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataBaseType;
            }
            else
            {
                DataBaseType = Session["DataBaseType"].ToString();
            }

            if (DataBaseType == null)
            {
                return null;
            }

            MineVo.DataBaseType DbType;

            switch (DataBaseType.ToUpper())
            {
                case "SQL":
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    DbType = MineVo.DataBaseType.MySql;
                    break;
                default:
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo SqlHelper = new MineVo.MineVo(SqlConnStr, DbType);

            return SqlHelper;
        }
        catch
        {

        }

        return null;
    }

    //连接头像
    public MineVo.MineVo GetUserIconDbClass()
    {
        try
        {
            string SqlConnStr = null;

            // Same flow again, using the SqlUserIconConnStr session key and the
            // UserIconDataBaseSQLConnStr item.
            if (Session["SqlUserIconConnStr"] == null || Session["SqlUserIconConnStr"] == (object)"")
            {
                SqlConnStr = GetConfig("UserIconDataBaseSQLConnStr");
                Session["SqlUserIconConnStr"] = SqlConnStr;
            }
            else
            {
                SqlConnStr = Session["SqlUserIconConnStr"].ToString();
            }

            string DataBaseType = null;
            if (Session["DataBaseType"] == null || Session["DataBaseType"] == (object)"")
            {
                DataBaseType = GetConfig("DataBaseType");
                Session["DataBaseType"] = DataBaseType;
            }
            else
            {
                DataBaseType = Session["DataBaseType"].ToString();
            }

            if (DataBaseType == null)
            {
                return null;
            }

            MineVo.DataBaseType DbType;

            switch (DataBaseType.ToUpper())
            {
                case "SQL":
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    DbType = MineVo.DataBaseType.MySql;
                    break;
                default:
                    DbType = MineVo.DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo SqlHelper = new MineVo.MineVo(SqlConnStr, DbType);

            return SqlHelper;
        }
        catch
        {

        }

        return null;
    }

    void Page_Error(object sender, EventArgs e)
    {
        try
        {
            // The error page path is relative to this page's folder; an exception thrown by the
            // redirect is swallowed here.
            Response.Redirect("../ErrorPage.aspx");
        }
        catch { }
    }
}
