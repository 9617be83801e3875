using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using CysabexStudioClass;
using CysabexStudioClass.Data;
using MineVo;
using DorriLix;

namespace GalnoTor
{
  /// <summary>
  /// Every member is static, so all callers share the cached connection strings and the single
  /// engine type held in the fields below.
  /// </summary>
  public class ServerDatabaseClass
  {
    /// <summary>
    /// One engine type serves the main, user and message databases alike. Get_DataBaseType sets it,
    /// and until that method assigns a value the field holds the enum's default.
    /// </summary>
    static DataBaseType _DataBaseType;
    /// <summary>
    /// In these three caches, null means the string has not been loaded yet. If configuration
    /// returns null, the cache stays null, so the next call reads configuration again and the
    /// wrappers return their failure value meanwhile.
    /// </summary>
    static string _GetMainServerSQLConn = null;
    static string _GetUserDataBaseSQLConnStr = null;
    static string _GetUserMsgDataBaseSQLConnStr = null;

    /// <summary>
    /// Loads the main connection string lazily. The engine type is read at the same moment, so
    /// _DataBaseType is set before the first MineVo is built from this string.
    /// </summary>
    public static string GetMainServerSQLConn()
    {
      if (_GetMainServerSQLConn == null)
      {
        // Each of the three getters calls this before its first MineVo is created. Whichever
        // database is touched first therefore sets the shared engine type for all three.
        Get_DataBaseType();
        _GetMainServerSQLConn = SelnoRex_Server_Static_ConfigClass.GetConfig("MainServerSQLConnStr");
      }
      return _GetMainServerSQLConn;
    }


    /// <summary>
    /// Same lazy pattern as GetMainServerSQLConn, reading the user database connection string from
    /// its own configuration key.
    /// </summary>
    public static string GetUserDataBaseSQLConnStr()
    {
      if (_GetUserDataBaseSQLConnStr == null)
      {
        Get_DataBaseType();
        _GetUserDataBaseSQLConnStr = SelnoRex_Server_Static_ConfigClass.GetConfig("UserDataBaseSQLConnStr");
      }
      return _GetUserDataBaseSQLConnStr;
    }

    /// <summary>
    /// Same lazy pattern again, for the message database connection string that the UserMsg
    /// wrappers use.
    /// </summary>
    public static string GetUserMsgDataBaseSQLConnStr()
    {
      if (_GetUserMsgDataBaseSQLConnStr == null)
      {
        Get_DataBaseType();
        _GetUserMsgDataBaseSQLConnStr = SelnoRex_Server_Static_ConfigClass.GetConfig("UserMsgDataBaseSQLConnStr");
      }
      return _GetUserMsgDataBaseSQLConnStr;
    }

    /// <summary>
    /// 得到数据库类型
    /// </summary>
    /// <returns></returns>
    public static void Get_DataBaseType()
    {
      // A missing key returns null here. The method then returns early and leaves _DataBaseType
      // unchanged, which means the enum default if nothing has assigned the field yet.
      string _DataBaseTypeStr = SelnoRex_Server_Static_ConfigClass.GetConfig("DataBaseType");
      if (_DataBaseTypeStr == null)
        return;

      // The comparison ignores case because the string is upper-cased first: "MySQL" becomes
      // "MYSQL" and selects MySql. "sql" selects SQLServer, and any other text also falls back to
      // SQLServer.
      switch (_DataBaseTypeStr.ToUpper())
      {
        case "SQL":
          _DataBaseType = MineVo.DataBaseType.SQLServer;
          break;
        case "MYSQL":
          _DataBaseType = MineVo.DataBaseType.MySql;
          break;
        default:
          _DataBaseType = MineVo.DataBaseType.SQLServer;
          break;
      }
    }

    /// <summary>
    /// 检测主服务器是否正常
    /// </summary>
    /// <returns></returns>
    public static bool ServerTestConnectToDataBase()
    {
      // Stays false unless the test query returns a table that has columns. Both catch blocks
      // swallow errors without logging, so a caller sees only true or false.
      bool _IsOK = false;
      try
      {
        // Reading the connection string here also sets the engine type used by the MineVo below.
        string dbPath = GetMainServerSQLConn();
        if (dbPath == null)
          return _IsOK;

        DataTable tempDt = null;

        try
        {
          MineVo.MineVo sqldb = new MineVo.MineVo(dbPath, _DataBaseType);
          // The filter on an empty SubServerName is expected to match few or no rows. Success
          // depends on the returned table having a schema with columns, not on it having rows, so
          // a reachable but empty SubServerList still counts as OK.
          tempDt = sqldb.DTList("Select SubServerName,SubServerNetAddress From SubServerList Where SubServerName=''");
          if (tempDt != null && tempDt.Columns.Count > 0)
            _IsOK = true;
        }
        catch
        {
        }
      }
      catch
      {
      }
      return _IsOK;
    }

