/*
 * Builds the mobile main page from request values. On the first load it copies the user number,
 * password, online flag, server IP and display name into hidden fields and a label. It then reads
 * the user's icon from a separate icon database, writes it into the UserIcon folder and points the
 * image at that file, falling back to a default icon. The database helpers read connection
 * settings from a Config.xml one folder up and cache them in session state. An unhandled page
 * error sends the browser to ErrorPage.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.IO;
using System.Data;
using CysabexStudioClass;
using MineVo;

public partial class SelnoRex_Mobile_Main : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this, so the fields are filled only on the first load.
        if (!this.IsPostBack)
        {
            // The handler is registered before any request value is read, so an unhandled
            // exception below reaches Page_Error and redirects. For example, Replace on a missing
            // UserNo, UserPass or UserTName throws.
            this.Page.Error += new EventHandler(Page_Error);

            string userNo =  Request["UserNo"];
            string userPass = Request["UserPass"];
            string userOnline = Request["UserOnline"];
            string serverIp = Request["ServerIP"];
            string userTName = Request["UserTName"];
            this.txt_ServerIp.Value = Request["ServerIP"];

            // Tab characters in the incoming value become '&', so "a\tb" becomes "a&b". This
            // decoded number is then used for the query, the file name and the label.
            this.txt_UserNo.Value = userNo.Replace("\t","&");
            this.txt_UserPass.Value = userPass.Replace("\t", "&");
            this.txt_UserOnline.Value = userOnline;
            this.txt_UserTName.Value = userTName;
            this.userInfoLable.InnerText = userTName.Replace("\t", "&") + "("+userNo.Replace("\t", "&") + ")"; 

            string[] sqlParName = { "UserNo" };
            // These are parallel arrays: the name matches the @UserNo placeholder and the value is
            // the decoded number from the hidden field.
            object[] sqlParVlaue = { this.txt_UserNo.Value };

            MineVo.MineVo sismessDB;

            sismessDB = GetUserIconDbClass();
            // A null helper, from missing config or a failed construction, gives a null table and
            // goes straight to the default icon.
            DataTable userIconDt = sismessDB == null ? null : sismessDB.DTList("Select UserIcon From UserIconList Where UserNo=@UserNo", sqlParName, sqlParVlaue);

            string iconPath = null;

            // Any failure while decoding or saving the icon is swallowed, which leaves iconPath
            // null so the default icon is used.
            try
            {
                if (userIconDt != null)
                {
                    if (userIconDt.Rows.Count > 0)
                    {
                        // Only the first matching row is used. The column is read with 'as
                        // byte[]', so a value of another type is passed on as null.
                        System.Drawing.Image useIcon = CysabexStudioClass.Drawing.ImageConvert.ByteToImage(userIconDt.Rows[0]["UserIcon"] as byte[]);
                        if (useIcon != null)
                        {
                            try
                            {
                                // A null path means the number would resolve outside the UserIcon
                                // folder, so nothing is written and iconPath stays null.
                                string filePath = GetUserIconFilePath(this.txt_UserNo.Value);
                                if (filePath != null)
                                {
                                    useIcon.Save(filePath);
                                    // This relative URL names the same file that was just written.
                                    iconPath = "UserIcon/" + this.txt_UserNo.Value + ".jpg";
                                }
                            }
                            finally
                            {
                                // The image is disposed whether or not the save succeeds.
                                useIcon.Dispose();
                            }
                        }
                    }
                    userIconDt.Dispose();
                }
            }
            catch
            {

            }

            if (iconPath == null)
            {
                iconPath =  "UserIcon/SelnoRex-User-None-Icon.gif";
            }

            // The visible image and the hidden field carry the same path.
            this.userInfoImage.Src = iconPath;
            this.txt_UserImageIcon.Value = iconPath;

        }


    
    
    }

 


    /// <summary>
    /// Resolves the physical path UserIcon/&lt;userNo&gt;.jpg under the page's folder. It returns
    /// null unless the file's directory is exactly that folder, compared without regard to case.
    /// For example, "..\x" resolves into the parent folder and "a/b" into UserIcon\a, so both give
    /// null.
    /// </summary>
    private string GetUserIconFilePath(string userNo)
    {
        string iconFolder = Path.GetFullPath(Path.Combine(Server.MapPath("."), "UserIcon"));
        string filePath = Path.GetFullPath(Path.Combine(iconFolder, userNo + ".jpg"));
        if (!string.Equals(Path.GetDirectoryName(filePath), iconFolder, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return filePath;
    }


    /// <summary>
    /// Queries UserList for one user and, if a row is found, rewrites the label as name(number). A
    /// null table returns without touching the label.
    /// </summary>
    private void LoadUserInfo(string userNo)
    {

        MineVo.MineVo sqlDb = GetDbClass();

        string sqlStr = "Select UserNo,UserTName,UserDetail,UserTel,UserIcon,UserMobile,UserEmail,UserSex,UserZW,UserRemark,UserAddress,UserWebSite,UserLevel,UserAge,UserRole,UserRestrict From UserList Where UserNo =@UserNo";
        string[] sqlParName = { "UserNo" };
        object[] sqlParValue = { userNo };

        DataTable userInfoDT = sqlDb.DTList(sqlStr, sqlParName,sqlParValue);


        if (userInfoDT==null)
        {
            return;
        }
        
        if (userInfoDT.Rows.Count > 0)
        {
            this.userInfoLable.InnerText = userInfoDT.Rows[0]["UserTName"].ToString() + "(" + userInfoDT.Rows[0]["UserNo"].ToString() + ")"; 
        }

        userInfoDT.Dispose();
    
    
    
    }


    /// <summary>
    /// Reads the ItemValue for an ItemName from Config.xml in the parent of the page's folder. It
    /// returns null when the file is missing, no row matches, or reading fails.
    /// </summary>
    public string GetConfig(string ItemName)
    {
        string CurrentPath = Server.MapPath(".");
        // Cuts the last folder from the path. For example, "C:\site\app\" trims to "C:\site\app",
        // its last separator sits before "app", and the substring is "C:\site".
        CurrentPath = CurrentPath.Substring(0, CurrentPath.TrimEnd(Path.DirectorySeparatorChar).LastIndexOf(Path.DirectorySeparatorChar)); 
        string filepath = Path.Combine(CurrentPath, "Config.xml");

        string Config = null;

        if (!File.Exists(filepath))
        {
            return null;
        }
        DataTable mesconfigTable = new DataTable();

        // A malformed file or a missing column is swallowed, and null is returned.
        try
        {
            mesconfigTable.ReadXml(filepath);
            // The filter matches ItemName exactly, and only the first matching row's ItemValue is
            // returned.
            DataRow[] mesconfigTablerow = mesconfigTable.Select("ItemName ='" + ItemName + "'");
            if (mesconfigTablerow.Length > 0)
            {
                Config = mesconfigTablerow[0]["ItemValue"].ToString();
            }
        }
        catch
        {

        }
        mesconfigTable.Dispose();
        return Config;
    }


    /// <summary>
    /// Builds the user database helper from the connection string and database type. Both are
    /// cached in session after the first read from Config.xml. It returns null when no type is
    /// configured or when anything throws.
    /// </summary>
    public  MineVo.MineVo GetDbClass()
    {
        
        string ConStr;

        try
        {
            ConStr = null;

            // A null result from GetConfig is stored as null, so the config is read again on the
            // next call.
            if ((Session["SqlConnStr"] == null) || (Session["SqlConnStr"] == ""))
            {


                ConStr = GetConfig("UserDataBaseSQLConnStr");
                Session["SqlConnStr"] = ConStr;
            }
            else
            {
                ConStr = Session["SqlConnStr"].ToString();
            }

            DataBaseType UsedataBaseType;

            string UsedataBase = null;

            if ((Session["DataBaseType"] == null) || (Session["DataBaseType"] == ""))
            {
                UsedataBase = GetConfig("DataBaseType");
                Session["DataBaseType"] = UsedataBase;
            }
            else
            {
                UsedataBase = Session["DataBaseType"].ToString();

             
            }

            // Without a database type no helper is built, and callers get null.
            if (UsedataBase == null)
            {

                return null;
            }

            // The match ignores case, so "mysql" maps to MySql. Any value other than SQL or MYSQL
            // also falls back to SQLServer.
            switch (UsedataBase.ToUpper())
            {
                case "SQL":
                    UsedataBaseType = DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    UsedataBaseType = DataBaseType.MySql;
                    break;

                default:
                    UsedataBaseType = DataBaseType.SQLServer;
                    break;
            }

            MineVo.MineVo sismessDB;

            sismessDB = new MineVo.MineVo(ConStr, UsedataBaseType);

            return sismessDB;
        }
        catch
        {

        }
        return null;
    }


    /// <summary>
    /// Works like GetDbClass but uses its own connection-string key and config item. It shares the
    /// DataBaseType session entry, so whichever helper runs first caches the type for both.
    /// </summary>
    public MineVo.MineVo GetUserIconDbClass()
    {

        string ConStr;
        try
        {
            ConStr = null;

            if ((Session["SqlUserIconConnStr"] == null) || (Session["SqlUserIconConnStr"] == ""))
            {


                ConStr = GetConfig("UserIconDataBaseSQLConnStr");
                Session["SqlUserIconConnStr"] = ConStr;
            }
            else
            {
                ConStr = Session["SqlUserIconConnStr"].ToString();
            }


            DataBaseType UsedataBaseType;

            string UsedataBase = null;

            if ((Session["DataBaseType"] == null) || (Session["DataBaseType"] == ""))
            {
                UsedataBase = GetConfig("DataBaseType");
                Session["DataBaseType"] = UsedataBase;
            }
            else
            {
                UsedataBase = Session["DataBaseType"].ToString();
            }

            if (UsedataBase == null)
            {
                return null;
            }

            switch (UsedataBase.ToUpper())
            {
                case "SQL":
                    UsedataBaseType = DataBaseType.SQLServer;
                    break;
                case "MYSQL":
                    UsedataBaseType = DataBaseType.MySql;
                    break;

                default:
                    UsedataBaseType = DataBaseType.SQLServer;
                    break;
            }

            MineVo.MineVo sismessDB;

            sismessDB = new MineVo.MineVo(ConStr, UsedataBaseType);

            return sismessDB;
        }
        catch
        {

        }
        return null;
    }

    /// <summary>
    /// Clears the pending error so ASP.NET shows no default error page, then redirects to
    /// ErrorPage.aspx. Any exception during the redirect is ignored.
    /// </summary>
    void Page_Error(object sender, EventArgs e)
    {
        try
        {
            Server.ClearError();
            Response.Redirect("ErrorPage.aspx");
        }
        catch
        {

        }
    }
}
