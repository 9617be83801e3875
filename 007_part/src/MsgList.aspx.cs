/*
 * Builds the message page's list of senders for the user named by the UserNo request value. It
 * adds one HTML item per distinct sender of pending messages, each with a count badge. It then
 * folds in pending file transfers, either raising the badge of an existing item or adding a new
 * item with count 1. Both passes append to MsgUserList.InnerHtml, and the file pass finds and
 * edits items by parsing the ids and markup that GetUserItemHtml writes, so the two must run in
 * that order and agree on that markup. Database handles come from GetMsgDbClass and
 * GetUserDbClass, which read settings from Config.xml through GetConfig and cache them in session
 * state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MineVo;
using System.Text;
using System.IO;

public partial class Msg_MsgList : System.Web.UI.Page
{
    /// <summary>
    /// Set from the request only on the first, non-postback load; both list builders use it as the
    /// receiving user's id.
    /// </summary>
    private string userNo;
    protected void Page_Load(object sender, EventArgs e)
    {
        // All list building and the Page_Error hookup happen only on the initial request, so on
        // postbacks nothing is rebuilt and the handler is not attached.
        if (!IsPostBack)
        {
            this.Error += new EventHandler(Page_Error);
            userNo = Request["UserNo"];
            // Message senders must be rendered before file senders, because LoadOutLineFileList
            // looks for existing items in the markup this call builds.
            LoadMsgList();
            LoadOutLineFileList();
            // Once the page has loaded in the browser, the client function LoadLastMsgUserList is
            // called.
            ClientScript.RegisterStartupScript(this.GetType(), "SelnoRex", "<script>LoadLastMsgUserList();</script>");
        }
    }   

    /// <summary>
    /// 加载留言列表
    /// </summary>
    #region 加载留言列表
    private void LoadMsgList()
    {
        // DISTINCT gives one row per sender, so each sender gets a single item whose count comes
        // from GetMsgCount.
        const string sqlcmd = "SELECT DISTINCT Sender FROM MsgTempTable WHERE UserNo =@UserNo";
        string[] strname = new string[] { "UserNo" };
        object[] objvalue = new object[] { userNo };
        DataTable sender;
        MineVo.MineVo mdb = GetMsgDbClass(), udb;
        sender = mdb.DTList(sqlcmd, strname, objvalue);
        // A null table ends here with no items; an empty one simply skips the loop.
        if (sender == null) return;
        udb = GetUserDbClass();
        string imagepath = "../UserIcon/SelnoRex-User-None-Icon.gif";    

        for (int i = 0; i < sender.Rows.Count; i++)
        {
            string userno = sender.Rows[i]["Sender"].ToString();
            string showname;
            string detail = "";
            // The left join keeps the user's row even when the sender is not in the viewer's
            // friend list; FriendRemarkName is then DBNull, whose text is empty, so the name
            // choice below treats it like a blank remark.
            string sqlstr = "SELECT UserList.UserNo,UserList.UserTName,T1.FriendRemarkName,T1.FriendId,UserList.UserDetail  FROM Userlist LEFT OUTER JOIN (SELECT UserFriendList.FriendRemarkName, UserFriendList.FriendId FROM UserFriendList WHERE UserFriendList.UserNo = @UserNo1) T1 ON T1.FriendId = Userlist.UserNo WHERE Userlist.UserNo = @UserNo2";
            string[] names = new string[] { "UserNo1", "UserNo2" };
            object[] values = new object[] { userNo, userno };
            DataTable userinfo = udb.DTList(sqlstr, names, values);
            // Display name falls back to the raw sender id when the lookup fails or finds no user;
            // otherwise a non-empty friend remark wins over UserTName, e.g. remark "Team lead" is
            // shown instead of the real name.
            if (userinfo == null) showname = userno;
            else if (userinfo.Rows.Count == 0)
            {
                showname = userno;
                userinfo.Dispose();
            }
            else
            {
                if (userinfo.Rows[0]["FriendRemarkName"].ToString() == "") showname = userinfo.Rows[0]["UserTName"].ToString();
                else showname = userinfo.Rows[0]["FriendRemarkName"].ToString();
                detail = userinfo.Rows[0]["UserDetail"].ToString();
                userinfo.Dispose();
            }
            // Each sender's count is a separate query against the message database, reusing mdb.
            int count = GetMsgCount(mdb, userNo, userno);

            MsgUserList.InnerHtml += GetUserItemHtml(imagepath, userno, showname, detail, count.ToString());
        }
    }
    


    /// <summary>
    /// Builds one clickable list item for a sender. The ids suffixed with userno (item div, icon,
    /// name, detail, badge table and msg_count_ div) identify the item later; LoadOutLineFileList
    /// depends on the exact text SelnoRexUserItem-&lt;userno&gt; followed by a double quote, and on
    /// msg_count_&lt;userno&gt;'&gt; followed directly by the count and a "&lt;".
    /// </summary>
    private string GetUserItemHtml(string imagepath, string userno, string showname, string detail ,string msgcount)
    {
        StringBuilder myhtml = new StringBuilder();
        // showname is JavaScript-string-encoded for the quoted OpenUserMsg argument and then
        // attribute-encoded because the call sits inside a double-quoted onclick; userno is
        // inserted as is.
        myhtml.Append("<div id = \"SelnoRexUserItem-" + userno + "\" class ='MsgListDivPro' onclick=\"OpenUserMsg('"
            +userno+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(showname))+"');\">");

        myhtml.Append("<table width=\"100%\" height=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");

        myhtml.Append("<tr>");
        myhtml.Append("<td style=\"width:48px;height:48px; \" align=\"center\"><img id = 'userIcon-" + userno
			+ "' style='border:1px #e0e1e3 solid;background-color:#FFFFFF' src=\"" + imagepath 
			+ "\" width=\"32\" height=\"32\"></td>");

        // Display text is HTML-encoded here, unlike the ids, which carry userno unchanged.
        myhtml.Append("<td style='color:#4f5152;'><span id ='UserInfo-UserName-"+userno+"'>"+HttpUtility.HtmlEncode(showname)+"</span><br><span class = 'UserDetail' id ='UserInfo-UserDetail-" + userno + "'>"
            + HttpUtility.HtmlEncode(detail) + "&nbsp;</span></td>");
        myhtml.Append("<td align='right'>");
        myhtml.Append(" <table id ='MsgCount-" + userno + "' style='height:16px;visibility:visible' border='0' cellspacing='0' cellpadding='0'>");
		myhtml.Append(" <tr style='height:16px; '>");
		// The badge is three cells, left edge, middle holding the count and right edge, each drawn
		// with a background image.
		myhtml.Append(" <td style='width:5px; background-image:url(../Images/y1.gif);background-size:5px 16px;'></td>");
		myhtml.Append(" <td style='width:5px; height:16px; background-image:url(../Images/y2.gif);background-size:40px 16px; font-size:10px; color:#FFFFFF;' align='center'>");
        // Keep the count immediately between "'>" and "</div>": the file pass parses and replaces
        // exactly that text.
        myhtml.Append(" <div style='margin-top:2px;width:100%;text-align:right;' id ='msg_count_" + userno + "'>"
            + msgcount + "</div>");
		myhtml.Append(" </td>");
		myhtml.Append(" <td style='width:6px; background-image:url(../Images/y3.gif);background-size:6px 16px'></td>");
		myhtml.Append(" </tr>");
        myhtml.Append(" </table>");
        
        myhtml.Append("</td>");

        myhtml.Append("<td style='width:4px;'></td>");
        myhtml.Append("</tr>");

        myhtml.Append("</table>");
        myhtml.Append("</div>");
        return myhtml.ToString();
    }

    /// <summary>
    /// 得到需要接受的消息数
    /// </summary>
    /// <param name="DbClass">数据类</param>
    /// <param name="userno">接收消息用户的id</param>
    /// <param name="sender">发送消息用户类</param>
    /// <returns></returns>
    public int GetMsgCount(MineVo.MineVo DbClass, string userno, string sender)
    {
        // Stays 0 when the query returns no rows or anything throws, including a null table from
        // DTList or a non-numeric value, since the catch is empty.
        int result = 0;
        try
        {
            string[] str ={ "UserNo", "Sender" };
            object[] ov = { userno, sender };
            DataTable dt = DbClass.DTList("Select count(msgid) From MsgTempTable Where UserNo=@UserNo And Sender=@Sender", str, ov);

            if (dt.Rows.Count > 0)
            {
                // COUNT returns one row with one column; its text is parsed, e.g. "3" gives 3.
                result = System.Int32.Parse(dt.Rows[0][0].ToString());
            }
            dt.Dispose();
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// /取留言详细
    /// </summary>
    /// <param name="DbClass">数据库操作类</param>
    public object ClientGetMsgDetail(MineVo.MineVo DbClass, string CmdId)
    {
        // Reads the message body and then deletes the row, so a message can be fetched only once;
        // a null table, no columns or no rows return null without deleting, and any exception also
        // yields null, even one thrown by the delete after the body was read.
        try
        {
            string sqlstr = "Select MsgId,UserNo,MsgDetail From MsgTempTable Where MsgId =@MsgId";
            string[] str ={ "MsgId" };

            object[] ov = { CmdId };
            DataTable dt = DbClass.DTList(sqlstr, str, ov);
            if (dt == null) return null;
            if (dt.Columns.Count == 0)
            {
                dt.Dispose();
                return null;
            }
            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return null;
            }
            object tmsg = dt.Rows[0]["MsgDetail"];
            dt.Dispose();

            sqlstr = "Delete From MsgTempTable Where MsgId =@MsgId";
            // The parameter arrays are reused for the delete with the same MsgId value.
            str[0] = "MsgId";
            ov[0] = CmdId;
            DbClass.ModifyDataBase(sqlstr, str, ov);
            return tmsg;
        }
        catch (Exception)
        {
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 加载用户发送过来的文件
    /// </summary>
    #region 加载用户的文件消息列表
    private void LoadOutLineFileList()
    {
        // Only files with SendFileState 0 are listed, ordered by send time then sender, so counts
        // accumulate in that order.
        string sqlstr = "Select * From SendFileTempTable Where UserNo =@UserNo And SendFileState = 0 Order By SendedTime,FromUserNo";
        string[] str = { "UserNo" };
        object[] ov = { userNo };
        MineVo.MineVo mdb = GetMsgDbClass(), udb;
        DataTable fileinfo = mdb.DTList(sqlstr, str, ov);

        if (fileinfo == null) return;
        // An empty result returns before GetUserDbClass is called.
        if (fileinfo.Rows.Count == 0) { fileinfo.Dispose(); return; }
        udb = GetUserDbClass();
        string imagepath = "../UserIcon/SelnoRex-User-None-Icon.gif";
        for (int i = 0; i < fileinfo.Rows.Count; i++)
        {
            string userno = fileinfo.Rows[i]["FromUserNo"].ToString() ;
            // A sender already has an item when its div id text is found, whether from the message
            // pass or an earlier file in this loop; its badge is then incremented instead of
            // adding a second item.
            if (MsgUserList.InnerHtml.IndexOf("SelnoRexUserItem-" + userno + "\"") != -1)
            {
                // Trace for sender 42 with markup ...msg_count_42'>3</div>...: countinfo becomes
                // msg_count_42'>3<, misscount becomes "3", and Replace writes msg_count_42'>4<.
                // The badge text must parse as an integer or int.Parse throws.
                string  countinfo = MsgUserList.InnerHtml.Substring(MsgUserList.InnerHtml.IndexOf("msg_count_" + userno + "'>"));
                countinfo = countinfo.Substring(0, countinfo.IndexOf("<") + 1);
                string misscount = countinfo.Substring(countinfo.IndexOf(">") + 1);
                misscount = misscount.Substring(0, misscount.IndexOf("<"));
                MsgUserList.InnerHtml = MsgUserList.InnerHtml.Replace(countinfo, "msg_count_" + userno + "'>"+(int.Parse(misscount) + 1).ToString()+"<");
                continue;
            }
            // Same name lookup and fallback as in LoadMsgList.
            string sqlstr2 = "SELECT UserList.UserNo,UserList.UserTName,T1.FriendRemarkName,T1.FriendId,UserList.UserDetail  FROM Userlist LEFT OUTER JOIN (SELECT UserFriendList.FriendRemarkName, UserFriendList.FriendId FROM UserFriendList WHERE UserFriendList.UserNo = @UserNo1) T1 ON T1.FriendId = Userlist.UserNo WHERE Userlist.UserNo = @UserNo2";
            string[] str2 = {"UserNo1","UserNo2"};
            object[] ov2 = {userNo,userno};
            string showname;
            string detail = "";
            DataTable userinfo = udb.DTList(sqlstr2, str2, ov2);
            if (userinfo == null) showname = userno;
            else if (userinfo.Rows.Count == 0)
            {
                showname = userno;
                userinfo.Dispose();
            }
            else
            {
                if (userinfo.Rows[0]["FriendRemarkName"].ToString() == "") showname = userinfo.Rows[0]["UserTName"].ToString();
                else showname = userinfo.Rows[0]["FriendRemarkName"].ToString();
                detail = userinfo.Rows[0]["UserDetail"].ToString();
                userinfo.Dispose(); 
            }
            // A new item starts at 1 for this file; later files from the same sender raise it
            // through the branch above.
            MsgUserList.InnerHtml += GetUserItemHtml(imagepath, userno, showname, detail, "1");
        }
    }
    #endregion

    /// <summary>
    /// 得到客户端配置信息
    /// </summary>
    /// <param name="ItemName">配置项名称</param>
    /// <returns>配置项值</returns>
    #region 得到客户端配置信息
    public string GetConfig(string ItemName)
    {
        // MapPath("..") is trimmed of a trailing separator and cut at its last separator, so
        // Config.xml is read from the folder one level above that path, e.g. C:\web\app\ becomes
        // C:\web.
        string temppath = Server.MapPath("..");
        temppath = temppath.Substring(0, temppath.TrimEnd(Path.DirectorySeparatorChar).LastIndexOf(Path.DirectorySeparatorChar));
        string configpath = Path.Combine(temppath, "Config.xml");
        string result = null;
        // Returns null when the file is missing, no row has the given ItemName, or reading or
        // filtering throws.
        if (!File.Exists(configpath)) return null;
        DataTable fs = new DataTable();
        try
        {
            fs.ReadXml(configpath);
            // The XML is loaded into a table expected to have ItemName and ItemValue columns; the
            // first matching row wins.
            DataRow[] dr = fs.Select("ItemName ='" + ItemName + "'");

            if (dr.Length > 0)
                result = dr[0]["ItemValue"].ToString();
        }
        catch
        {
        }
        fs.Dispose();
        return result;
    }

    /// <summary>
    /// 得到消息服务用户数据库类
    /// </summary>
    /// <returns>如果连接失败则返回null,反之则返回数据库操作类</returns>
    public MineVo.MineVo GetUserDbClass()
    {
        DataBaseType dbt;
        try
        {
            string userdbconnstr = null;
            // Connection string and database type are cached in session on first use, so later
            // calls skip reading Config.xml; the DataBaseType key is shared by all three
            // database-handle methods.
            if ((Session["SqlConnStr"] == null) || (Session["SqlConnStr"] == ""))
            {
                userdbconnstr = GetConfig("UserDataBaseSQLConnStr");
                Session["SqlConnStr"] = userdbconnstr;
            }
            else userdbconnstr = Session["SqlConnStr"].ToString();

            string userdbtype = null;
            if ((Session["DataBaseType"] == null) || (Session["DataBaseType"] == ""))
            {
                userdbtype = GetConfig("DataBaseType");
                Session["DataBaseType"] = userdbtype;
            }
            else userdbtype = Session["DataBaseType"].ToString();
            // Without a configured type no handle is made and null is returned.
            if(userdbtype == null) return null;

            // Matching ignores case: "mysql" selects MySql, while "SQL" and any other value select
            // SQLServer.
            switch (userdbtype.ToUpper())
            {
                case "SQL":
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dbt = MineVo.DataBaseType.MySql;
                    break;
                default:
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo userdb = new MineVo.MineVo(userdbconnstr, dbt);
            return userdb;
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// 得到留言服务数据库类
    /// </summary>
    /// <returns>如果连接失败则返回null,反之则返回数据库操作类</returns>
    public MineVo.MineVo GetMsgDbClass()
    {
        DataBaseType dbt;
        try
        {
            string dbconnstr = null;
            // Same steps as GetUserDbClass, but the connection string comes from
            // UserMsgDataBaseSQLConnStr and is cached under its own session key.
            if ((Session["SqlMsgConnStr"] == null) || (Session["SqlMsgConnStr"] == ""))
            {
                dbconnstr = GetConfig("UserMsgDataBaseSQLConnStr");
                Session["SqlMsgConnStr"] = dbconnstr;
            }
            else dbconnstr = Session["SqlMsgConnStr"].ToString();

            string userdbtype = null;
            if ((Session["DataBaseType"] == null) || (Session["DataBaseType"] == ""))
            {
                userdbtype = GetConfig("DataBaseType");
                Session["DataBaseType"] = userdbtype;
            }
            else userdbtype = Session["DataBaseType"].ToString();
            if (userdbtype == null) return null;

            switch (userdbtype.ToUpper())
            {
                case "SQL":
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dbt = MineVo.DataBaseType.MySql;
                    break;
                default:
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo userdb = new MineVo.MineVo(dbconnstr, dbt);
            return userdb;
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// 得到用户头像数据库类
    /// </summary>
    /// <returns></returns>
    public MineVo.MineVo GetUserIconDbClass()
    {
        DataBaseType dbt;
        try
        {
            string dbconnstr = null;
            // Same steps again, with the connection string from UserIconDataBaseSQLConnStr cached
            // under its own session key.
            if ((Session["SqlUserIconConnStr"] == null) || (Session["SqlUserIconConnStr"] == ""))
            {
                dbconnstr = GetConfig("UserIconDataBaseSQLConnStr");
                Session["SqlUserIconConnStr"] = dbconnstr;
            }
            else dbconnstr = Session["SqlUserIconConnStr"].ToString();

            string userdbtype = null;
            if ((Session["DataBaseType"] == null) || (Session["DataBaseType"] == ""))
            {
                userdbtype = GetConfig("DataBaseType");
                Session["DataBaseType"] = userdbtype;
            }
            else userdbtype = Session["DataBaseType"].ToString();
            if (userdbtype == null) return null;

            switch (userdbtype.ToUpper())
            {
                case "SQL":
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    dbt = MineVo.DataBaseType.MySql;
                    break;
                default:
                    dbt = MineVo.DataBaseType.SQLServer;
                    break;
            }
            MineVo.MineVo userdb = new MineVo.MineVo(dbconnstr, dbt);
            return userdb;
        }
        catch
        {
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Attached only on the first request; sends the browser to the error page, and any exception
    /// from the redirect itself is ignored.
    /// </summary>
    private void Page_Error(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("../ErrorPage.aspx");
        }
        catch
        {
        }
    }
}