    /// <summary>
    /// 得到主数据库数据
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerMainGetDataTable(string sqltxt, string FunctionName)
    {
      // Generic read against the main database. It returns null when no connection string is
      // configured, and also when the query throws.
      string dbPath = GetMainServerSQLConn();
      if (dbPath == null)
        return null;

      DataTable tempDt = null;
      try
      {
        // A fresh MineVo is built on every call from the cached string and the shared engine type,
        // so calls keep no connection object between them.
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        tempDt = dbinfo.DTList(sqltxt);
      }
      catch (Exception ex)
      {
        // The log line records the caller's label and the full SQL text, which is usually enough
        // to reproduce a failed query. The method then returns null.
        SelnoRex_Server_LogFile_Class.Write_LogFile("得到数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return tempDt;
    }

    /// <summary>
    /// 修改主数据表数据
    /// </summary>
    /// <returns></returns>
    public static bool ServerMainDataBaseModify(string sqltxt, string FunctionName)
    {
      // Generic write against the main database. Its boolean is whatever ModifyDataBase reports,
      // or false when the string is missing or an exception is logged.
      string dbPath = GetMainServerSQLConn();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        // The result is passed through unchanged. Callers such as SubServerValidate rely on this
        // value alone.
        return dbinfo.ModifyDataBase(sqltxt);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修改主数据表数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 插入主数据表数据
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="items"></param>
    /// <param name="values"></param>
    /// <param name="FunctionName"></param>
    /// <returns></returns>
    public static bool ServerMainDataBaseInsertData(string tableName, string[] items, object[] values, string FunctionName)
    {
      // Takes column names and values as parallel arrays rather than SQL text. ServerLinkLabelAdd
      // uses it so that a byte[] icon can be stored without being written into a statement.
      string dbPath = GetMainServerSQLConn();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        return dbinfo.InsertData(tableName, items, values);
      }
      catch (Exception ex)
      {
        // Unlike the other wrappers, this log line carries only the label and the exception,
        // because there is no SQL text to record.
        SelnoRex_Server_LogFile_Class.Write_LogFile("插入主数据表数据(" + FunctionName + "):" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 得到用户数据库数据表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerUserDataBaseTable(string sqltxt, string FunctionName)
    {
      // Read wrapper for the user database. Missing configuration and failed queries both come
      // back as null.
      string dbPath = GetUserDataBaseSQLConnStr();
      if (dbPath == null)
        return null;

      DataTable tempDt = null;
      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        tempDt = dbinfo.DTList(sqltxt);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("得到数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return tempDt;
    }

    /// <summary>
    /// 修改用户数据表数据
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserDataBaseModify(string sqltxt, string FunctionName)
    {
      // Write wrapper for the user database taking plain SQL text, with the same false-on-failure
      // behaviour as the main-database version.
      string dbPath = GetUserDataBaseSQLConnStr();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        return dbinfo.ModifyDataBase(sqltxt);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修改用户表数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 修改用户数据表数据
    /// </summary>
    /// <param name="sqltxt"></param>
    /// <param name="Items"></param>
    /// <param name="Values"></param>
    /// <param name="FunctionName"></param>
    /// <returns></returns>
    public static bool ServerUserDataBaseModify(string sqltxt, string[] Items, object[] Values, string FunctionName)
    {
      // Parameterized overload. The @names in sqltxt correspond to the entries of Items. For
      // example, ReviseOnlineUserList passes "UserLastDateTime" together with the text
      // "@UserLastDateTime" and supplies the cutoff time as the single value.
      string dbPath = GetUserDataBaseSQLConnStr();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        return dbinfo.ModifyDataBase(sqltxt, Items, Values);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修改用户表数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 修改用户消息数据表数据
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserMsgDataBaseModify(string sqltxt, string FunctionName)
    {
      // Write wrapper for the message database. The method labels in this file decide which of the
      // three databases a given table is written to.
      string dbPath = GetUserMsgDataBaseSQLConnStr();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        return dbinfo.ModifyDataBase(sqltxt);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修改用户表数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 修改用户消息数据表数据
    /// </summary>
    /// <param name="sqltxt"></param>
    /// <param name="Items"></param>
    /// <param name="Values"></param>
    /// <param name="FunctionName"></param>
    /// <returns></returns>
    public static bool ServerUserMsgDataBaseModify(string sqltxt, string[] Items, object[] Values, string FunctionName)
    {
      // Parameterized write on the message database, used by the cleanup methods that filter by a
      // cutoff time.
      string dbPath = GetUserMsgDataBaseSQLConnStr();
      if (dbPath == null)
        return false;

      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        return dbinfo.ModifyDataBase(sqltxt, Items, Values);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修改用户表数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return false;
    }

    /// <summary>
    /// 得到用户消息数据库数据表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerUserMsgDataBaseTable(string sqltxt, string FunctionName)
    {
      // Read wrapper for the message database, returning null on missing configuration or on
      // failure.
      string dbPath = GetUserMsgDataBaseSQLConnStr();
      if (dbPath == null)
        return null;

      DataTable tempDt = null;
      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        tempDt = dbinfo.DTList(sqltxt);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("得到数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return tempDt;
    }

    /// <summary>
    /// 得到用户消息数据库数据表(分页)
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerUserMsgDataBaseTable(string sqltxt, int startnum, int endnum, string FunctionName)
    {
      // Paged read: startnum and endnum go straight to DTList together with the query. How they
      // bound the page is decided by MineVo.
      string dbPath = GetUserMsgDataBaseSQLConnStr();
      if (dbPath == null)
        return null;

      DataTable tempDt = null;
      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        tempDt = dbinfo.DTList(sqltxt, startnum, endnum);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("得到数据(" + FunctionName + "),SQLTEXT[" + sqltxt + "]:" + ex.ToString());
      }
      return tempDt;
    }

    /// <summary>
    /// 得到用户消息数据库数据表总记录数
    /// </summary>
    /// <returns></returns>
    public static int ServerUserMsgDataBaseTableCount(string tablename, string wherestr, string FunctionName)
    {
      // Returns 0 when the string is missing, when the count fails and when nothing matches, so a
      // caller cannot tell these cases apart.
      string dbPath = GetUserMsgDataBaseSQLConnStr();
      if (dbPath == null)
        return 0;

      int tempcount = 0;
      try
      {
        MineVo.MineVo dbinfo = new MineVo.MineVo(dbPath, _DataBaseType);
        // tablename and wherestr are passed through as given, so the caller must escape any values
        // it puts into wherestr, as ShowUserMsgCount does.
        tempcount = dbinfo.GetDataTableCount(tablename, wherestr);
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("得到数据总条数(" + FunctionName + "):" + ex.ToString());
      }
      return tempcount;
    }

    /// <summary>
    /// 服务器退出时重置
    /// </summary>
    public static void Reset()
    {
      // The shutdown reset currently consists only of marking sub-servers offline.
      SubServerReset();
    }

    /// <summary>
    /// 重置
    /// </summary>
    /// <returns></returns>
    public static void SubServerReset()
    {
      // Sets SubServerState to 0 on every row with a non-empty name. Rows whose name is empty are
      // left as they are.
      ServerMainDataBaseModify("Update SubServerList Set SubServerState = 0 Where SubServerName !=''", "SubServerReset");
    }

    /// <summary>
    /// 验证
    /// </summary>
    /// <returns></returns>
    public static bool SubServerValidate(string ServerName, string ServerKeys)
    {
      // The raw key is hashed first, because SubServerAdd stores the hash and not the key itself.
      string _SubServerKeys = GetSubServerKeys(ServerName, ServerKeys);
      // Marks the sub-server online only where both the name and the hashed key match. The
      // returned value is ModifyDataBase's result, not a count of matched rows.
      return ServerMainDataBaseModify("Update SubServerList Set SubServerState = 1 Where SubServerName ='" + SQLTool.GetDataStr(ServerName) + "'  And SubServerKeys ='" + _SubServerKeys + "'", "SubServerValidate");
    }

    /// <summary>
    /// Derives the stored key form from a name and key pair. SubServerAdd, SubServerValidate and
    /// SubServerValidatePro must all use it so that their values agree.
    /// </summary>
    private static string GetSubServerKeys(string ServerName, string ServerKeys)
    {
      string _SubServerKeys = null;
      try
      {
        //测试用
        if (ServerName == "cysabex0001" && ServerKeys == "<TEST_SERVER_KEY>")
        {
          // One fixed name and key pair is hashed from the key alone, so its stored value does not
          // depend on the name.
          _SubServerKeys = CysabexJM.MD5String(ServerKeys, true);
        }
        else
        {
          // Every other pair hashes the name, then the key, then a fixed suffix. The same key
          // registered under two names therefore produces two different stored values.
          _SubServerKeys = CysabexJM.MD5String(ServerName + ServerKeys + "<SUB_SERVER_KEY_SALT>", true);
        }
      }
      catch (Exception ex)
      {
        // On failure the method logs and returns null. Concatenated into SQL, null adds nothing,
        // so the key comparison then becomes SubServerKeys ='' in the callers.
        SelnoRex_Server_LogFile_Class.Write_LogFile("[解析加密串失败]:" + ex.ToString());
      }
      return _SubServerKeys;
    }

    /// <summary>
    /// 验证
    /// </summary>
    /// <returns></returns>
    public static bool SubServerValidatePro(string ServerName, string ServerKeys)
    {
      // Read-only counterpart of SubServerValidate: it checks that the name and hashed key match
      // without changing SubServerState.
      string _SubServerKeys = GetSubServerKeys(ServerName, ServerKeys);
      DataTable tempdt = ServerMainGetDataTable("Select * From SubServerList Where SubServerName ='" + SQLTool.GetDataStr(ServerName) + "' And SubServerKeys ='" + _SubServerKeys + "'", "SubServerValidatePro");
      if (tempdt == null)
        return false;

      // At least one matching row means the pair is valid. A null table, from a failed query or
      // missing configuration, also gives false.
      if (tempdt.Rows.Count > 0)
      {
        tempdt.Dispose();
        return true;
      }

      tempdt.Dispose();
      return false;
    }

    /// <summary>
    /// 添加子服务器
    /// </summary>
    /// <param name="ServerName"></param>
    /// <param name="ServerNetAddress"></param>
    /// <returns></returns>
    public static bool SubServerAdd(string ServerId, string ServerName, string ServerKeys, string ServerNetAddress, string SubServerAddress)
    {
      // Stores the hashed key so that later validation calls can compare against it.
      // SubServerState is not set by this insert.
      string _SubServerKeys = GetSubServerKeys(ServerName, ServerKeys);
      return ServerMainDataBaseModify("INSERT INTO SubServerList(SubServerId,SubServerName,SubServerKeys,SubServerNetAddress,SubServerAddress) VALUES ('" + SQLTool.GetDataStr(ServerId) + "','" + SQLTool.GetDataStr(ServerName) + "','" + SQLTool.GetDataStr(_SubServerKeys) + "','" + SQLTool.GetDataStr(ServerNetAddress) + "','" + SQLTool.GetDataStr(SubServerAddress) + "')", "SubServerAdd");
    }

    /// <summary>
    /// 修改子服务器
    /// </summary>
    /// <param name="ServerName"></param>
    /// <param name="ServerNetAddress"></param>
    /// <returns></returns>
    public static bool SubServerModify(string ServerId, string ServerName, string ServerNetAddress, string SubServerAddress)
    {
      // Updates the name and addresses by SubServerId only. The stored key hash and the online
      // state are left unchanged, and because the hash mixes in the name, the old hash stays in
      // place under the new name.
      return ServerMainDataBaseModify("UPDATE SubServerList SET SubServerName ='" + SQLTool.GetDataStr(ServerName) + "',SubServerNetAddress ='" + SQLTool.GetDataStr(ServerNetAddress) + "',SubServerAddress ='" + SQLTool.GetDataStr(SubServerAddress) + "' WHERE SubServerId ='" + SQLTool.GetDataStr(ServerId) + "'", "SubServerModify");
    }

    /// <summary>
    /// 删除子服务器
    /// </summary>
    /// <param name="ServerId"></param>
    /// <returns></returns>
    public static bool SubServerDelete(string ServerId)
    {
      // Removes the sub-server row by its id, whatever its online state.
      return ServerMainDataBaseModify("Delete From SubServerList WHERE SubServerId ='" + SQLTool.GetDataStr(ServerId) + "'", "SubServerDelete");
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="ServerName"></param>
    /// <returns></returns>
    public static bool SubServerLogout(string ServerName)
    {
      // Marks the named sub-server offline. Its row and stored key remain in the table.
      return ServerMainDataBaseModify("Update SubServerList Set SubServerState = 0 Where SubServerName ='" + SQLTool.GetDataStr(ServerName) + "'", "SubServerLogout");
    }

    /// <summary>
    /// 得到子服务器列表
    /// </summary>
    /// <param name="ServerName"></param>
    /// <returns></returns>
    public static DataTable GetSubServerList(string ServerName)
    {
      try
      {
        // Lists the other online sub-servers: rows with state 1 whose name differs from the
        // caller's own name.
        return ServerMainGetDataTable("Select SubServerName,SubServerNetAddress From SubServerList Where SubServerName <>'" + SQLTool.GetDataStr(ServerName) + "' And SubServerState =1", "GetSubServerList");
      }
      catch { }
      return null;
    }

    /// <summary>
    /// 得到子服务器列表
    /// </summary>
    /// <returns></returns>
    public static DataTable GetSubServerList()
    {
      try
      {
        // Returns every column of every sub-server row, whatever its state, including the stored
        // key hashes.
        return ServerMainGetDataTable("Select * From SubServerList", "GetSubServerList");
      }
      catch { }
      return null;
    }

    /// <summary>
    /// 得到文档服务器的地址
    /// </summary>
    /// <returns></returns>
    public static string DocumentServerPath()
    {
      // Only rows with DServerState = 1 are considered, and the address is taken from the first
      // one returned.
      DataTable tempdt = ServerMainGetDataTable("Select * From DocumentServerList Where DServerState =1", "DocumentServerPath");
      if (tempdt == null)
        return null;

      // When no active row exists the result is null. DocumentServerModify uses that null to
      // choose inserting over updating.
      if (tempdt.Rows.Count == 0)
      {
        tempdt.Dispose();
        return null;
      }

      string _DServerAddress = null;
      try
      {
        // If the column cannot be read, the empty catch leaves the result null.
        _DServerAddress = tempdt.Rows[0]["DServerAddress"].ToString();
        tempdt.Dispose();
      }
      catch { }
      return _DServerAddress;
    }

    /// <summary>
    /// 修改列表
    /// </summary>
    /// <returns></returns>
    public static bool DocumentServerModify(string serverip)
    {
      //验证下数据库中是否有，如果没有则添加，如果有则修改
      string sqltxt = "UPDATE DocumentServerList SET DServerAddress ='" + SQLTool.GetDataStr(serverip) + "'";
      // A null result means no active row was found, or the main database could not be read. In
      // both cases the insert is attempted instead of the update.
      if (DocumentServerPath() == null)
      {
        // The new row gets a 32-character hexadecimal GUID as its id and a fixed name.
        // DServerState is not in the column list, so whether the new row counts as active depends
        // on the table definition.
        sqltxt = "INSERT INTO DocumentServerList(DServerId,DServerName,DServerAddress) VALUES ('" + Guid.NewGuid().ToString("N") + "','" + SQLTool.GetDataStr("CysabexStudio") + "','" + SQLTool.GetDataStr(serverip) + "')";
      }
      // When a row exists, the UPDATE built above has no WHERE clause, so every row in
      // DocumentServerList receives the new address.
      return ServerMainDataBaseModify(sqltxt, "DocumentServerModify");
    }

    #region 针对客户端登录的用户操作

    /// <summary>
    /// 得到服务器用户数
    /// </summary>
    /// <returns></returns>
    public static int ServerGetUserCount()
    {
      // Stays 0 when the query fails, returns no rows or yields a value that int.Parse rejects.
      int _UserCount = 0;
      try
      {
        // The count is read through the alias usercount, so the alias and the column lookup below
        // must keep the same name.
        DataTable _dt = ServerUserDataBaseTable("select count(userno) usercount from userlist", "ServerGetUserCount");
        if (_dt != null && _dt.Rows.Count > 0)
          _UserCount = int.Parse(_dt.Rows[0]["usercount"].ToString());
      }
      catch { }

      return _UserCount;
    }

    /// <summary>
    /// 设置是否限制
    /// </summary>
    /// <param name="userno"></param>
    /// <param name="Restrict"></param>
    /// <returns></returns>
    public static bool ServerUserSetRestrict(string userno, string Restrict)
    {
      // Restrict is stored as text exactly as given. What its contents mean is decided by whoever
      // reads UserRestrict.
      return ServerUserDataBaseModify("UPDATE UserList SET UserRestrict ='" + SQLTool.GetDataStr(Restrict) + "' Where UserNo ='" + SQLTool.GetDataStr(userno) + "'", "ServerUserSetRestrict");
    }

    /// <summary>
    /// 得到待审核的用户
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerGetAuditingUserList()
    {
      // Lists users with UserState 0. ServerUserAdd and ServerUserImport create users with state
      // 1, and ServerUserSetState can change the state either way.
      return ServerUserDataBaseTable("SELECT UserNo, UserTName, UserTel, UserMobile, UserSex, UserZW, UserEmail From UserList Where UserState = 0", "ServerGetAuditingUserList");
    }

    /// <summary>
    /// 得到在线用户列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerGetOnlineUserList()
    {
      DataTable _OnlineUserList = null;
      try
      {
        // The inner join keeps only users that have a UserOnlineList row, ordered by user number.
        _OnlineUserList = ServerUserDataBaseTable("SELECT UserList.UserTName, UserOnlineList.UserNo, UserOnlineList.UserOnline,UserOnlineList.UserTcpAddress, UserOnlineList.UserLoginDateTime, UserOnlineList.UserClientVesion, UserOnlineList.SubServerName, UserOnlineList.UserComputerName FROM UserList INNER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Order By UserOnlineList.UserNo", "ServerGetOnlineUserList");
        if (_OnlineUserList == null)
          return null;
      }
      catch { }
      return _OnlineUserList;
    }

    /// <summary>
    /// 得到工作组列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerGetWorkGroupList()
    {
      // This overload returns WorkGroupRemark before SortNum, while the filtered overload below
      // returns them the other way round. Code that reads columns by index must account for that.
      DataTable _WorkGroupList = null;
      try
      {
        //工作组列表
        _WorkGroupList = ServerUserDataBaseTable("Select WorkGroupId,PWorkGroupId,WorkGroupName,WorkGroupRemark,SortNum From WorkGroup", "ServerGetWorkGroupList");
        if (_WorkGroupList == null)
          return null;
      }
      catch { }
      return _WorkGroupList;
    }

    /// <summary>
    /// 得到工作组列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerGetWorkGroupList(string workgroupid)
    {
      // Returns only the direct children of the given parent id, without grandchildren.
      DataTable _WorkGroupList = null;
      try
      {
        //工作组列表
        _WorkGroupList = ServerUserDataBaseTable("Select WorkGroupId,PWorkGroupId,WorkGroupName,SortNum,WorkGroupRemark From WorkGroup Where PWorkGroupId ='" + SQLTool.GetDataStr(workgroupid) + "'", "ServerGetWorkGroupList");
        if (_WorkGroupList == null)
          return null;
      }
      catch { }
      return _WorkGroupList;
    }

    /// <summary>
    /// 得到工作组用户列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerGetWorkGroupUserList(string workgroupid)
    {
      // The left join keeps members who have no UserOnlineList row, with UserOnline as DBNull.
      // Rows are ordered by UserLevel, then by name.
      DataTable _WorkGroupUserList = null;
      try
      {
        //工作组用户列表
        _WorkGroupUserList = ServerUserDataBaseTable("SELECT WorkGroup.WorkGroupId, UserList.UserNo, UserList.UserTName,UserList.UserTel,UserList.UserMobile,UserList.UserSex,UserList.UserZW,UserList.UserEmail, UserList.UserLevel, UserList.UserState, UserOnlineList.UserOnline FROM WorkGroupUserList INNER JOIN WorkGroup ON WorkGroupUserList.WorkGroupId = WorkGroup.WorkGroupId INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE WorkGroup.WorkGroupId = '" + SQLTool.GetDataStr(workgroupid) + "' Order By UserList.UserLevel,UserList.UserTName", "ClientGetWorkGroupUserList");
        if (_WorkGroupUserList == null)
          return null;
      }
      catch { }
      return _WorkGroupUserList;
    }

    /// <summary>
    /// 设置是否限制
    /// </summary>
    /// <returns></returns>
    public static bool ServerWorkGroupSetRestrict(string workgroupid, string Restrictworkgroupid)
    {
      // Stores the restriction text for one group. ServerWorkGroupGetRestrict reads it back.
      return ServerUserDataBaseModify("UPDATE WorkGroup SET WorkGroupRestrict ='" + SQLTool.GetDataStr(Restrictworkgroupid) + "' Where WorkGroupId ='" + SQLTool.GetDataStr(workgroupid) + "'", "ServerWorkGroupSetRestrict");
    }

    /// <summary>
    /// 得到工作组限制情况
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerWorkGroupGetRestrict()
    {
      // Same rows as the unfiltered work-group list, with WorkGroupRestrict in place of
      // WorkGroupRemark.
      DataTable _WorkGroupList = null;
      try
      {
        //工作组列表
        _WorkGroupList = ServerUserDataBaseTable("Select WorkGroupId,PWorkGroupId,WorkGroupName,WorkGroupRestrict,SortNum From WorkGroup", "ServerWorkGroupGetRestrict");
        if (_WorkGroupList == null)
          return null;
      }
      catch { }
      return _WorkGroupList;
    }

    /// <summary>
    /// 得到工作组限制情况
    /// </summary>
    /// <param name="workgroupid"></param>
    /// <returns></returns>
    public static DataTable ServerWorkGroupGetRestrict(string workgroupid)
    {
      // Returns only the restriction column for one group. An unknown id gives an empty table, not
      // null.
      DataTable _WorkGroupList = null;
      try
      {
        //工作组列表
        _WorkGroupList = ServerUserDataBaseTable("Select WorkGroupRestrict From WorkGroup Where workgroupid ='" + SQLTool.GetDataStr(workgroupid) + "'", "ServerWorkGroupGetRestrict");
        if (_WorkGroupList == null)
          return null;
      }
      catch { }
      return _WorkGroupList;
    }

    /// <summary>
    /// 添加工作组
    /// </summary>
    /// <param name="workgroupid"></param>
    /// <param name="PWorkGroupId"></param>
    /// <param name="WorkGroupName"></param>
    /// <param name="WorkGroupRemark"></param>
    /// <returns></returns>
    public static bool ServerWorkGroupAdd(string workgroupid, string PWorkGroupId, string WorkGroupName, string WorkGroupRemark, int SortNum)
    {
      // SortNum is written as an unquoted number, while every text value is escaped and quoted.
      return ServerUserDataBaseModify("INSERT INTO WorkGroup(WorkGroupId,PWorkGroupId,WorkGroupName,WorkGroupRemark,SortNum) VALUES ('" + SQLTool.GetDataStr(workgroupid) + "','" + SQLTool.GetDataStr(PWorkGroupId) + "','" + SQLTool.GetDataStr(WorkGroupName) + "','" + SQLTool.GetDataStr(WorkGroupRemark) + "'," + SortNum.ToString() + ")", "ServerWorkGroupAdd");
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="workgroupid"></param>
    /// <returns></returns>
    public static bool ServerWorkGroupDel(string workgroupid)
    {
      // This statement removes only the WorkGroup row itself.
      return ServerUserDataBaseModify("Delete From WorkGroup WHERE WorkGroupId ='" + SQLTool.GetDataStr(workgroupid) + "'", "ServerWorkGroupDel");
    }

    /// <summary>
    /// 修改功能组
    /// </summary>
    /// <param name="workgroupid"></param>
    /// <param name="PWorkGroupId"></param>
    /// <param name="WorkGroupName"></param>
    /// <param name="WorkGroupRemark"></param>
    /// <returns></returns>
    public static bool ServerWorkGroupModify(string workgroupid, string PWorkGroupId, string WorkGroupName, string WorkGroupRemark, int SortNum)
    {
      // Every field except the id is overwritten, including the parent id, so this call can also
      // move a group under another parent.
      return ServerUserDataBaseModify("UPDATE WorkGroup SET PWorkGroupId ='" + SQLTool.GetDataStr(PWorkGroupId) + "',WorkGroupName ='" + SQLTool.GetDataStr(WorkGroupName) + "',WorkGroupRemark ='" + SQLTool.GetDataStr(WorkGroupRemark) + "',SortNum=" + SortNum.ToString() + " Where WorkGroupId ='" + SQLTool.GetDataStr(workgroupid) + "'", "ServerWorkGroupModify");
    }

    /// <summary>
    /// 服务器用户管理(用户添加)
    /// </summary>
    /// <param name="userNo"></param>
    /// <param name="userPass"></param>
    /// <param name="UserTName"></param>
    /// <param name="UserSex"></param>
    /// <param name="UserAge"></param>
    /// <param name="UserZW"></param>
    /// <param name="UserLevel"></param>
    /// <param name="UserRemark"></param>
    /// <param name="UserTel"></param>
    /// <param name="UserMobile"></param>
    /// <param name="UserEmail"></param>
    /// <param name="UserWebSite"></param>
    /// <param name="UserAddress"></param>
    /// <param name="UserDetail"></param>
    /// <param name="WorkGroupId"></param>
    /// <returns></returns>
    public static bool ServerUserAdd(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress, string UserDetail, string[] WorkGroupId)
    {
      // UserId and UserNo both receive userNo, the password is stored as its MD5String hash, and
      // UserState starts at 1. UserIcon gets the last 20 of a new GUID's 32 hexadecimal
      // characters.
      bool _AddSucess = ServerUserDataBaseModify("INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRemark,UserTel,UserMobile,UserEmail,UserWebSite,UserAddress,UserDetail,UserIcon) VALUES ('" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(userNo) + "','" + CysabexJM.MD5String(userPass, true) + "','" + SQLTool.GetDataStr(UserTName) + "'," + UserSex.ToString() + "," + UserAge.ToString() + ",'" + SQLTool.GetDataStr(UserZW) + "',1,'" + SQLTool.GetDataStr(UserLevel) + "','" + SQLTool.GetDataStr(UserRemark) + "','" + SQLTool.GetDataStr(UserTel) + "','" + SQLTool.GetDataStr(UserMobile) + "','" + SQLTool.GetDataStr(UserEmail) + "','" + SQLTool.GetDataStr(UserWebSite) + "','" + SQLTool.GetDataStr(UserAddress) + "','" + SQLTool.GetDataStr(UserDetail) + "','" + Guid.NewGuid().ToString("N").Substring(12) + "')", "ServerUserAdd");

      // If the user row is not written, no membership rows are attempted.
      if (_AddSucess == false)
        return false;

      foreach (string _WorkGroupId in WorkGroupId)
      {
        // Each membership row gets its own new 32-character WId, which ServerUserModifyWorkGroup
        // later uses to tell new rows from old ones.
        _AddSucess = ServerUserDataBaseModify("INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES ('" + Guid.NewGuid().ToString("N") + "','" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(_WorkGroupId) + "')", "ServerUserAdd_WorkGroupUserList");
        // On the first failed membership insert the method returns false. The user row and any
        // memberships written before it are left in place.
        if (_AddSucess == false)
          return false;
      }
      // With an empty WorkGroupId array the loop never runs, so the result is that of the user
      // insert. A null array throws from the foreach, outside any try.
      return _AddSucess;
    }

    /// <summary>
    /// 服务器用户管理(用户导入)
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserImport(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress, string UserDetail, string[] WorkGroupId)
    {
      // Unlike ServerUserAdd, the password is stored exactly as passed and is not hashed here, and
      // no UserIcon is written. Log entries use the ServerUserAdd label.
      bool _AddSucess = ServerUserDataBaseModify("INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRemark,UserTel,UserMobile,UserEmail,UserWebSite,UserAddress,UserDetail) VALUES ('" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(userPass) + "','" + SQLTool.GetDataStr(UserTName) + "'," + UserSex.ToString() + "," + UserAge.ToString() + ",'" + SQLTool.GetDataStr(UserZW) + "',1,'" + SQLTool.GetDataStr(UserLevel) + "','" + SQLTool.GetDataStr(UserRemark) + "','" + SQLTool.GetDataStr(UserTel) + "','" + SQLTool.GetDataStr(UserMobile) + "','" + SQLTool.GetDataStr(UserEmail) + "','" + SQLTool.GetDataStr(UserWebSite) + "','" + SQLTool.GetDataStr(UserAddress) + "','" + SQLTool.GetDataStr(UserDetail) + "')", "ServerUserAdd");

      if (_AddSucess == false)
        return false;

      foreach (string _WorkGroupId in WorkGroupId)
      {
        _AddSucess = ServerUserDataBaseModify("INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES ('" + Guid.NewGuid().ToString("N") + "','" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(_WorkGroupId) + "')", "ServerUserAdd_WorkGroupUserList");
        if (_AddSucess == false)
          return false;
      }
      return _AddSucess;
    }

    /// <summary>
    /// 服务器用户管理(修改用户密码)
    /// </summary>
    /// <param name="userNo"></param>
    /// <param name="userPass"></param>
    /// <returns></returns>
    public static bool ServerUserModifyPassword(string userNo, string userPass)
    {
      // Hashes the password with the same MD5String call as ServerUserAdd, so passwords set by
      // either method are stored in the same form.
      return ServerUserDataBaseModify("UPDATE UserList SET UserPass ='" + CysabexJM.MD5String(userPass, true) + "' Where UserNo ='" + SQLTool.GetDataStr(userNo) + "'", "ServerUserModify");
    }

    /// <summary>
    /// 服务器用户管理(修改用户)
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserModify(string userNo, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress)
    {
      // Every edit also writes a fresh 20-character UserIcon value. UserDetail, the password and
      // the state are left untouched.
      return ServerUserDataBaseModify("UPDATE UserList SET UserTName ='" + SQLTool.GetDataStr(UserTName) + "',UserSex =" + UserSex.ToString() + ",UserAge =" + UserAge.ToString() + ",UserZW='" + SQLTool.GetDataStr(UserZW) + "',UserLevel='" + SQLTool.GetDataStr(UserLevel) + "',UserRemark='" + SQLTool.GetDataStr(UserRemark) + "',UserTel ='" + SQLTool.GetDataStr(UserTel) + "',UserMobile ='" + SQLTool.GetDataStr(UserMobile) + "',UserEmail ='" + SQLTool.GetDataStr(UserEmail) + "',UserWebSite ='" + SQLTool.GetDataStr(UserWebSite) + "',UserAddress ='" + SQLTool.GetDataStr(UserAddress) + "',UserIcon ='" + Guid.NewGuid().ToString("N").Substring(12) + "' Where UserNo ='" + SQLTool.GetDataStr(userNo) + "'", "ServerUserModify");
    }

    /// <summary>
    /// 服务器用户管理(删除)
    /// </summary>
    /// <param name="userNo"></param>
    /// <returns></returns>
    public static bool ServerUserDel(string userNo)
    {
      return ServerUserDataBaseModify("Delete From UserList WHERE UserNo ='" + SQLTool.GetDataStr(userNo) + "'", "ServerUserDel");
    }

    /// <summary>
    /// 服务器用户管理(批量删除)
    /// </summary>
    /// <param name="userNolist"></param>
    /// <returns></returns>
    public static bool ServerUserDel(string[] userNolist)
    {
      // Builds a quoted, comma-separated IN list. For example, ["a","b"] becomes 'a','b'. An empty
      // array leaves the list null, so the statement reads In ().
      string _LIST = null;
      for (int i = 0; i < userNolist.Length; i++)
      {
        string _fid = userNolist[i];
        if (i != userNolist.Length - 1)
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "',";
        else
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "'";
      }
      return ServerUserDataBaseModify("Delete From UserList WHERE UserNo In (" + _LIST + ")", "ServerUserDel");
    }

    /// <summary>
    /// 服务器用户管理(批量设置是否可用)
    /// </summary>
    /// <param name="userNolist"></param>
    /// <returns></returns>
    public static bool ServerUserSetState(string[] userNolist, int state)
    {
      string _LIST = null;
      for (int i = 0; i < userNolist.Length; i++)
      {
        string _fid = userNolist[i];
        if (i != userNolist.Length - 1)
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "',";
        else
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "'";
      }
      // state is written as an unquoted integer into UserState for every listed user.
      return ServerUserDataBaseModify("UPDATE UserList SET UserState =" + state.ToString() + " Where UserNo In (" + _LIST + ")", "ServerUserSetState");
    }

    /// <summary>
    /// 服务器用户管理(修改用户工作组)
    /// </summary>
    /// <param name="userNo"></param>
    /// <param name="WorkGroupId"></param>
    /// <returns></returns>
    public static bool ServerUserModifyWorkGroup(string userNo, string[] WorkGroupId)
    {
      // Replaces one user's memberships. It inserts the new rows first and removes the old ones
      // only after all inserts have succeeded, so a failure part-way through leaves the previous
      // memberships intact.
      string _WIDS = null;
      foreach (string _WorkGroupId in WorkGroupId)
      {
        string _wid = Guid.NewGuid().ToString("N");
        // Each new row's WId is kept so that it can be rolled back or excluded from the later
        // delete.
        if (!ServerUserDataBaseModify("INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES ('" + _wid + "','" + SQLTool.GetDataStr(userNo) + "','" + SQLTool.GetDataStr(_WorkGroupId) + "')", "ServerUserModifyWorkGroup"))
        {
          // A failed insert deletes only the rows this call has already inserted, then returns
          // false.
          if (_WIDS != null)
            ServerUserDataBaseModify("Delete From WorkGroupUserList WHERE WId In (" + _WIDS + ")", "ServerUserModifyWorkGroup");
          return false;
        }
        // Accumulates the new WIds as a quoted list. After two inserts it reads 'w1','w2'.
        _WIDS += (_WIDS == null ? "'" : ",'") + _wid + "'";
      }

      // Deletes the user's other membership rows, which are the old ones. With an empty input
      // array _WIDS stays null, so every membership of the user is removed.
      ServerUserDataBaseModify("Delete From WorkGroupUserList WHERE UserNo ='" + SQLTool.GetDataStr(userNo) + "'" + (_WIDS == null ? "" : " And WId Not In (" + _WIDS + ")"), "ServerUserModifyWorkGroup");
      return true;
    }

    /// <summary>
    /// 服务器用户管理(修改用户工作组,派到一个组)
    /// </summary>
    /// <param name="userNolist"></param>
    /// <param name="WorkGroupId"></param>
    /// <returns></returns>
    public static bool ServerUserModifyWorkGroup(string[] userNolist, string WorkGroupId)
    {
      // Quoted IN list of the users, used later to delete their old memberships.
      string _LIST = null;
      for (int i = 0; i < userNolist.Length; i++)
      {
        string _fid = userNolist[i];
        if (i != userNolist.Length - 1)
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "',";
        else
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "'";
      }

      string _WIDS = null;
      // All memberships go in a single INSERT … SELECT … UNION SELECT statement, one SELECT per
      // user. Because each row carries a distinct new WId, UNION merges none of them.
      StringBuilder tempSb = new StringBuilder("INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) ");
      for (int i = 0; i < userNolist.Length; i++)
      {
        string _wid = Guid.NewGuid().ToString("N");
        _WIDS += (i == 0 ? "'" : ",'") + _wid + "'";
        // The last SELECT is written without a trailing UNION so that the statement ends cleanly.
        if (i == userNolist.Length - 1)
          tempSb.Append("SELECT  '" + _wid + "','" + SQLTool.GetDataStr(userNolist[i]) + "','" + SQLTool.GetDataStr(WorkGroupId) + "' ");
        else
          tempSb.Append("SELECT  '" + _wid + "','" + SQLTool.GetDataStr(userNolist[i]) + "','" + SQLTool.GetDataStr(WorkGroupId) + "' UNION ");
      }
      // If the combined insert fails, nothing has been deleted yet, so the users keep their
      // previous groups.
      if (!ServerUserDataBaseModify(tempSb.ToString(), "ServerUserModifyWorkGroup"))
        return false;

      // For each listed user, every membership except the row just inserted is removed, so each
      // user ends up in WorkGroupId alone.
      ServerUserDataBaseModify("Delete From WorkGroupUserList WHERE UserNo In (" + _LIST + ") And WId Not In (" + _WIDS + ")", "ServerUserModifyWorkGroup");
      return true;
    }

    /// <summary>
    /// 服务器用户管理(得到管理用户信息)
    /// </summary>
    /// <param name="userNo"></param>
    /// <returns></returns>
    public static DataTable ServerUserGetInfo(string userNo)
    {
      try
      {
        string _sqlTxt = "Select UserNo,UserTName,UserDetail,UserTel,UserIcon,UserMobile,UserEmail,UserSex,UserZW,UserRemark,UserAddress,UserWebSite,UserLevel,UserAge,UserRestrict From UserList Where UserNo ='" + SQLTool.GetDataStr(userNo) + "'";
        DataTable tempdt = ServerUserDataBaseTable(_sqlTxt, "ServerUserGetInfo");
        // The table is named after the user number. If the read returned null, this line throws,
        // and the empty catch returns null.
        tempdt.TableName = userNo;
        return tempdt;
      }
      catch { }
      return null;
    }

    /// <summary>
    /// 服务器用户管理(查找用户)
    /// </summary>
    /// <param name="userNo"></param>
    /// <returns></returns>
    public static DataTable ServerUserFind(string workGroup, string userNo, string userName)
    {
      DataTable tempdt = null;
      try
      {
        // A row matches when the user number contains userNo or the name contains userName.
        // Passing empty strings gives '%%' on both sides, which matches every member.
        string _sqlTxt = "SELECT WorkGroup.WorkGroupId, UserList.UserNo, UserList.UserTName, UserList.UserSex, UserList.UserZw, UserList.UserLevel, UserOnlineList.UserOnline FROM WorkGroupUserList INNER JOIN WorkGroup ON WorkGroupUserList.WorkGroupId = WorkGroup.WorkGroupId INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE (UserList.UserNo Like '%" + SQLTool.GetDataStr(userNo) + "%' Or UserList.UserTName Like '%" + SQLTool.GetDataStr(userName) + "%') ";
        // An empty workGroup string skips the group filter. Because the query comes from
        // WorkGroupUserList, users with no group never appear either way.
        if (workGroup != "")
          _sqlTxt += " And WorkGroupUserList.WorkGroupId = '" + SQLTool.GetDataStr(workGroup) + "'";
        _sqlTxt += " Order By UserList.UserTName";

        tempdt = ServerUserDataBaseTable(_sqlTxt, "ServerUserFind");
        if (tempdt == null)
          return null;

        // An empty result is disposed and reported as null, the same as a failed query.
        if (tempdt.Rows.Count == 0)
        {
          tempdt.Dispose();
          return null;
        }

        return tempdt;
      }
      catch { }
      return tempdt;
    }

    /// <summary>
    /// 服务器用户管理(得到用户所属工作组)
    /// </summary>
    /// <param name="userNo"></param>
    /// <returns></returns>
    public static string[] ServerUserGetWorkGroupList(string userNo)
    {
      try
      {
        // Each membership row is mapped to a readable group path, not to the group id.
        string _sqlTxt = "Select UserNo,WorkGroupId From WorkGroupUserList Where UserNo ='" + SQLTool.GetDataStr(userNo) + "'";
        DataTable tempdt = ServerUserDataBaseTable(_sqlTxt, "ServerUserGetWorkGroupList");
        if (tempdt == null)
          return null;

        if (tempdt.Rows.Count == 0)
          return null;
        string[] _userWorkGroup = new string[tempdt.Rows.Count];
        for (int i = 0; i < tempdt.Rows.Count; i++)
        {
          // Each call to the path helper runs its own query, and a further one for every ancestor
          // it walks through.
          _userWorkGroup[i] = ServerUserGetWorkGroupList_Name(tempdt.Rows[i]["WorkGroupId"].ToString());
        }
        tempdt.Dispose();
        return _userWorkGroup;
      }
      catch { }
      return null;
    }

    /// <summary>
    /// 服务器用户管理(得到用户所在的工作组名称)
    /// </summary>
    /// <param name="WorkGroupId"></param>
    /// <returns></returns>
    private static string ServerUserGetWorkGroupList_Name(string WorkGroupId)
    {
      // Builds a backslash-separated path by walking up the parent ids. A parent id of "1" marks
      // the top, so a group C under B, whose parent is "1", yields "B\C".
      string _ID = null;
      try
      {
        DataTable _Dt = ServerUserDataBaseTable("Select WorkGroupId,PWorkGroupId,WorkGroupName From WorkGroup Where WorkGroupId ='" + SQLTool.GetDataStr(WorkGroupId) + "'", "ClientGetUserWorkGroup_Item");
        if (_Dt == null)
          return _ID;

        if (_Dt.Rows.Count > 0)
          _ID = _Dt.Rows[0]["WorkGroupName"].ToString();

        // The row count is checked before the parent is read, so an unknown id simply yields null
        // here.
        if (_Dt.Rows.Count > 0 && _Dt.Rows[0]["PWorkGroupId"].ToString() != "1")
        {
          string _PName = ServerUserGetWorkGroupList_Name(_Dt.Rows[0]["PWorkGroupId"].ToString());
          // If the parent's name cannot be resolved, the group's own name is returned without any
          // prefix.
          if (_PName != null)
            _ID = _PName + "\\" + _ID;
        }
        _Dt.Dispose();
      }
      catch { }
      return _ID;
    }

    /// <summary>
    /// 服务器用户管理(得到用户所属工作组)
    /// </summary>
    /// <param name="userNo"></param>
    /// <returns></returns>
    public static string[] ServerUserGetWorkGroup(string userNo)
    {
      try
      {
        // Returns the raw WorkGroupId values, with no name lookup. It returns null both for a user
        // with no groups and on failure.
        string _sqlTxt = "Select UserNo,WorkGroupId From WorkGroupUserList Where UserNo ='" + SQLTool.GetDataStr(userNo) + "'";
        DataTable tempdt = ServerUserDataBaseTable(_sqlTxt, "ClientGetUserWorkGroup");
        if (tempdt == null)
          return null;

        if (tempdt.Rows.Count == 0)
          return null;
        string[] _userWorkGroup = new string[tempdt.Rows.Count];
        for (int i = 0; i < tempdt.Rows.Count; i++)
        {
          _userWorkGroup[i] = tempdt.Rows[i]["WorkGroupId"].ToString();
        }
        tempdt.Dispose();
        return _userWorkGroup;
      }
      catch { }
      return null;
    }

    /// <summary>
    /// 服务器用户管理(得到用户所在的工作组名称)
    /// </summary>
    /// <param name="WorkGroupId"></param>
    /// <returns></returns>
    public static string ServerUserGetWorkGroup_Name(string WorkGroupId)
    {
      // Public variant of the path builder, with the same recursion but fewer checks than the
      // private helper above.
      string _ID = null;
      try
      {
        DataTable _Dt = ServerUserDataBaseTable("Select WorkGroupId,PWorkGroupId,WorkGroupName From WorkGroup Where WorkGroupId ='" + SQLTool.GetDataStr(WorkGroupId) + "'", "ClientGetUserWorkGroup_Item");
        if (_Dt == null)
          return _ID;

        if (_Dt.Rows.Count > 0)
          _ID = _Dt.Rows[0]["WorkGroupName"].ToString();

        // Row 0 is read without a row-count check. For an unknown id this throws, and the empty
        // catch returns null.
        if (_Dt.Rows[0]["PWorkGroupId"].ToString() != "1")
        {
          // The parent's result is prefixed without a null check. When a parent cannot be
          // resolved, null + "\\" + "C" gives "\C".
          _ID = ServerUserGetWorkGroup_Name(_Dt.Rows[0]["PWorkGroupId"].ToString()) + "\\" + _ID;
        }
        _Dt.Dispose();
      }
      catch { }
      return _ID;
    }
    #region 用户角色管理
    /// <summary>
    /// 得到用户角色列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerUserRoleGetTable()
    {
      // DESC applies only to RoleName, so rows are sorted by IsDefault ascending and then by name
      // in reverse order.
      string _sqlTxt = "Select * From RoleTable Order By IsDefault,RoleName DESC";
      return ServerUserDataBaseTable(_sqlTxt, "ServerUserRoleGetTable");
    }
    /// <summary>
    /// 得到用户角色信息
    /// </summary>
    /// <param name="RoleId"></param>
    /// <returns></returns>
    public static DataTable ServerUserRoleGetInfo(string RoleId)
    {
      string _sqlTxt = "Select * From RoleTable Where RoleId = '" + SQLTool.GetDataStr(RoleId) + "'";
      return ServerUserDataBaseTable(_sqlTxt, "ServerUserRoleGetInfo");
    }
    /// <summary>
    /// 添加用户角色
    /// </summary>
    /// <param name="RoleId"></param>
    /// <param name="RoleName"></param>
    /// <returns></returns>
    public static bool ServerUserRoleAdd(string RoleId, string RoleName)
    {
      string _sqlTxt = "INSERT INTO RoleTable(RoleId,RoleName) VALUES ('" + SQLTool.GetDataStr(RoleId) + "','" + SQLTool.GetDataStr(RoleName) + "')";
      return ServerUserDataBaseModify(_sqlTxt, "ServerUserRoleAdd");
    }
    /// <summary>
    /// 修改用户角色
    /// </summary>
    /// <param name="RoleId"></param>
    /// <param name="RoleName"></param>
    /// <returns></returns>
    public static bool ServerUserRoleModify(string RoleId, string RoleName)
    {
      string _sqlTxt = "UPDATE RoleTable SET RoleName ='" + SQLTool.GetDataStr(RoleName) + "' Where RoleId ='" + SQLTool.GetDataStr(RoleId) + "'";
      return ServerUserDataBaseModify(_sqlTxt, "ServerUserRoleModify");
    }
    /// <summary>
    /// 删除角色
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserRoleDel(string RoleId)
    {
      // Only roles with IsDefault = 0 can be deleted by this statement, so deleting a default role
      // changes no rows.
      bool _bool = ServerUserDataBaseModify("Delete From RoleTable WHERE RoleId ='" + SQLTool.GetDataStr(RoleId) + "' And IsDefault = 0", "ServerUserRoleDel");
      if (_bool)
      {
        // When the delete reports success, users who held the role are moved to the role id
        // 'Users'.
        ServerUserDataBaseModify("UPDATE UserList SET UserRole ='Users' Where  UserRole ='" + SQLTool.GetDataStr(RoleId) + "'", "ServerUserRoleDel");
      }

      return _bool;
    }
    /// <summary>
    /// 得到角色资料列表
    /// </summary>
    /// <param name="RoleId"></param>
    /// <returns></returns>
    public static DataTable ServerUserRoleItemGetTable(string RoleId)
    {
      string _sqlTxt = "Select * From RoleTableItem Where RoleId ='" + SQLTool.GetDataStr(RoleId) + "'";
      return ServerUserDataBaseTable(_sqlTxt, "ServerUserRoleItemGetTable");
    }
    /// <summary>
    /// 许可设置
    /// </summary>
    /// <param name="RoleId"></param>
    /// <param name="RoleItemName"></param>
    /// <param name="RoleItemValue"></param>
    /// <returns></returns>
    public static bool ServerUserRoleItemAdd(string RoleId, string[] RoleItemName, string[] RoleItemValue)
    {
      // An empty name array returns true at once and keeps the role's existing items.
      if (RoleItemName.Length == 0)
        return true;

      // All of the role's items are deleted first, and the result of that delete is not checked.
      // The insert below then rewrites the full set.
      ServerUserDataBaseModify("Delete From RoleTableItem WHERE RoleId ='" + SQLTool.GetDataStr(RoleId) + "'", "ServerUserRoleItemAdd");

      StringBuilder tempSb = new StringBuilder("INSERT INTO RoleTableItem(RoleId,RoleItemName,RoleItemValue) ");
      // RoleItemValue must have at least as many entries as RoleItemName, because it is indexed in
      // step. UNION also merges identical name and value pairs, so a pair listed twice is stored
      // once.
      for (int i = 0; i < RoleItemName.Length; i++)
      {
        if (i == RoleItemName.Length - 1)
          tempSb.Append("SELECT  '" + SQLTool.GetDataStr(RoleId) + "','" + SQLTool.GetDataStr(RoleItemName[i]) + "','" + SQLTool.GetDataStr(RoleItemValue[i]) + "' ");
        else
          tempSb.Append("SELECT  '" + SQLTool.GetDataStr(RoleId) + "','" + SQLTool.GetDataStr(RoleItemName[i]) + "','" + SQLTool.GetDataStr(RoleItemValue[i]) + "' UNION ");
      }
      return ServerUserDataBaseModify(tempSb.ToString(), "ServerUserRoleItemAdd");
    }

    /// <summary>
    /// 许可设置(单记录)
    /// </summary>
    /// <param name="RoleId"></param>
    /// <param name="RoleItemName"></param>
    /// <param name="RoleItemValue"></param>
    /// <returns></returns>
    public static bool ServerUserRoleItemAdd(string RoleId, string RoleItemName, string RoleItemValue)
    {
      // Adds one item only when none with that name exists yet. An existing item is neither
      // updated nor overwritten.
      DataTable tempdt = ServerUserDataBaseTable("Select * From RoleTableItem Where RoleId ='" + SQLTool.GetDataStr(RoleId) + "' And RoleItemName ='" + SQLTool.GetDataStr(RoleItemName) + "'", "ServerUserRoleItemAdd");
      if (tempdt == null)
        return false;
      // Returns false both when the item already exists and when the lookup fails.
      if (tempdt.Rows.Count > 0)
      {
        tempdt.Dispose();
        return false;
      }

      return ServerUserDataBaseModify("INSERT INTO RoleTableItem(RoleId,RoleItemName,RoleItemValue) VALUES ('" + SQLTool.GetDataStr(RoleId) + "','" + SQLTool.GetDataStr(RoleItemName) + "','" + SQLTool.GetDataStr(RoleItemValue) + "')", "ServerUserRoleItemAdd(单记录)");
    }
    /// <summary>
    /// 得到角色用户列表
    /// </summary>
    /// <param name="RoleId"></param>
    /// <returns></returns>
    public static DataTable ServerUserRoleGetUserList(string RoleId)
    {
      string _sqlTxt = "SELECT UserNo,UserTName,UserSex,UserZW,UserTel,UserLevel FROM UserList Where UserRole ='" + SQLTool.GetDataStr(RoleId) + "'";
      return ServerUserDataBaseTable(_sqlTxt, "ServerUserRoleGetUserList");
    }

    /// <summary>
    /// 角色用户添加
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserRoleUserAdd(string RoleId, string[] userNolist)
    {
      string _LIST = null;
      for (int i = 0; i < userNolist.Length; i++)
      {
        string _fid = userNolist[i];
        if (i != userNolist.Length - 1)
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "',";
        else
          _LIST += "'" + SQLTool.GetDataStr(_fid) + "'";
      }
      // Assigns the role by overwriting UserRole for every listed user, replacing whatever role
      // each user held before.
      return ServerUserDataBaseModify("UPDATE UserList SET UserRole ='" + SQLTool.GetDataStr(RoleId) + "' Where  UserNo In (" + _LIST + ")", "ServerUserRoleUserAdd");
    }

    /// <summary>
    /// 删除角色中的用户
    /// </summary>
    /// <returns></returns>
    public static bool ServerUserRoleUserDelete(string[] userNolist)
    {
      // Removing users from a role means reassigning them to the 'Users' role id.
      return ServerUserRoleUserAdd("Users", userNolist);
    }
    #endregion
    /// <summary>
    /// 得到群组列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerMsgGroupGetListByCreator(string userno)
    {
      // Returns the groups in which the user's membership row has IsAdmin = 3, the value
      // ServerMsgGroupCreate gives the creator. Groups of type 1, which ReviseClearTempMsgGroup
      // purges, are left out.
      string _SqlText = "SELECT MsgGroupList.MsgGroupId, MsgGroupList.MsgGroupName, MsgGroupList.MsgGroupType, MsgGroupUserList.UserNo, MsgGroupUserList.IsAdmin FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId Where MsgGroupUserList.IsAdmin = 3 And MsgGroupUserList.UserNo ='" + SQLTool.GetDataStr(userno) + "' And MsgGroupList.MsgGroupType <> 1";
      return ServerUserDataBaseTable(_SqlText, "ServerMsgGroupGetListByCreator");
    }

    /// <summary>
    /// 得到群组列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerMsgGroupGetList()
    {
      // Each group's Creator is the member whose row has IsAdmin = 3, and UserCount comes from a
      // per-group subquery. A group without such a member is omitted, and a group with two of them
      // appears twice.
      string _SqlText = "select tt1.*,(select count(*) From MsgGroupUserList where MsgGroupId = tt1.MsgGroupId) UserCount from ( SELECT MsgGroupList.*, MsgGroupUserList.UserNo AS Creator, MsgGroupUserList.IsAdmin FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId AND MsgGroupUserList.IsAdmin = 3) as tt1 order by tt1.MsgGroupName";
      return ServerUserDataBaseTable(_SqlText, "ServerWorkGroupGetList");
    }

    /// <summary>
    /// 得到群组信息
    /// </summary>
    /// <param name="msggroupid"></param>
    /// <returns></returns>
    public static DataTable ServerMsgGroupGetInfo(string msggroupid)
    {
      // Same query as ServerMsgGroupGetList, limited to one group. It returns an empty table when
      // the group has no IsAdmin = 3 member.
      string _SqlText = "select tt1.*,(select count(*) From MsgGroupUserList where MsgGroupId = tt1.MsgGroupId) UserCount from ( SELECT MsgGroupList.*, MsgGroupUserList.UserNo AS Creator, MsgGroupUserList.IsAdmin FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId AND MsgGroupUserList.IsAdmin = 3) as tt1 Where tt1.MsgGroupId = '" + SQLTool.GetDataStr(msggroupid) + "'";
      return ServerUserDataBaseTable(_SqlText, "ServerWorkGroupGetList");
    }
    /// <summary>
    /// 得到群组用户个数
    /// </summary>
    /// <param name="msggroupid"></param>
    /// <returns></returns>
    public static int ServerMsgGroupGetUserCount(string msggroupid)
    {
      int _UserCount = 0;
      try
      {
        // Counts membership rows through the alias UserCount. Any failure leaves the count at 0.
        DataTable _dt = ServerUserDataBaseTable("select count(*) as UserCount from MsgGroupUserList Where MsgGroupId='" + SQLTool.GetDataStr(msggroupid) + "'", "ServerWorkGroupGetUserCount");
        if (_dt != null && _dt.Rows.Count > 0)
          _UserCount = int.Parse(_dt.Rows[0]["UserCount"].ToString());
      }
      catch { }

      return _UserCount;
    }

    /// <summary>
    /// 创建群组
    /// </summary>
    /// <returns></returns>
    public static bool ServerMsgGroupCreate(string msgGroupId, string msgGroupName, string msgGroupDetail, int msgGroupType, int MsgGroupLevel, string MsgGroupRemark, string userNo)
    {
      bool _bool = false;
      try
      {

        // The creation time is written as local time in yyyy-MM-dd HH:mm:ss form.
        // ReviseClearTempMsgGroup compares against strings in the same form.
        _bool = ServerUserDataBaseModify("INSERT INTO MsgGroupList(MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupType,MsgGroupLevel,MsgGroupRemark,MsgGroupCreateTime) VALUES ('" + SQLTool.GetDataStr(msgGroupId) + "','" + SQLTool.GetDataStr(msgGroupName) + "','" + SQLTool.GetDataStr(msgGroupDetail) + "'," + msgGroupType.ToString() + "," + MsgGroupLevel.ToString() + ",'" + SQLTool.GetDataStr(MsgGroupRemark) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')", "ServerMsgGroupCreate");
        if (_bool == false)
          return false;

        // The creator is added with IsAdmin 3, which is what the creator-based queries above look
        // for.
        _bool = ServerMsgGroupAddUserTo(msgGroupId, new string[] { userNo }, 3);
      }
      catch { }

      return _bool;
    }

    /// <summary>
    /// 修改群组属性
    /// </summary>
    /// <returns></returns>
    public static bool ServerMsgGroupModify(string msgGroupId, string msgGroupName, string msgGroupDetail, string msgGroupRemark, int MsgGroupLevel)
    {
      bool _bool = false;
      try
      {
        _bool = ServerUserDataBaseModify("UPDATE MsgGroupList SET MsgGroupName ='" + SQLTool.GetDataStr(msgGroupName) + "',MsgGroupDetail ='" + SQLTool.GetDataStr(msgGroupDetail) + "',MsgGroupRemark ='" + SQLTool.GetDataStr(msgGroupRemark) + "',MsgGroupLevel =" + MsgGroupLevel.ToString() + " WHERE MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'", "ServerMsgGroupModify");
      }
      catch { }
      return _bool;
    }

    /// <summary>
    /// 删除群组
    /// </summary>
    /// <param name="msgGroupId"></param>
    /// <returns></returns>
    public static bool ServerMsgGroupDel(string msgGroupId)
    {
      bool _bool = false;
      try
      {
        // Only this result is returned. The two message-database deletes below always run, and
        // their results are ignored.
        _bool = ServerUserDataBaseModify("Delete From MsgGroupList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'", "ServerMsgGroupDel");
        ServerUserMsgDataBaseModify("Delete From MsgGroupMessageTable Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'", "ServerMsgGroupDel");
        ServerUserMsgDataBaseModify("Delete From MsgGroupMessageUserList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'", "ServerMsgGroupDel");
      }
      catch { }
      return _bool;
    }

    /// <summary>
    /// 创建群组时把用户添加到群中
    /// </summary>
    /// <returns></returns>
    public static bool ServerMsgGroupAddUserTo(string msgGroupId, string[] userNo, int isAdmin)
    {
      // Adds users to a group, skipping those already in it, and writes matching rows into both
      // the message database and the user database.
      bool _bool = false;
      try
      {
        StringBuilder tempSb = new StringBuilder();
        List<string> NewUserNo = new List<string>();
        // NewUserNo starts as a copy of the input array, and tempSb collects the same ids as a
        // quoted IN list.
        for (int i = 0; i < userNo.Length; i++)
        {
          NewUserNo.Add(userNo[i]);
          if (i == userNo.Length - 1)
            tempSb.Append("'" + SQLTool.GetDataStr(userNo[i]) + "'");
          else
            tempSb.Append("'" + SQLTool.GetDataStr(userNo[i]) + "',");
        }

        // Looks up which of the requested users already belong to the group.
        DataTable tempdt = ServerUserDataBaseTable("Select UserNo From MsgGroupUserList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "' And UserNo IN (" + tempSb.ToString() + ")", "ClientMsgGroupAddUserTo(多用户)");
        if (tempdt == null)
          return false;

        for (int i = 0; i < tempdt.Rows.Count; i++)
        {
          // List.Remove drops only the first match, so an id passed twice stays once. Its two
          // identical SELECTs are later merged by UNION.
          NewUserNo.Remove(tempdt.Rows[i]["UserNo"].ToString());
        }
        tempdt.Dispose();

        // If every requested user is already a member, the method reports true and writes nothing.
        if (NewUserNo.Count == 0)
          return true;

        tempSb = new StringBuilder("INSERT INTO MsgGroupUserList(MsgGroupId,UserNo,IsAdmin) ");
        StringBuilder tempSbMsgGroupMessageUserList = new StringBuilder("INSERT INTO MsgGroupMessageUserList(MsgGroupId,UserNo) ");
        for (int i = 0; i < NewUserNo.Count; i++)
        {
          // Any leftover message-user row for the user is deleted first so that the insert below
          // cannot duplicate it.
          ServerUserMsgDataBaseModify("Delete From MsgGroupMessageUserList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "' And UserNo ='" + SQLTool.GetDataStr(NewUserNo[i]) + "'", "MsgGroupRemoveUser(adduser)");
          if (i == NewUserNo.Count - 1)
          {
            tempSb.Append("SELECT  '" + SQLTool.GetDataStr(msgGroupId) + "','" + SQLTool.GetDataStr(NewUserNo[i]) + "'," + isAdmin.ToString() + " ");
            tempSbMsgGroupMessageUserList.Append("SELECT  '" + SQLTool.GetDataStr(msgGroupId) + "','" + SQLTool.GetDataStr(NewUserNo[i]) + "' ");
          }
          else
          {
            tempSb.Append("SELECT  '" + SQLTool.GetDataStr(msgGroupId) + "','" + SQLTool.GetDataStr(NewUserNo[i]) + "'," + isAdmin.ToString() + " UNION ");
            tempSbMsgGroupMessageUserList.Append("SELECT  '" + SQLTool.GetDataStr(msgGroupId) + "','" + SQLTool.GetDataStr(NewUserNo[i]) + "' UNION ");
          }
        }

        // The message-database rows are inserted first, and memberships are written only if that
        // insert succeeds. If the membership insert then fails, the message-database rows remain.
        _bool = ServerUserMsgDataBaseModify(tempSbMsgGroupMessageUserList.ToString(), "ClientMsgGroupAddUserTo(多用户MsgGroupMessageUserList)");
        if (_bool)
        {
          _bool = ServerUserDataBaseModify(tempSb.ToString(), "ClientMsgGroupAddUserTo(多用户)");
        }
      }
      catch { }
      return _bool;
    }

    /// <summary>
    /// 在群组中删除用户
    /// </summary>
    /// <returns></returns>
    public static bool ServerMsgGroupRemoveUser(string msgGroupId, string[] userNolist)
    {
      try
      {
        // Both null and empty lists return false without touching either database.
        if (userNolist == null)
          return false;
        if (userNolist.Length == 0)
          return false;

        string _LIST = null;
        for (int i = 0; i < userNolist.Length; i++)
        {
          string _fid = userNolist[i];
          if (i != userNolist.Length - 1)
            _LIST += "'" + SQLTool.GetDataStr(_fid) + "',";
          else
            _LIST += "'" + SQLTool.GetDataStr(_fid) + "'";
        }
        // The membership delete decides the return value. The matching message-database delete
        // runs regardless, and its result is ignored.
        bool _State = ServerUserDataBaseModify("Delete From MsgGroupUserList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "' And UserNo In (" + _LIST + ")", "ServerMsgGroupRemoveUser");
        ServerUserMsgDataBaseModify("Delete From MsgGroupMessageUserList Where MsgGroupId ='" + SQLTool.GetDataStr(msgGroupId) + "' And UserNo In (" + _LIST + ")", "ServerMsgGroupRemoveUser(MsgGroupMessageUserList)");

        return _State;
      }
      catch { }
      return false;
    }

    /// <summary>
    /// 得到群组用户列表
    /// </summary>
    /// <param name="msgGroupId"></param>
    /// <returns></returns>
    public static DataTable ServerMsgGroupGetUserList(string msgGroupId)
    {
      DataTable tempdt = null;
      try
      {
        // The inner join leaves out members who have no UserList row.
        tempdt = ServerUserDataBaseTable("SELECT MsgGroupUserList.UserNo, MsgGroupUserList.IsAdmin, UserList.UserTName FROM MsgGroupUserList INNER JOIN UserList ON MsgGroupUserList.UserNo = UserList.UserNo WHERE (MsgGroupUserList.MsgGroupId = '" + SQLTool.GetDataStr(msgGroupId) + "')", "ServerMsgGroupGetUserList");
      }
      catch { }
      return tempdt;
    }
    #endregion

    #region 网络端口映射

    /// <summary>
    /// 得到端口映射列表
    /// </summary>
    /// <returns></returns>
    public static DataTable MappingPortGetServerList()
    {
      // Returns every port-mapping row from the main database.
      return ServerMainGetDataTable("Select * From MappingPortServerList", "GetMappingPortServerList");
    }

    /// <summary>
    /// 修改端口映射表
    /// </summary>
    /// <param name="mid"></param>
    /// <param name="detail"></param>
    /// <param name="ipaddress"></param>
    /// <returns></returns>
    public static bool MappingPortModify(string mid, string detail, string ipaddress, int state)
    {
      // Replaces the detail, the address and the integer state of the mapping with this MId.
      return ServerMainDataBaseModify("UPDATE MappingPortServerList SET MappingServerDetail ='" + SQLTool.GetDataStr(detail) + "',MappingServerAddress ='" + SQLTool.GetDataStr(ipaddress) + "',MappingState =" + state.ToString() + " Where MId ='" + SQLTool.GetDataStr(mid) + "'", "MappingPortModify");
    }

    /// <summary>
    /// 添加端口映射
    /// </summary>
    /// <param name="mid"></param>
    /// <param name="detail"></param>
    /// <param name="ipaddress"></param>
    /// <returns></returns>
    public static bool MappingPortInsert(string mid, string detail, string ipaddress, int state)
    {
      // Adds a mapping row. The caller supplies the MId, and this method does not check whether it
      // already exists.
      return ServerMainDataBaseModify("INSERT INTO MappingPortServerList(MId,MappingServerDetail,MappingServerAddress,MappingState) VALUES ('" + SQLTool.GetDataStr(mid) + "','" + SQLTool.GetDataStr(detail) + "','" + SQLTool.GetDataStr(ipaddress) + "'," + state.ToString() + ")", "MappingPortInsert");
    }

    /// <summary>
    /// 删除端口映射
    /// </summary>
    /// <param name="mid"></param>
    /// <returns></returns>
    public static bool MappingPortDel(string mid)
    {
      // Deletes a single mapping by MId.
      return ServerMainDataBaseModify("Delete From MappingPortServerList WHERE MId ='" + SQLTool.GetDataStr(mid) + "'", "MappingPortDel");
    }

    /// <summary>
    /// 清空端口映射
    /// </summary>
    /// <returns></returns>
    public static bool MappingPortClear()
    {
      // Deletes every mapping row, with no filter.
      return ServerMainDataBaseModify("Delete From MappingPortServerList", "MappingPortClear");
    }
    #endregion

    #region 系统消息

    /// <summary>
    /// 系统消息添加
    /// </summary>
    /// <param name="MsgId"></param>
    /// <param name="MsgTitle"></param>
    /// <param name="MsgDetail"></param>
    /// <param name="MsgType"></param>
    /// <param name="SubServerName"></param>
    /// <returns></returns>
    public static bool SystemMsgAdd(string MsgId, string MsgTitle, string MsgDetail, int MsgType, string SubServerName)
    {
      // Timestamps the message with the current local time in yyyy-MM-dd HH:mm:ss form, which
      // ReviseClearSystemMsg later compares against.
      return ServerMainDataBaseModify("INSERT INTO SystemMsgTable(MsgId,MsgTitle,MsgDetail,MsgDateTime,MsgType,SubServerName) VALUES ('" + SQLTool.GetDataStr(MsgId) + "','" + SQLTool.GetDataStr(MsgTitle) + "','" + SQLTool.GetDataStr(MsgDetail) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'," + MsgType.ToString() + ",'" + SQLTool.GetDataStr(SubServerName) + "')", "SystemMsgAdd");
    }
    #endregion

    #region 网站连接标签
    /// <summary>
    /// 得到所有网站连接列表
    /// </summary>
    /// <returns></returns>
    public static DataTable ServerLinkLabelGetList()
    {
      // Returns the links sorted by LSort, then by title.
      return ServerMainGetDataTable("Select * From LinkLabelTable Order By LSort,LTitle", "ServerLinkLabelGetList");
    }

    /// <summary>
    /// 得到网站连接详细信息
    /// </summary>
    /// <param name="LId"></param>
    /// <returns></returns>
    public static DataTable ServerLinkLabelGetDetail(string LId)
    {
      // Returns every column of one link, including the icon bytes that ServerLinkLabelModify uses
      // to restore the row.
      return ServerMainGetDataTable("Select * From LinkLabelTable Where LId ='" + SQLTool.GetDataStr(LId) + "'", "ServerLinkLabelGetDetail");
    }

    /// <summary>
    /// 添加链接
    /// </summary>
    /// <param name="LId"></param>
    /// <param name="LTitle"></param>
    /// <param name="LLinkAddress"></param>
    /// <param name="LIcon"></param>
    /// <param name="LSort"></param>
    /// <param name="LType"></param>
    /// <param name="LNewWindow"></param>
    /// <param name="SubServerName"></param>
    /// <param name="LLinkType"></param>
    /// <returns></returns>
    public static bool ServerLinkLabelAdd(string LId, string LTitle, string LLinkAddress, byte[] LIcon, int LSort, int LType, int LNewWindow, string SubServerName, int LLinkType)
    {
      // Uses the parameterized insert because the icon is a byte[]. The two arrays must list
      // columns and values in the same order.
      return ServerMainDataBaseInsertData("LinkLabelTable",new string[]{"LId", "LTitle", "LLinkAddress", "LIcon", "LSort", "LType", "LNewWindow", "SubServerName", "LLinkType"},new object[]{LId,LTitle,LLinkAddress,LIcon,LSort,LType,LNewWindow,SubServerName,LLinkType }, "ServerLinkLabelAdd");
    }

    /// <summary>
    /// 修改网站连接
    /// </summary>
    /// <param name="LId"></param>
    /// <param name="LTitle"></param>
    /// <param name="LLinkAddress"></param>
    /// <param name="LIcon"></param>
    /// <param name="LSort"></param>
    /// <param name="LType"></param>
    /// <param name="LNewWindow"></param>
    /// <param name="SubServerName"></param>
    /// <param name="LLinkType"></param>
    /// <returns></returns>
    public static bool ServerLinkLabelModify(string LId, string LTitle, string LLinkAddress, byte[] LIcon, int LSort, int LType, int LNewWindow, string SubServerName, int LLinkType)
    {
      // The old row is read before anything changes so that it can be restored. The edit itself is
      // performed as a delete followed by an add.
      DataTable _OldDt = ServerLinkLabelGetDetail(LId);
      // If the delete fails, nothing has changed, and the method returns false.
      if (!ServerLinkLabelDelete(LId))
        return false;

      if (ServerLinkLabelAdd(LId, LTitle, LLinkAddress, LIcon, LSort, LType, LNewWindow, SubServerName, LLinkType))
        return true;

      try
      {
        if (_OldDt != null && _OldDt.Rows.Count > 0)
        {
          DataRow _Row = _OldDt.Rows[0];
          // If the new row cannot be added, the old values are re-added. The `as byte[]` cast
          // turns a DBNull icon into null.
          ServerLinkLabelAdd(LId, _Row["LTitle"].ToString(), _Row["LLinkAddress"].ToString(), _Row["LIcon"] as byte[], Convert.ToInt32(_Row["LSort"]), Convert.ToInt32(_Row["LType"]), Convert.ToInt32(_Row["LNewWindow"]), _Row["SubServerName"].ToString(), Convert.ToInt32(_Row["LLinkType"]));
        }
      }
      catch { }
      // Reaching this line means the edit failed, whether or not the restore succeeded.
      return false;
    }

    /// <summary>
    /// 删除网站连接
    /// </summary>
    /// <param name="LId"></param>
    /// <returns></returns>
    public static bool ServerLinkLabelDelete(string LId)
    {
      return ServerMainDataBaseModify("Delete From LinkLabelTable WHERE LId ='" + SQLTool.GetDataStr(LId) + "'", "ServerLinkLabelDelete");
    }
    #endregion

    #region 修正时的

    /// <summary>
    /// 修正文件发送限制大小过小时
    /// </summary>
    public static void ReviseSendFileAccess()
    {
      // Sets the item named 文件发送限制大小 (file-send size limit) to 10000 for the Admin and TeamLeader
      // roles. Other roles keep their values.
      ServerUserDataBaseModify("UPDATE RoleTableItem SET RoleItemValue =10000 Where RoleId ='Admin' And RoleItemName = '文件发送限制大小'", "ReviseSendFileAccess");
      ServerUserDataBaseModify("UPDATE RoleTableItem SET RoleItemValue =10000 Where RoleId ='TeamLeader' And RoleItemName = '文件发送限制大小'", "ReviseSendFileAccess");
    }

    /// <summary>
    /// 清理超时的在线用户
    /// </summary>
    /// <returns></returns>
    public static bool ReviseOnlineUserList()
    {
      // Removes online entries whose last activity is 7 minutes old or older. A user last seen 8
      // minutes ago is removed, while one seen 5 minutes ago is kept.
      return ServerUserDataBaseModify("Delete From UserOnlineList WHERE UserLastDateTime <=@UserLastDateTime", new string[] { "UserLastDateTime" }, new object[] { DateTime.Now.AddMinutes(-7).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseOnlineUserList");
    }

    /// <summary>
    /// 修正用户好友分组设置
    /// </summary>
    /// <returns></returns>
    public static bool ReviseUserFriendGetReset()
    {
      // Sets every friend group's parent to '1', with no filter, so all groups end up directly
      // under the top level.
      return ServerUserDataBaseModify("UPDATE UserFriendGroupList SET PFriendGroupId ='1'", "ReviseUserFriendGetReset");
    }

    /// <summary>
    /// 修正用户好友重复
    /// </summary>
    /// <returns></returns>
    public static bool ReviseUserFriendListReset()
    {
      // Keeps only the highest cid for each (userno, friendid) pair. With cids 4, 9 and 12 for one
      // pair, rows 4 and 9 are deleted. Wrapping the subquery in a derived table lets MySQL accept
      // a subquery on the table being deleted from.
      return ServerUserDataBaseModify("DELETE FROM UserFriendList WHERE cid NOT IN (SELECT cid FROM (SELECT MAX(cid) cid FROM UserFriendList GROUP BY userno,friendid) AS tab1)", "ReviseUserFriendListReset");
    }

    /// <summary>
    /// 手动修正发送文件的名称
    /// </summary>
    public static void ReviseUserGroupSendFile()
    {
      try
      {
        // DISTINCT reduces the work to one update per text value.
        DataTable _DT = ServerUserMsgDataBaseTable("Select DISTINCT  ShowText From SendFileTempTable Where SendFileState = 0", "ReviseUserGroupSendFile");
        if (_DT == null)
          return;
        for (int i = 0; i < _DT.Rows.Count; i++)
        {
          try
          {
            // Text that already contains a newline is skipped, so running this method again does
            // not split it a second time.
            if (_DT.Rows[i]["ShowText"].ToString().IndexOf("\n") != -1)
              continue;

            string _ShowText = _DT.Rows[i]["ShowText"].ToString();
            // Inserts a newline after the first 32 characters, so a 40-character text becomes 32
            // characters, a newline and 8 characters. Text shorter than 32 characters throws, and
            // the inner catch skips that row.
            string _ShowText_New = _ShowText.Substring(0, 32) + "\n" + _ShowText.Substring(32);
            // The update matches on the old text, so every row sharing that ShowText is changed
            // together.
            ServerUserMsgDataBaseModify("UPDATE SendFileTempTable SET ShowText ='" + SQLTool.GetDataStr(_ShowText_New) + "' Where ShowText ='" + SQLTool.GetDataStr(_ShowText) + "'", "ReviseUserGroupSendFile");
          }
          catch
          {
          }
        }
        _DT.Dispose();
      }
      catch
      {
      }
    }


    /// <summary>
    /// 修正工作组
    /// </summary>
    public static void ReviseWorkGroupTable()
    {
      //初版默认添加了1的工作组
      ServerUserDataBaseModify("UPDATE WorkGroup SET WorkGroupId ='" + Guid.NewGuid().ToString("N").Substring(16) + "' Where WorkGroupId ='1'", "ServerWorkGroupModify");
      //添加工作组限制
      ServerUserDataBaseModify("ALTER TABLE WorkGroup  ADD WorkGroupRestrict VARCHAR(1000)", "ServerWorkGroupModify");
    }

    /// <summary>
    /// 修正用户列表内容
    /// </summary>
    public static void ReviseUserListTable()
    {
      //添加用户限制
      ServerUserDataBaseModify("ALTER TABLE UserList ADD UserRestrict VARCHAR(1000)", "ReviseUserListTable");
      //添加用户密码锁定
      ServerUserDataBaseModify("ALTER TABLE UserList ADD PatternLock VARCHAR(100)", "ReviseUserListTable");
    }

    /// <summary>
    /// 修正群组用户列表
    /// </summary>
    public static void ReviseMsgGroupUserListTable()
    {
      // Adds the column. On a second run the ALTER fails, is logged by the wrapper, and the method
      // carries on.
      ServerUserDataBaseModify("ALTER TABLE MsgGroupUserList ADD MsgGroupUserName VARCHAR(500)", "ReviseMsgGroupUserListTable");
      try
      {
        // Reconciles memberships in the user database with MsgGroupMessageUserList in the message
        // database. Both tables are loaded in full into memory.
        DataTable tempSQLServerOnlineUserList = ServerUserDataBaseTable("Select MsgGroupId,UserNo From MsgGroupUserList", "ReviseMsgGroupUserListTable");
        if (tempSQLServerOnlineUserList == null)
          return;
        DataTable tempSQLServerGroupMessageUserList = ServerUserMsgDataBaseTable("Select MsgGroupId,UserNo From MsgGroupMessageUserList", "ReviseMsgGroupUserListTable");
        if (tempSQLServerGroupMessageUserList == null)
          return;
        for (int n = 0; n < tempSQLServerOnlineUserList.Rows.Count; n++)
        {
          // Looks up the matching message-user row in the in-memory copy by user number and group
          // id.
          DataRow[] UserRows = tempSQLServerGroupMessageUserList.Select("UserNo='" + tempSQLServerOnlineUserList.Rows[n]["UserNo"].ToString() + "' And MsgGroupId='" + tempSQLServerOnlineUserList.Rows[n]["MsgGroupId"].ToString() + "'");
          if (UserRows.Length != 0)
          {
            // Marking the row deleted affects only the in-memory table. It records that the
            // membership has a matching row.
            UserRows[0].Delete();
          }
          else
          {
            // A membership with no message-user row gets one, with MsgIdList set to the current
            // time including milliseconds.
            ServerUserMsgDataBaseModify("INSERT INTO MsgGroupMessageUserList(MsgGroupId,UserNo,MsgIdList) VALUES ('" + SQLTool.GetDataStr(tempSQLServerOnlineUserList.Rows[n]["MsgGroupId"].ToString()) + "','" + SQLTool.GetDataStr(tempSQLServerOnlineUserList.Rows[n]["UserNo"].ToString()) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") + "')", "ReviseMsgGroupUserListTable");
          }
        }
        // AcceptChanges drops the rows marked deleted, so the rows left over are message-user
        // entries that have no membership.
        tempSQLServerGroupMessageUserList.AcceptChanges();
        for (int x = 0; x < tempSQLServerGroupMessageUserList.Rows.Count; x++)
        {
          // Each leftover entry is removed through ServerMsgGroupRemoveUser, which deletes it from
          // both databases.
          ServerMsgGroupRemoveUser(tempSQLServerGroupMessageUserList.Rows[x]["MsgGroupId"].ToString(), new string[] { tempSQLServerGroupMessageUserList.Rows[x]["UserNo"].ToString() });
        }
        tempSQLServerOnlineUserList.Dispose();
        tempSQLServerGroupMessageUserList.Dispose();
      }
      catch (Exception ex)
      {
        SelnoRex_Server_LogFile_Class.Write_LogFile("修正群组用户弃常:" + ex.ToString());
      }


    }

    /// <summary>
    /// 修正不能离线发送信息,语音等的错误
    /// </summary>
    public static void ReviseMsgGroupMobileMsg()
    {
      // Adds one column to the message-user table. If the column already exists, the failure is
      // logged and ignored.
      ServerUserMsgDataBaseModify("ALTER TABLE MsgGroupMessageUserlist ADD MsgIdListPro VARCHAR(100)", "ReviseMsgGroupMobileMsg");

      // This form lists the new columns after a single ADD, while the next statement repeats ADD
      // for each column. Each form suits one of the two supported engines, and whichever one the
      // current engine rejects is logged and ignored.
      ServerUserMsgDataBaseModify("ALTER TABLE RecordSoundTempTable ADD IsMobileSend VARCHAR(100), IsMobileRecv VARCHAR(100), IsComputRecv VARCHAR(100), RecordPath VARCHAR(200)", "ReviseRecordSoundTempTable");
      ServerUserMsgDataBaseModify("ALTER TABLE RecordSoundTempTable ADD IsMobileSend VARCHAR(100), ADD IsMobileRecv VARCHAR(100), ADD IsComputRecv VARCHAR(100),ADD RecordPath VARCHAR(200)", "ReviseRecordSoundTempTable");

      // Adds the SendIdGroup column to the file table. A repeat run fails harmlessly in the same
      // way.
      ServerUserMsgDataBaseModify("ALTER TABLE SendFileTempTable ADD SendIdGroup VARCHAR(50)", "SendFileTempTable");
    }

    /// <summary>
    /// 修正群组消息表增加字段
    /// </summary>
    public static void ReviseMsgGroupMessageTable()
    {
      // Adds the MsgDataTimeStr column. A repeat run is logged and ignored.
      ServerUserMsgDataBaseModify("ALTER TABLE MsgGroupMessageTable ADD MsgDataTimeStr VARCHAR(50)", "ReviseMsgGroupMessageTable");
    }

    /// <summary>
    /// 处理存在的临时群,且已经过了。
    /// </summary>
    /// <param name="outdate"></param>
    public static void ReviseClearTempMsgGroup(int outdate)
    {
      try
      {
        // Selects temporary groups, which are type 1, created outdate days ago or earlier.
        string _sqltxt = "Select MsgGroupId From MsgGroupList Where MsgGroupType =1 And MsgGroupCreateTime <='" + DateTime.Now.AddDays(-outdate).ToString("yyyy-MM-dd HH:mm:ss") + "'";
        DataTable tempdt = ServerUserDataBaseTable(_sqltxt, "ReviseClearTempMsgGroup");
        if (tempdt == null)
          return;

        for (int i = 0; i < tempdt.Rows.Count; i++)
        {
          //先取群组最后一次对话时间,如果没有对话则直接删除，如果过期则直接删除
          string _sqltxt_Lasttime = "";
          // The query for the latest message uses TOP 1 on SQL Server and LIMIT 1 on MySQL, chosen
          // from the engine type read from configuration.
          switch (_DataBaseType)
          {
            case MineVo.DataBaseType.SQLServer:
              _sqltxt_Lasttime = "SELECT Top 1 MsgDataTime FROM MsgGroupMessageTable Where MsgGroupId='" + SQLTool.GetDataStr(tempdt.Rows[i]["MsgGroupId"].ToString()) + "' ORDER BY MsgDataTime DESC";
              break;
            case MineVo.DataBaseType.MySql:
              _sqltxt_Lasttime = "SELECT MsgDataTime FROM MsgGroupMessageTable Where MsgGroupId='" + SQLTool.GetDataStr(tempdt.Rows[i]["MsgGroupId"].ToString()) + "' ORDER BY MsgDataTime DESC LIMIT 1 ";
              break;
          }

          // If the message lookup fails, the group is left alone, and the loop moves on to the
          // next one.
          DataTable dt_Lasttime = ServerUserMsgDataBaseTable(_sqltxt_Lasttime, "ReviseClearTempMsgGroup");
          if (dt_Lasttime == null)
            continue;

          // A group that never had a message is deleted at once, from the group list and from both
          // message tables.
          if (dt_Lasttime.Rows.Count == 0)
          {
            ServerUserDataBaseModify("Delete From MsgGroupList WHERE MsgGroupId=@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup");
            ServerUserMsgDataBaseModify("Delete From MsgGroupMessageTable WHERE MsgGroupId =@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup(MsgGroupMessageTable)");
            ServerUserMsgDataBaseModify("Delete From MsgGroupMessageUserlist WHERE MsgGroupId =@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup(MsgGroupMessageUserlist)");
          }
          else
          {
            // With outdate 7, a group whose last message is 3 days old is kept, while one whose
            // last message is 10 days old is deleted.
            DateTime LastTime = DateTime.Parse(dt_Lasttime.Rows[0][0].ToString());
            if (LastTime < DateTime.Now.AddDays(-outdate))
            {
              ServerUserDataBaseModify("Delete From MsgGroupList WHERE MsgGroupId=@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup");
              ServerUserMsgDataBaseModify("Delete From MsgGroupMessageTable WHERE MsgGroupId =@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup(MsgGroupMessageTable)");
              ServerUserMsgDataBaseModify("Delete From MsgGroupMessageUserlist WHERE MsgGroupId =@MsgGroupId", new string[] { "MsgGroupId" }, new object[] { tempdt.Rows[i]["MsgGroupId"].ToString() }, "ReviseClearTempMsgGroup(MsgGroupMessageUserlist)");
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any other exception ends the whole pass. Groups not yet visited are handled on the next
        // call.
        SelnoRex_Server_LogFile_Class.Write_LogFile("清理用户的临时群组异常:" + ex.ToString());
      }
    }
    #endregion

    #region 清理部分
    /// <summary>
    /// 清理消息表中的文件
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserMsgOutTime()
    {
      // Deletes chat messages 10 days old or older, passing the cutoff as a parameter.
      return ServerUserMsgDataBaseModify("Delete From MsgTempTable WHERE MsgCreateTime <=@MsgCreateTime", new string[] { "MsgCreateTime" }, new object[] { DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearUserMsgOutTime");
    }

    /// <summary>
    /// 清理消息归档表中的文件
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserMsgOutTime_Months(int day)
    {
      // Same kind of cleanup on the archive table, but the caller chooses the age in days.
      return ServerUserMsgDataBaseModify("Delete From MsgTempRecordTable WHERE MsgCreateTime <=@MsgCreateTime", new string[] { "MsgCreateTime" }, new object[] { DateTime.Now.AddDays(-day).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearUserMsgOutTime_Months");
    }

    /// <summary>
    /// 清理失效的有请求列表
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserAddFriendRequest()
    {
      // Deletes every friend request flagged CFinish = 1, however old it is.
      return ServerUserMsgDataBaseModify("Delete From AddFriendRequest WHERE CFinish =1", "ReviseClearUserAddFriendRequest");
    }

    /// <summary>
    /// 清理失效的申请入群请求
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserAddMsgGroupRequest()
    {
      // Deletes join requests created 10 days ago or earlier.
      return ServerUserMsgDataBaseModify("Delete From AddMsgGroupRequest Where CCreateTime <=@CCreateTime", new string[] { "CCreateTime" }, new object[] { DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearUserAddMsgGroupRequest");
    }

    /// <summary>
    /// 清理群组消息表
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearMsgGroupMessageTable()
    {
      // Uses a default retention of 10 days.
      return ReviseClearMsgGroupMessageTable_Months(10);
    }

    /// <summary>
    /// 清理群组消息表
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearMsgGroupMessageTable_Months(int day)
    {
      // Deletes group messages whose MsgDataTime is day days old or older.
      return ServerUserMsgDataBaseModify("Delete From MsgGroupMessageTable Where MsgDataTime <=@MsgDataTime", new string[] { "MsgDataTime" }, new object[] { DateTime.Now.AddDays(-day).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearMsgGroupMessageTable_Months");
    }

    /// <summary>
    /// 清理语音
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserRecordSound()
    {
      // Deletes voice records 10 days old or older.
      return ServerUserMsgDataBaseModify("Delete From RecordSoundTempTable Where RecordDateTime <=@RecordDateTime", new string[] { "RecordDateTime" }, new object[] { DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearUserRecordSound");
    }

    /// <summary>
    /// 清理发送的文件
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearUserSendFile()
    {
      // Deletes file-transfer rows whose SendedTime is 10 days old or older.
      return ServerUserMsgDataBaseModify("Delete From SendFileTempTable Where SendedTime <=@SendedTime", new string[] { "SendedTime" }, new object[] { DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearUserSendFile");
    }

    /// <summary>
    /// 清理系统消息表
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearSystemMsg()
    {
      // Uses a 5-day cutoff on the main database, written into the SQL text rather than passed as
      // a parameter.
      return ServerMainDataBaseModify("Delete From SystemMsgTable Where MsgDateTime <='" + DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd HH:mm:ss") + "'", "ReviseClearSystemMsg");
    }

    /// <summary>
    /// 清理插件消息表
    /// </summary>
    /// <returns></returns>
    public static bool ReviseClearPlugMsg()
    {
      // Deletes plug-in messages 10 days old or older.
      return ServerUserMsgDataBaseModify("Delete From PlugInMsgTable Where PlugMsgDateTime <=@PlugMsgDateTime", new string[] { "PlugMsgDateTime" }, new object[] { DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") }, "ReviseClearPlugMsg");
    }
    #endregion

    #region 服务器端查看用户对话记录
    /// <summary>
    /// 查看用户与其他人的对话记录
    /// </summary>
    /// <param name="userno"></param>
    /// <returns></returns>
    public static DataTable ShowUserMsgUserList(string userno)
    {
      // Returns each distinct (UserNo, Sender) pair in which the user appears on either side, so
      // one partner can show up in two rows.
      return ServerUserMsgDataBaseTable("Select DISTINCT UserNo,Sender From MsgTempRecordTable Where UserNo ='" + SQLTool.GetDataStr(userno) + "' Or Sender ='" + SQLTool.GetDataStr(userno) + "' Order By Sender", "ShowUserMsg");
    }

    /// <summary>
    /// 查看用户与其他人的对话记录
    /// </summary>
    /// <param name="userno"></param>
    /// <returns></returns>
    public static DataTable ShowUserMsgUserList(string userno, DateTime startdate, DateTime enddate)
    {
      // The range starts at midnight of startdate and ends before midnight after enddate, so
      // passing the same day for both covers that whole day.
      return ServerUserMsgDataBaseTable("Select DISTINCT UserNo,Sender From MsgTempRecordTable Where (UserNo ='" + SQLTool.GetDataStr(userno) + "' Or Sender ='" + SQLTool.GetDataStr(userno) + "') And (MsgCreateTime >='" + startdate.ToString("yyyy-MM-dd") + "' And MsgCreateTime <'" + enddate.AddDays(1).ToString("yyyy-MM-dd") + "') Order By Sender", "ShowUserMsg");
    }

    /// <summary>
    /// 显示对话条数
    /// </summary>
    /// <returns></returns>
    public static int ShowUserMsgCount(string userno, string sender, DateTime startdate, DateTime enddate)
    {
      // Matches messages in both directions between the two users, using the same date window as
      // the listing methods. The values are escaped here because the count wrapper takes the WHERE
      // text as it is.
      string wherestr = "((UserNo ='" + SQLTool.GetDataStr(userno) + "' And Sender ='" + SQLTool.GetDataStr(sender) + "') Or (UserNo ='" + SQLTool.GetDataStr(sender) + "' And Sender ='" + SQLTool.GetDataStr(userno) + "')) And (MsgCreateTime >='" + startdate.ToString("yyyy-MM-dd") + "' And MsgCreateTime <'" + enddate.AddDays(1).ToString("yyyy-MM-dd") + "')";
      return ServerUserMsgDataBaseTableCount("MsgTempRecordTable", wherestr, "ShowUserMsgCount");
    }

    /// <summary>
    /// 显示两人之间的对话
    /// </summary>
    /// <returns></returns>
    public static DataTable ShowUserMsg(string userno, string sender, DateTime startdate, DateTime enddate)
    {
      // Same filter as ShowUserMsgCount, returning the full rows in time order.
      return ServerUserMsgDataBaseTable("Select * From MsgTempRecordTable Where ((UserNo ='" + SQLTool.GetDataStr(userno) + "' And Sender ='" + SQLTool.GetDataStr(sender) + "') Or (UserNo ='" + SQLTool.GetDataStr(sender) + "' And Sender ='" + SQLTool.GetDataStr(userno) + "')) And (MsgCreateTime >='" + startdate.ToString("yyyy-MM-dd") + "' And MsgCreateTime <'" + enddate.AddDays(1).ToString("yyyy-MM-dd") + "') Order By MsgCreateTime", "ShowUserMsg");
    }

    /// <summary>
    /// 显示两人之间的对话
    /// </summary>
    /// <returns></returns>
    public static DataTable ShowUserMsg(string userno, string sender, DateTime startdate, DateTime enddate, int startnum, int endnum)
    {
      // Paged version of the query above. startnum and endnum go straight to the paged read
      // wrapper.
      return ServerUserMsgDataBaseTable("Select * From MsgTempRecordTable Where ((UserNo ='" + SQLTool.GetDataStr(userno) + "' And Sender ='" + SQLTool.GetDataStr(sender) + "') Or (UserNo ='" + SQLTool.GetDataStr(sender) + "' And Sender ='" + SQLTool.GetDataStr(userno) + "')) And (MsgCreateTime >='" + startdate.ToString("yyyy-MM-dd") + "' And MsgCreateTime <'" + enddate.AddDays(1).ToString("yyyy-MM-dd") + "') Order By MsgCreateTime", startnum, endnum, "ShowUserMsg(分页)");
    }

    /// <summary>
    /// 清除两人之间的对话
    /// </summary>
    /// <returns></returns>
    public static bool ShowUserMsgClear(string userno, string sender)
    {
      // Deletes the whole conversation between the two users in both directions, with no date
      // limit.
      return ServerUserMsgDataBaseModify("Delete From MsgTempRecordTable Where (UserNo ='" + SQLTool.GetDataStr(userno) + "' And Sender ='" + SQLTool.GetDataStr(sender) + "') Or (UserNo ='" + SQLTool.GetDataStr(sender) + "' And Sender ='" + SQLTool.GetDataStr(userno) + "')", "ShowUserMsgClear");
    }

    /// <summary>
    /// 显示群组的对话
    /// </summary>
    /// <returns></returns>
    public static DataTable ShowMsgGroupMsg(string gropuid, DateTime startdate, DateTime enddate)
    {
      // Returns a group's messages within the inclusive day range, ordered by MsgDataTime.
      return ServerUserMsgDataBaseTable("Select * From MsgGroupMessageTable Where MsgGroupId ='" + SQLTool.GetDataStr(gropuid) + "' And (MsgDataTime >='" + startdate.ToString("yyyy-MM-dd") + "' And MsgDataTime <'" + enddate.AddDays(1).ToString("yyyy-MM-dd") + "') Order By MsgDataTime", "ShowMsgGroupMsg");
    }

    /// <summary>
    /// 清除群组的对话
    /// </summary>
    /// <returns></returns>
    public static bool ShowMsgGroupMsgClear(string gropuid)
    {
      // Deletes every stored message of the group, with no date limit. The group and its members
      // are kept.
      return ServerUserMsgDataBaseModify("Delete From MsgGroupMessageTable Where MsgGroupId ='" + SQLTool.GetDataStr(gropuid) + "'", "ShowMsgGroupMsgClear");
    }
    #endregion
  }
}
