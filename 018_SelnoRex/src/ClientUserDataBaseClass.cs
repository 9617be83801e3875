/*
 * Keeps the signed-in user's local SQLite store: one-to-one and group chat history, recent
 * contacts, system notices, shared folders and received-file records, mostly filtered by
 * ClientStaticDataClass.UserNo. Every query and write goes through a few private helpers
 * (ModifyDataBase, DTList, GetDataTableCount). Each helper opens a fresh connection from
 * GetSqliteConnStr and runs one statement under the static databaselockobj. It then disposes
 * everything and logs failures instead of throwing. Most callers splice SQLTool.GetDataStr output
 * into SQL text, while the chat inserts bind named parameters. GetUserMsgStr and GetMsgGroupMsgStr
 * render history as HTML pages, and UserDataBaseIsNew and UserDataBaseRefresh check the database
 * version and rebuild it from the template.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CysabexStudioClass;
using CysabexStudioClass.Data;

namespace SelnoRex
{
    /// <summary>
    /// Only static members: the single shared state is the lock object, and every call reads the
    /// current user from ClientStaticDataClass at the moment it runs.
    /// </summary>
    public class ClientUserDataBaseClass
    {
        /// <summary>
        /// Process-wide lock taken by every helper that opens a connection, so only one statement
        /// from this class runs against the database at a time. C# locks are reentrant on the same
        /// thread, which lets LastLinkUserAdd_Fun hold it while calling DTList and ModifyDataBase.
        /// </summary>
        private static object databaselockobj = new object();
        /// <summary>
        /// Builds the SQLite connection string for User.db in the user's folder. When that file
        /// does not exist yet, it first creates it by copying the User.xml template from the
        /// application base directory. The getter is evaluated afresh on every access, so a deleted
        /// User.db is recreated from the template on the next query. Any exception from the path or
        /// the copy makes it return null; the connection built from that then fails inside the
        /// caller's try block and is logged there.
        /// </summary>
        private static string GetSqliteConnStr
        {
            get
            {
                try
                {
                    string pathStr = System.IO.Path.Combine(ClientStaticDataClass.GetUserFolder, "User.db");
                    if (!System.IO.File.Exists(pathStr))
                    {
                        // The overwrite flag is set, although the Exists check means the target is
                        // normally absent. The template must itself be an SQLite file, since
                        // UserDataBaseIsNew opens it as one.
                        System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User.xml"), pathStr, true);
                    }
                    return "Data Source=" + pathStr + ";Version=3";
                }
                catch
                {
                }
                return null;
            }
        }
        /// <summary>
        /// Runs one non-query SQL text on a fresh connection under the lock. It reports true only
        /// when the statement affected at least one row, so a statement that matches nothing, such
        /// as a delete of an unknown id, returns false just like a failure. Exceptions are captured
        /// rather than thrown: cleanup runs first, then the SQL text and the exception are written
        /// through LogWrite.
        /// </summary>
        private static bool ModifyDataBase(string SqlCmdText)
        {
            bool success = false;
            lock (databaselockobj)
            {
                SQLiteConnection sqlcon = null;
                SQLiteCommand sqlcmd = null;
                Exception ex = null;
                try
                {
                    sqlcon = new SQLiteConnection(GetSqliteConnStr);
                    sqlcon.Open();
                    sqlcmd = new SQLiteCommand(SqlCmdText, sqlcon);
                    if (sqlcmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
                // Cleanup sits outside the first try so it runs on both success and failure. Each
                // object is checked for null because construction may have failed before it was
                // assigned, and cleanup errors are swallowed so they cannot change the result.
                try
                {
                    if (sqlcmd != null)
                    {
                        sqlcmd.Dispose();
                    }
                    if (sqlcon != null)
                    {
                        sqlcon.Close();
                        sqlcon.Dispose();
                    }
                }
                catch
                {
                }
                if (ex != null)
                {
                    ClientStaticDataClass.LogWrite("本地数据操作修改:----" + SqlCmdText + "----\n" + ex.ToString());
                }
            }
            return success;
        }
        public static bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values)
        {
            bool success = false;
            SQLiteConnection SQLCon = null;
            SQLiteCommand SQLCmd = null;
            Exception error = null;
            lock (databaselockobj)
            {
                try
                {
                    SQLCon = new SQLiteConnection(GetSqliteConnStr);
                    SQLCon.Open();
                    SQLCmd = new SQLiteCommand(SqlCmdText, SQLCon);
                    // Timeout in seconds for this one command.
                    SQLCmd.CommandTimeout = 100;
                    for (int i = 0; i < Items.Length; i++)
                    {
                        SQLCmd.Parameters.AddWithValue("@" + Items[i], Values[i]);
                    }
                    if (SQLCmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        error = ex;
                    }
                    catch
                    {
                    }
                }
                try
                {
                    if (SQLCon != null)
                    {
                        SQLCon.Close();
                        SQLCon.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (SQLCmd != null)
                    {
                        SQLCmd.Dispose();
                    }
                }
                catch
                {
                }
            }
            if (error != null)
            {
                ClientStaticDataClass.LogWrite("本地数据操作修改:----" + SqlCmdText + "----\n" + error.ToString());
            }
            return success;
        }
        /// <summary>
        /// Runs a query on a fresh connection under the lock and returns its rows; the adapter
        /// opens and closes the connection itself during Fill. The table is created before Fill, so
        /// a query that fails returns that empty or partly filled table rather than null. Null
        /// comes back only when the connection or adapter could not be constructed. Callers that go
        /// on to read Rows must handle both outcomes.
        /// </summary>
        private static DataTable DTList(string SqlCmdText)
        {
            DataTable dt = null;
            lock (databaselockobj)
            {
                SQLiteConnection sqlcon = null;
                SQLiteDataAdapter adapter = null;
                Exception ex = null;
                try
                {
                    sqlcon = new SQLiteConnection(GetSqliteConnStr);
                    adapter = new SQLiteDataAdapter(SqlCmdText, sqlcon);
                    dt = new DataTable();
                    adapter.Fill(dt);
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
                try
                {
                    if (adapter != null)
                    {
                        adapter.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (sqlcon != null)
                    {
                        sqlcon.Close();
                        sqlcon.Dispose();
                    }
                }
                catch
                {
                }
                if (ex != null)
                {
                    ClientStaticDataClass.LogWrite("本地数据查询:----" + SqlCmdText + "----\n" + ex.ToString());
                }
            }
            return dt;
        }
        /// <summary>
        /// Same as the first DTList but against an explicit connection string, which lets
        /// UserDataBaseIsNew and UserDataBaseRefresh read the template or a renamed database file.
        /// It still takes the shared lock and logs the same way.
        /// </summary>
        private static DataTable DTList(string SqlCmdText, string sqlConn)
        {
            DataTable dt = null;
            lock (databaselockobj)
            {
                SQLiteConnection sqlcon = null;
                SQLiteDataAdapter adapter = null;
                Exception ex = null;
                try
                {
                    sqlcon = new SQLiteConnection(sqlConn);
                    adapter = new SQLiteDataAdapter(SqlCmdText, sqlcon);
                    dt = new DataTable();
                    adapter.Fill(dt);
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
                try
                {
                    if (adapter != null)
                    {
                        adapter.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (sqlcon != null)
                    {
                        sqlcon.Close();
                        sqlcon.Dispose();
                    }
                }
                catch
                {
                }
                if (ex != null)
                {
                    ClientStaticDataClass.LogWrite("本地数据查询:----" + SqlCmdText + "----\n" + ex.ToString());
                }
            }
            return dt;
        }
        /// <summary>
        /// Paged query: Fill skips the first StartNum rows of the full result and keeps at most
        /// MaxNum, so paging happens on the client after SQLite returns the ordered rows. For
        /// example, StartNum 20 and MaxNum 10 keeps rows 21 to 30, and a MaxNum of 0 keeps every
        /// row after the start.
        /// </summary>
        private static DataTable DTList(string SqlCmdText, int StartNum, int MaxNum)
        {
            DataTable dt = null;
            lock (databaselockobj)
            {
                SQLiteConnection sqlcon = null;
                SQLiteDataAdapter adapter = null;
                Exception ex = null;
                try
                {
                    sqlcon = new SQLiteConnection(GetSqliteConnStr);
                    adapter = new SQLiteDataAdapter(SqlCmdText, sqlcon);
                    dt = new DataTable();
                    adapter.Fill(StartNum, MaxNum, dt);
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
                try
                {
                    if (adapter != null)
                    {
                        adapter.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (sqlcon != null)
                    {
                        sqlcon.Close();
                        sqlcon.Dispose();
                    }
                }
                catch
                {
                }
                if (ex != null)
                {
                    ClientStaticDataClass.LogWrite("本地数据查询2:----" + SqlCmdText + "----\n" + ex.ToString());
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns Count(*) for TableName filtered by WhereStr, which must be a non-empty condition
        /// because the Where keyword is always emitted. The adapter serves only as a holder for its
        /// SelectCommand, which is executed as a scalar. Any failure, including a null connection
        /// string, is logged and yields 0, which callers cannot tell apart from an empty result.
        /// </summary>
        private static int GetDataTableCount(string TableName, string WhereStr)
        {
            SQLiteConnection SQLCon = null;
            SQLiteDataAdapter SQLCmd = null;
            Exception error = null;
            int cc = 0;
            lock (databaselockobj)
            {
                try
                {
                    SQLCon = new SQLiteConnection(GetSqliteConnStr);
                    SQLCon.Open();
                    SQLCmd = new SQLiteDataAdapter("Select Count(*) From " + TableName + " Where " + WhereStr, SQLCon);
                    cc = int.Parse(SQLCmd.SelectCommand.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                try
                {
                    if (SQLCmd != null)
                    {
                        SQLCmd.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (SQLCon != null)
                    {
                        SQLCon.Close();
                        SQLCon.Dispose();
                    }
                }
                catch
                {
                }
                if (error != null)
                {
                    ClientStaticDataClass.LogWrite("本地数据查询3:" + error.ToString());
                }
            }
            return cc;
        }
        private static bool InsertData(string TableName, string[] Items, object[] values)
        {
            bool Insertseccess = false;
            lock (databaselockobj)
            {
                // The last column gets no trailing comma. An empty Items array yields empty
                // parentheses, which SQLite rejects, so the call logs and returns false.
                StringBuilder strSql = new StringBuilder("insert into " + TableName + " (");
                for (int i = 0; i < Items.Length; i++)
                {
                    if (i == Items.Length - 1)
                    {
                        strSql.Append(Items[i]);
                    }
                    else
                    {
                        strSql.Append(Items[i] + ",");
                    }
                }
                strSql.Append(") values (");
                for (int j = 0; j < Items.Length; j++)
                {
                    if (j == Items.Length - 1)
                    {
                        strSql.Append("@" + Items[j]);
                    }
                    else
                    {
                        strSql.Append("@" + Items[j] + ",");
                    }
                }
                strSql.Append(")");
                SQLiteConnection SQLCon = null;
                SQLiteCommand SQLCmd = null;
                try
                {
                    SQLCon = new SQLiteConnection(GetSqliteConnStr);
                    SQLCmd = new SQLiteCommand(strSql.ToString(), SQLCon);
                    for (int k = 0; k < Items.Length; k++)
                    {
                        SQLCmd.Parameters.AddWithValue("@" + Items[k], values[k]);
                    }
                    // The connection is opened only just before execution; parameters can be
                    // attached while it is still closed.
                    if (SQLCon.State != ConnectionState.Open)
                    {
                        SQLCon.Open();
                    }
                    if (SQLCmd.ExecuteNonQuery() > 0)
                    {
                        Insertseccess = true;
                    }
                }
                catch (Exception ex)
                {
                    ClientStaticDataClass.LogWrite("通用插入数据操作失败:" + ex.ToString());
                }
                try
                {
                    if (SQLCmd != null)
                    {
                        SQLCmd.Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    if (SQLCon != null)
                    {
                        SQLCon.Close();
                        SQLCon.Dispose();
                    }
                }
                catch
                {
                }
            }
            return Insertseccess;
        }
        /// <summary>
        /// Returns a one-column table (FromUserNo) listing every distinct number that appears as
        /// sender or recipient in the current user's messages, merging the two distinct lists in
        /// memory. The user's own sent messages carry the user's number as FromUserNo, so that
        /// number can appear in the list too. Any failure, including a query that came back null,
        /// returns null.
        /// </summary>
        public static DataTable UserMsgGetUserNoList()
        {
            try
            {
                String userno = SQLTool.GetDataStr(ClientStaticDataClass.UserNo);
                DataTable fromDt = DTList("Select DISTINCT FromUserNo From UserMsgTable Where UserNo ='" + userno + "'");
                DataTable toDt = DTList("Select DISTINCT ToUserNo From UserMsgTable Where UserNo ='" + userno + "'");
                // Adds each recipient that is not already present as a sender. For senders {A,B}
                // and recipients {B,C}, the result is A, B, C.
                for (int i = 0; i < toDt.Rows.Count; i++)
                {
                    DataRow[] row = fromDt.Select("FromUserNo ='" + toDt.Rows[i]["ToUserNo"].ToString() + "'");
                    if (row.Length == 0)
                    {
                        DataRow NewRow = fromDt.NewRow();
                        NewRow["FromUserNo"] = toDt.Rows[i]["ToUserNo"].ToString();
                        fromDt.Rows.Add(NewRow);
                    }
                }
                // Marks the added rows unchanged so the caller receives a table with no pending
                // changes.
                fromDt.AcceptChanges();
                toDt.Dispose();
                return fromDt;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Queues a one-to-one chat record for insertion on a background thread and returns at
        /// once. The caller therefore never learns whether the write succeeded, and two quick calls
        /// may be written in either order. The six values reach UserMsgInsert_Fun in a string array
        /// whose positions that method depends on, with MsgType converted to text.
        /// </summary>
        public static void UserMsgInsert(string msgid, string FromUserNo, string ToUserNo, string MsgDetail, string MsgDateTime, int MsgType)
        {
            try
            {
                String[] ArrayStr = new String[6];
                ArrayStr[0] = msgid;
                ArrayStr[1] = FromUserNo;
                ArrayStr[2] = ToUserNo;
                ArrayStr[3] = MsgDetail;
                ArrayStr[4] = MsgDateTime;
                ArrayStr[5] = MsgType.ToString();
                // IsBackground lets the process exit without waiting for a pending insert.
                Thread th = new Thread(UserMsgInsert_Fun);
                th.IsBackground = true;
                th.Start(ArrayStr);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("插入聊天记录1:" + ex.ToString());
            }
        }
        /// <summary>
        /// Thread body for UserMsgInsert: unpacks the array, writes it through the parameterized
        /// ModifyDataBase and stamps the row with the current UserNo. Errors are logged.
        /// </summary>
        private static void UserMsgInsert_Fun(object objlist)
        {
            try
            {
                String[] ArrayStr = objlist as String[];
                string strSql = "INSERT INTO UserMsgTable(MsgId,FromUserNo,ToUserNo,MsgType,MsgDetail,MsgDateTime,UserNo)"
                      + " VALUES (@MsgId,@FromUserNo,@ToUserNo,@MsgType,@MsgDetail,@MsgDateTime,@UserNo)";
                string[] Items = new string[] { "MsgId", "FromUserNo", "ToUserNo", "MsgType", "MsgDetail", "MsgDateTime", "UserNo" };
                // Values follow the column order in Items, not the array order: MsgType comes from
                // position 5, and MsgDetail and MsgDateTime from positions 3 and 4.
                object[] Values = new object[] { ArrayStr[0], ArrayStr[1], ArrayStr[2], ArrayStr[5], ArrayStr[3], ArrayStr[4], ClientStaticDataClass.UserNo };
                ModifyDataBase(strSql, Items, Values);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("插入聊天记录1:" + ex.ToString());
            }
            try
            {
                Thread.CurrentThread.Abort();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Synchronous insert used when copying rows into a rebuilt database. Each call generates a
        /// new MsgId as a 32-digit hex Guid without hyphens, so copied messages do not keep their
        /// old ids.
        /// </summary>
        private static void UserMsgInsert_Input(string FromUserNo, string ToUserNo, string MsgDetail, string MsgDateTime, string MsgType)
        {
            try
            {
                String strSql = "INSERT INTO UserMsgTable(MsgId,FromUserNo,ToUserNo,MsgType,MsgDetail,MsgDateTime,UserNo)"
                    + " VALUES (@MsgId,@FromUserNo,@ToUserNo,@MsgType,@MsgDetail,@MsgDateTime,@UserNo)";
                string[] Items = new string[] { "MsgId", "FromUserNo", "ToUserNo", "MsgType", "MsgDetail", "MsgDateTime", "UserNo" };
                object[] Values = new object[] { Guid.NewGuid().ToString("N"), FromUserNo, ToUserNo, MsgType, MsgDetail, MsgDateTime, ClientStaticDataClass.UserNo };
                ModifyDataBase(strSql, Items, Values);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns, as HTML and oldest first, the current user's messages exchanged with FromUserNo
        /// in either direction whose text contains the search text. An empty search text gives LIKE
        /// '%%' and so matches every message with that user. Failures are logged and return an
        /// empty string.
        /// </summary>
        public static string UserMsgSearch(string FromUserNo, string FromUserName, string text)
        {
            try
            {
                String userno = SQLTool.GetDataStr(ClientStaticDataClass.UserNo);
                String fromno = SQLTool.GetDataStr(FromUserNo);
                DataTable DT = DTList("Select * From UserMsgTable Where UserNo ='" + userno + "'"
                   + " And (FromUserNo ='" + fromno + "' Or ToUserNo ='" + fromno + "')"
                   + " And MsgDetail Like '%" + SQLTool.GetDataStr(text) + "%' Order By MsgDateTime");
                String TXT = GetUserMsgStr(DT, FromUserName);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("搜索用户聊天记录异常:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Same search limited to one day: the date string is parsed, reformatted as yyyy-MM-dd and
        /// matched with LIKE against the stored MsgDateTime text. It only finds rows whose stored
        /// time contains the date in that exact form. An unparsable date or any other failure
        /// returns an empty string without logging.
        /// </summary>
        public static string UserMsgSearch(string FromUserNo, string FromUserName, string text, string date)
        {
            try
            {
                DateTime DT = DateTime.Parse(date);
                String userno = SQLTool.GetDataStr(ClientStaticDataClass.UserNo);
                String fromno = SQLTool.GetDataStr(FromUserNo);
                DataTable DT2 = DTList("Select * From UserMsgTable Where UserNo ='" + userno + "'"
                   + " And (FromUserNo ='" + fromno + "' Or ToUserNo ='" + fromno + "')"
                   + " And MsgDetail Like '%" + SQLTool.GetDataStr(text) + "%'"
                   + " And MsgDateTime Like '%" + DT.ToString("yyyy-MM-dd") + "%' Order By MsgDateTime");
                String TXT = GetUserMsgStr(DT2, FromUserName);
                DT2.Dispose();
                return TXT;
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Counts the current user's messages exchanged with FromUserNo in either direction through
        /// GetDataTableCount, so a failure yields 0.
        /// </summary>
        public static int UserMsgGetCount(string FromUserNo)
        {
            FromUserNo = SQLTool.GetDataStr(FromUserNo);
            return GetDataTableCount("UserMsgTable", "UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                + "' And (FromUserNo ='" + FromUserNo + "' Or ToUserNo ='" + FromUserNo + "')");
        }
        /// <summary>
        /// Returns one page of the conversation with FromUserNo as HTML, oldest first. startnum is
        /// a zero-based row offset and maxcount the page size, both applied by the paged DTList.
        /// </summary>
        public static string UserMsgGetList(string FromUserNo, string FromUserName, int startnum, int maxcount)
        {
            try
            {
                FromUserNo = SQLTool.GetDataStr(FromUserNo);
                String userno = SQLTool.GetDataStr(ClientStaticDataClass.UserNo);
                DataTable DT = DTList("Select * From UserMsgTable Where UserNo ='" + userno + "'"
                   + " And (FromUserNo ='" + FromUserNo + "' Or ToUserNo ='" + FromUserNo + "') Order By MsgDateTime", startnum, maxcount);
                String TXT = GetUserMsgStr(DT, FromUserName);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取用户聊天记录出错1:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Renders the newest 30 messages with the node's user, leaving out any whose MsgId matches
        /// the ID of an entry in the node's UserRecvMsgList, so fewer than 30 may be shown.
        /// </summary>
        public static string UserMsgGetListPro(CysabexUserTreeNode Stn, string FromUserName)
        {
            try
            {
                String userno = SQLTool.GetDataStr(Stn._UserNo);
                // Descending order with LIMIT picks the newest 30; GetUserMsgStr re-sorts them
                // ascending for display.
                DataTable DT = DTList("Select * From UserMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And (FromUserNo ='" + userno + "' Or ToUserNo ='" + userno + "') Order By MsgDateTime DESC LIMIT 30");
                for (int i = 0; i < Stn.UserRecvMsgList.Count; i++)
                {
                    // Each match is only marked deleted here; AcceptChanges below removes those
                    // rows before rendering.
                    DataRow[] rArray = DT.Select("MsgId='" + Stn.UserRecvMsgList[i].ID + "'");
                    if (rArray.Length > 0)
                    {
                        rArray[0].Delete();
                    }
                }
                DT.AcceptChanges();
                String TXT = GetUserMsgStr(DT, FromUserName);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取用户聊天记录出错1:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Returns the whole conversation with FromUserNo as HTML, oldest first; failures are
        /// logged and yield an empty string.
        /// </summary>
        public static string UserMsgGetList(string FromUserNo, string FromUserName)
        {
            try
            {
                FromUserNo = SQLTool.GetDataStr(FromUserNo);
                String userno = SQLTool.GetDataStr(ClientStaticDataClass.UserNo);
                DataTable DT = DTList("Select * From UserMsgTable Where UserNo ='" + userno + "'"
                   + " And (FromUserNo ='" + FromUserNo + "' Or ToUserNo ='" + FromUserNo + "') Order By MsgDateTime");
                String TXT = GetUserMsgStr(DT, FromUserName);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取用户聊天记录出错2:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// 用户聊天记录HTML代码
        /// </summary>
        /// <param name="dt">聊天数据</param>
        /// <param name="FromUserName">对方用户名</param>
        private static String GetUserMsgStr(DataTable dt, String FromUserName)
        {
            // Builds a complete HTML page from chat rows: a date header whenever the calendar day
            // changes, then one div per message whose id is the MsgId. Null or empty input returns
            // an empty string. Any exception, for instance an unparsable MsgDateTime, is logged
            // and also returns an empty string, so the whole page is dropped. The table is
            // disposed here, and callers dispose it again afterwards.
            try
            {
                if (dt == null)
                {
                    return "";
                }
                else if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return "";
                }
                StringBuilder sb = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">"
                        + "<title></title><style type=\"text/css\">body {font-size:12px;line-height:1.8;}</style></head><body>");
                // Starting from 1900-01-01 makes the first row print a header unless it falls on
                // that day.
                DateTime LastDateTime = DateTime.Parse("1900-01-01");
                // Display order comes from this default view, whatever order the query used.
                dt.DefaultView.Sort = "MsgDateTime";
                for (int i = 0; i < dt.DefaultView.Count; i++)
                {
                    // Dots are turned into colons before parsing, so a stored time such as
                    // 12.30.05 parses as 12:30:05; only the yyyy-MM-dd part is compared.
                    if (LastDateTime.ToString("yyyy-MM-dd") != DateTime.Parse(dt.DefaultView[i]["MsgDateTime"].ToString().Replace(".", ":")).ToString("yyyy-MM-dd"))
                    {
                        try
                        {
                            // Parses the same text as the test above, which has already succeeded
                            // by this point.
                            LastDateTime = DateTime.Parse(dt.DefaultView[i]["MsgDateTime"].ToString().Replace(".", ":"));
                        }
                        catch
                        {
                        }
                        sb.AppendLine("<span style='color:#0000FF'><b>" + LastDateTime.ToString("yyyy-MM-dd") + "</b></span><br><hr>");
                    }
                    // The title attribute carries the raw stored MsgDateTime text.
                    sb.Append("<div id='" + dt.DefaultView[i]["MsgId"].ToString()
                        + "' title='" + dt.DefaultView[i]["MsgDateTime"].ToString()
                        + "' style='line-height:1.8;margin-top:6px;'>");
                    // MsgType 0 gets a name line plus the text, 1 gets info.gif and 2 gets
                    // error.bmp before the text; any other value leaves an empty div.
                    switch (dt.DefaultView[i]["MsgType"].ToString())
                    {
                        case "0":
                            // A row counts as sent by this user when its FromUserNo equals
                            // ClientStaticDataClass.UserNo. Such rows show the user node's text,
                            // the time and a clickable cell whose id is img_ plus the MsgId and
                            // which calls _RunObject with dobackMsg and the MsgId.
                            if (dt.DefaultView[i]["FromUserNo"].ToString() == ClientStaticDataClass.UserNo)
                            {
                                sb.AppendLine("<table border='0' cellspacing='0' cellpadding='0'><tr><td>"
                                    + "<span style='color:#2ab461;font-size:12px; font-family:宋体;'>" + ClientStaticDataClass.UserNode.Text + "  "
                                    + dt.DefaultView[i]["MsgDateTime"].ToString() + "</span></td>"
                                    + "<td style='width:12px'></td><td id='img_" + dt.DefaultView[i]["MsgId"].ToString() + "' style='width:12px;background-image:url(\""
                                    + Application.StartupPath.Replace("\\", "/") + "/n3.jpg\");background-repeat:no-repeat;background-size:12px 10px;background-position:center center;'"
                                    + " onclick=\"_RunObject('dobackMsg','" + dt.DefaultView[i]["MsgId"].ToString() + "')\"></td></tr></table>");
                            }
                            else
                            {
                                // Messages from the other party show the FromUserName passed in,
                                // not a name looked up by number.
                                sb.AppendLine("<span style=\"color:#0000FF;font-size:12px; font-family:宋体;\">" + FromUserName
                                + "  " + dt.DefaultView[i]["MsgDateTime"].ToString() + "</span><br>");
                            }
                            // MsgDetail is inserted as-is, so any markup it holds becomes part of
                            // the page.
                            sb.AppendLine("<span style=\"MARGIN-LEFT: 10px;\">" + dt.DefaultView[i]["MsgDetail"].ToString() + "</span><br>");
                            break;
                        case "1":
                            sb.AppendLine("<span style=\"font-size:12px; font-family:宋体;\"><img src=\"file:///"
                                        + Application.StartupPath + "\\info.gif\">"
                                        + dt.DefaultView[i]["MsgDetail"].ToString() + "</span><br>");
                            break;
                        case "2":
                            sb.AppendLine("<span style=\"font-size:12px; font-family:宋体;\"><img src=\"file:///"
                                        + Application.StartupPath + "\\error.bmp\">"
                                        + dt.DefaultView[i]["MsgDetail"].ToString() + "</span><br>");
                            break;
                        default:
                            break;
                    }
                    sb.Append("</div>");
                }
                sb.AppendLine("</body></html>");
                dt.Dispose();
                return sb.ToString();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取用户聊天记录出错3:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Deletes every message of the current user exchanged with FromUserNo in either direction.
        /// Returns false when nothing matched or the delete failed.
        /// </summary>
        public static bool UserMsgClear(string FromUserNo)
        {
            FromUserNo = SQLTool.GetDataStr(FromUserNo);
            return ModifyDataBase("Delete From UserMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'"
                                 + " And (FromUserNo ='" + FromUserNo + "' Or ToUserNo ='" + FromUserNo + "')");
        }
        /// <summary>
        /// Deletes one message by MsgId, restricted to the current user's rows.
        /// </summary>
        public static bool UserMsgDelete(string msgid)
        {
            return ModifyDataBase("Delete From UserMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And MsgId='" + SQLTool.GetDataStr(msgid) + "'");
        }
        /// <summary>
        /// Deletes a group message by MsgId only. No UserNo condition is applied, so matching rows
        /// are removed whatever their UserNo.
        /// </summary>
        public static bool MsgGroupMsgDelete(string msgid)
        {
            return ModifyDataBase("Delete From UserGroupMsgTable Where MsgId='" + SQLTool.GetDataStr(msgid) + "'");
        }
        /// <summary>
        /// Returns the distinct GroupId values in the current user's group history, or whatever
        /// DTList returns when the query fails.
        /// </summary>
        public static DataTable MsgGroupMsgGetList()
        {
            try
            {
                DataTable DT2 = DTList("Select DISTINCT GroupId From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'");
                return DT2;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Group counterpart of UserMsgInsert: packs the values in a string array and writes them
        /// on a background thread, returning before the row exists.
        /// </summary>
        public static void MsgGroupMsgInsert(string MsgId, string GroupId, string FromUserNo, string MsgDetail, string MsgDateTime, int MsgType)
        {
            try
            {
                String[] ArrayStr = new String[6];
                ArrayStr[0] = MsgId;
                ArrayStr[1] = GroupId;
                ArrayStr[2] = FromUserNo;
                ArrayStr[3] = MsgDetail;
                ArrayStr[4] = MsgDateTime;
                ArrayStr[5] = MsgType.ToString();
                Thread th = new Thread(MsgGroupMsgInsert_Fun);
                th.IsBackground = true;
                th.Start(ArrayStr);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("插入聊天记录(群组1):" + ex.ToString());
            }
        }
        /// <summary>
        /// Thread body for MsgGroupMsgInsert. MsgType is parsed back to int, so a non-numeric value
        /// stops the insert and is logged.
        /// </summary>
        private static void MsgGroupMsgInsert_Fun(object obj)
        {
            try
            {
                String[] ArrayStr = obj as String[];
                string MsgId = ArrayStr[0];
                string GroupId = ArrayStr[1];
                string FromUserNo = ArrayStr[2];
                string MsgDetail = ArrayStr[3];
                string MsgDateTime = ArrayStr[4];
                int MsgType = int.Parse(ArrayStr[5]);
                String strSql = "INSERT INTO UserGroupMsgTable(MsgId,GroupId,FromUserNo,MsgType,MsgDetail,MsgDateTime,UserNo)"
                    + " VALUES (@MsgId,@GroupId,@FromUserNo,@MsgType,@MsgDetail,@MsgDateTime,@UserNo)";
                string[] Items = new string[] { "MsgId", "GroupId", "FromUserNo", "MsgType", "MsgDetail", "MsgDateTime", "UserNo" };
                object[] Values = new object[] { MsgId, GroupId, FromUserNo, MsgType, MsgDetail, MsgDateTime, ClientStaticDataClass.UserNo };
                ModifyDataBase(strSql, Items, Values);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("插入聊天记录(群组2):" + ex.ToString());
            }
            try
            {
                Thread.CurrentThread.Abort();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Synchronous group insert used by UserDataBaseRefresh. It splices the values straight
        /// into the SQL text, so that caller passes them through SQLTool.GetDataStr first. A fresh
        /// Guid replaces the old MsgId.
        /// </summary>
        private static void MsgGroupMsgInsert_Input(string GroupId, string FromUserNo, string MsgDetail, string MsgDateTime, int MsgType)
        {
            try
            {
                // MsgType is written without quotes, as a number.
                String strSql = "INSERT INTO UserGroupMsgTable(MsgId,GroupId,FromUserNo,MsgType,MsgDetail,MsgDateTime,UserNo)"
                    + " VALUES ('" + Guid.NewGuid().ToString("N") + "','" + GroupId + "','" + FromUserNo + "'," + MsgType.ToString() + ",'" + MsgDetail + "','" + MsgDateTime + "','" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "')";
                ModifyDataBase(strSql);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Counts the current user's stored messages for one group; yields 0 on failure.
        /// </summary>
        public static int MsgGroupMsgGetCount(string msgGroupId)
        {
            msgGroupId = SQLTool.GetDataStr(msgGroupId);
            return GetDataTableCount("UserGroupMsgTable", " UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And GroupId ='" + msgGroupId + "'");
        }
        /// <summary>
        /// Deletes the current user's history for one group; returns false when nothing matched.
        /// </summary>
        public static bool MsgGroupMsgClear(string msgGroupId)
        {
            msgGroupId = SQLTool.GetDataStr(msgGroupId);
            return ModifyDataBase("Delete From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And GroupId ='" + msgGroupId + "'");
        }
        /// <summary>
        /// Returns one page of a group's history as HTML, oldest first, with the same offset and
        /// page-size rules as the one-to-one paged list.
        /// </summary>
        public static string MsgGroupMsgGetList(string msgGroupId, int startnum, int maxcount)
        {
            try
            {
                msgGroupId = SQLTool.GetDataStr(msgGroupId);
                DataTable DT = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And GroupId ='" + msgGroupId + "' Order By MsgDateTime", startnum, maxcount);
                String TXT = GetMsgGroupMsgStr(DT, msgGroupId);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取群组聊天记录出错1:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Renders the newest 50 messages of the node's group and removes any whose MsgId matches
        /// an ID in the node's _MsgList. GetMsgGroupMsgStr then re-sorts the remainder ascending.
        /// </summary>
        public static string MsgGroupMsgGetListPro(CysabexMsgGroupTreeNode Mtn)
        {
            try
            {
                String msgGroupId = SQLTool.GetDataStr(Mtn._MsgGroupId);
                DataTable DT = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And GroupId ='" + msgGroupId + "' Order By MsgDateTime DESC LIMIT 50");
                for (int i = 0; i < Mtn._MsgList.Count; i++)
                {
                    DataRow[] rArray = DT.Select("MsgId='" + Mtn._MsgList[i].ID + "'");
                    if (rArray.Length > 0)
                    {
                        rArray[0].Delete();
                    }
                }
                DT.AcceptChanges();
                String TXT = GetMsgGroupMsgStr(DT, msgGroupId);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取群组聊天记录出错1:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Group text search, oldest first. An empty search text matches every message in the
        /// group.
        /// </summary>
        public static string MsgGroupMsgSearch(string msgGroupId, string text)
        {
            try
            {
                DataTable DT = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'"
                   + " And GroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'"
                   + " And MsgDetail Like '%" + SQLTool.GetDataStr(text) + "%' Order By MsgDateTime");
                String TXT = GetMsgGroupMsgStr(DT, msgGroupId);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("搜索用户聊天记录异常:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Group search limited to the day of the parsed date, matched as yyyy-MM-dd text inside
        /// MsgDateTime. Failures return an empty string without logging.
        /// </summary>
        public static string MsgGroupMsgSearch(string msgGroupId, string text, string date)
        {
            try
            {
                DateTime DT = DateTime.Parse(date);
                DataTable DT2 = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'"
                   + " And GroupId ='" + SQLTool.GetDataStr(msgGroupId) + "'"
                   + " And MsgDetail Like '%" + SQLTool.GetDataStr(text) + "%'"
                    + " And MsgDateTime Like '%" + DT.ToString("yyyy-MM-dd") + "%' Order By MsgDateTime");
                String TXT = GetMsgGroupMsgStr(DT2, msgGroupId);
                DT2.Dispose();
                return TXT;
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Whole group history as HTML, oldest first; failures are logged and yield an empty
        /// string.
        /// </summary>
        public static string MsgGroupMsgGetList(string msgGroupId)
        {
            try
            {
                msgGroupId = SQLTool.GetDataStr(msgGroupId);
                DataTable DT = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And GroupId ='" + msgGroupId + "' Order By MsgDateTime");
                String TXT = GetMsgGroupMsgStr(DT, msgGroupId);
                DT.Dispose();
                return TXT;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("从数据库中提取群组聊天记录出错2:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Builds the HTML page for group history with the same day headers and per-message divs as
        /// GetUserMsgStr. It also resolves sender names from the group's member list file. It
        /// rewrites any message containing a fixed marker string into a download link. msgGroupId
        /// only selects that member file and does not appear in the page.
        /// </summary>
        private static String GetMsgGroupMsgStr(DataTable dt, string msgGroupId)
        {
            try
            {
                if (dt == null)
                {
                    return "";
                }
                else if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return "";
                }
                dt.DefaultView.Sort = "MsgDateTime";
                DataTable DT2 = new DataTable();
                // The member list is read from MsgGroup\<group id>\MsgGroupUserList.xml in the
                // user's folder. If that read fails, an empty table with UserNo and UserTName
                // columns is made instead, so the lookups below find nothing and senders are shown
                // by number.
                try
                {
                    DT2.ReadXml(ClientStaticDataClass.GetUserFolder + "\\MsgGroup\\" + msgGroupId + "\\MsgGroupUserList.xml");
                }
                catch
                {
                    DT2.Columns.Add("UserNo");
                    DT2.Columns.Add("UserTName");
                }
                StringBuilder sb = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">"
                       + "<title></title><style type=\"text/css\">body {font-size:12px;line-height:1.8;}</style></head><body>");
                DateTime LastDateTime = DateTime.Parse("1900-01-01");
                String downstr = "群组文档";
                String downstr2 = "查看文件";
                // Link labels default to built-in strings; when a non-default language is
                // selected, they come from CysabexSetLanguage by fixed ids.
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    downstr = CysabexSetLanguage.GetShowString(730);
                    downstr2 = CysabexSetLanguage.GetShowString(103);
                }
                for (int i = 0; i < dt.DefaultView.Count; i++)
                {
                    if (LastDateTime.ToString("yyyy-MM-dd")
                        != DateTime.Parse(dt.DefaultView[i]["MsgDateTime"].ToString().Replace(".", ":")).ToString("yyyy-MM-dd"))
                    {
                        try
                        {
                            LastDateTime = DateTime.Parse(dt.DefaultView[i]["MsgDateTime"].ToString().Replace(".", ":"));
                        }
                        catch
                        {
                        }
                        sb.AppendLine("<span style='color:#0000FF'><b>" + LastDateTime.ToString("yyyy-MM-dd") + "</b></span><br><hr>");
                    }
                    // Unlike GetUserMsgStr, the title shows the parsed time in DateTime's default
                    // string form.
                    sb.Append("<div id='" + dt.DefaultView[i]["MsgId"].ToString()
                            + "' title='" + DateTime.Parse(dt.DefaultView[i]["MsgDateTime"].ToString().Replace(".", ":")).ToString()
                            + "' style='line-height:1.8;margin-top:6px;'>");

                    String thisstr = dt.DefaultView[i]["MsgDetail"].ToString();
                    // A message containing the marker becomes a document notice. The marker is
                    // replaced by the info icon and a label, followed by a link that calls
                    // _RunObject with the extracted id and DownloadDocuments.
                    if (thisstr.IndexOf("419cc513-5560-4110-8f86-02cd3df195e0") != -1)
                    {
                        string documentsID = "msgGroup_download_documents";
                        try
                        {
                            // The id is the second colon-separated piece of the text: for
                            // X:abc:def it is abc. With no colon the index throws and the default
                            // id is kept.
                            documentsID = thisstr.Split(':')[1];
                        }
                        catch
                        {
                        }
                        // The closing span is appended after Replace, so it closes the label span
                        // opened in the replacement text.
                        thisstr = "<br>" + thisstr.Replace("419cc513-5560-4110-8f86-02cd3df195e0", "<img src='file:///" + Application.StartupPath + "\\info.gif'>" +
                            "<span color=#0099CC style=\"font-size:12px; font-family:宋体;\">" + downstr) + "</span> &nbsp;&nbsp;";
                        StringBuilder syl = new StringBuilder();
                        syl.Append("<span id='msgGroup_download_documents' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('" + documentsID + "','DownloadDocuments');\">" + downstr2 + "</span>");
                        thisstr = thisstr + syl.ToString() + "<br>";
                    }
                    String UserName;
                    switch (dt.DefaultView[i]["MsgType"].ToString())
                    {
                        case "0":
                            // Own messages show the user node's text and a clickable cell that
                            // calls _RunObject with dobackGroupMsg and the MsgId.
                            if (dt.DefaultView[i]["FromUserNo"].ToString() == ClientStaticDataClass.UserNo)
                            {
                                UserName = ClientStaticDataClass.UserNode.Text;
                                sb.AppendLine("<table border='0' cellspacing='0' cellpadding='0'><tr><td>"
                                    + "<span style='color:#2ab461;font-size:12px; font-family:宋体;'>" + UserName + "  "
                                    + dt.DefaultView[i]["MsgDateTime"].ToString() + "</span></td>"
                                    + "<td style='width:12px'></td><td id='img_" + dt.DefaultView[i]["MsgId"].ToString() + "' style='width:12px;background-image:url(\""
                                    + Application.StartupPath.Replace("\\", "/") + "/n3.jpg\");background-repeat:no-repeat;background-size:12px 10px;background-position:center center;'"
                                    + " onclick=\"_RunObject('dobackGroupMsg','" + dt.DefaultView[i]["MsgId"].ToString() + "')\"></td></tr></table>");
                            }
                            else
                            {
                                // Other senders are looked up by number in the member list; a
                                // match shows its UserTName, otherwise the number itself. The
                                // number then follows in parentheses as a link that calls
                                // _RunObject with the number and OpenUserMsgForm.
                                DataRow[] Row1 = DT2.Select("UserNo ='" + dt.DefaultView[i]["FromUserNo"].ToString() + "'");
                                if (Row1.Length == 0)
                                {
                                    UserName = dt.DefaultView[i]["FromUserNo"].ToString();
                                }
                                else
                                {
                                    UserName = Row1[0]["UserTName"].ToString();
                                }
                                StringBuilder syl = new StringBuilder();
                                syl.Append("<span id='" + dt.DefaultView[i]["FromUserNo"].ToString());
                                syl.Append("' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('" + dt.DefaultView[i]["FromUserNo"].ToString() + "','OpenUserMsgForm');\">" + dt.DefaultView[i]["FromUserNo"].ToString() + "</span>");
                                sb.Append("<span style='color:#0000FF;font-size:12px; font-family:宋体;'>" + UserName + "(" + syl.ToString() + ")  "
                                    + dt.DefaultView[i]["MsgDateTime"].ToString() + "</span><br>");
                            }
                            // thisstr already holds any document-link rewrite and is inserted
                            // as-is.
                            sb.AppendLine("<span style=\"MARGIN-LEFT: 10px;\">" + thisstr + "</span><br>");
                            break;
                        case "1":
                            sb.AppendLine("<span style=\"font-size:12px;font-family:宋体;\"><img src='file:///"
                                        + Application.StartupPath + "\\info.gif'>"
                                        + thisstr + "</span><br>");
                            break;
                        case "2":
                            sb.AppendLine("<span style=\"font-size:12px;font-family:宋体;\"><img src='file:///"
                                        + Application.StartupPath + "\\error.bmp'>"
                                        + thisstr + "</span><br>");
                            break;
                        default:
                            break;
                    }
                    sb.Append("</div>");
                }
                sb.AppendLine("</body></html>");
                // Both tables are disposed here, and callers dispose dt again.
                dt.Dispose();
                try
                {
                    DT2.Dispose();
                }
                catch
                {
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("分析群组聊天记录出错3:" + ex.ToString());
            }
            return "";
        }
        /// <summary>
        /// Returns the current user's recent contacts newest first, trimmed to 50: rows past the
        /// first 50 are deleted from the database and from the returned table. For 53 stored rows,
        /// the rows at indexes 50, 51 and 52 are deleted and 50 are returned. Any failure returns
        /// null, although deletes that already ran stay done.
        /// </summary>
        public static DataTable LastLinkUserGetList()
        {
            try
            {
                DataTable DT = DTList("Select * From LastLinkUserList Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' Order By LinkDateTime DESC");
                for (int i = 50; i < DT.Rows.Count; i++)
                {
                    ModifyDataBase("Delete From LastLinkUserList Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                        + "' And LinkUserNo ='" + SQLTool.GetDataStr(DT.Rows[i]["LinkUserNo"].ToString()) + "' And LinkType =" + int.Parse(DT.Rows[i]["LinkType"].ToString()));
                    // Delete only marks a row that came from Fill; it stays in Rows until
                    // AcceptChanges, so the index keeps walking the original rows.
                    DT.Rows[i].Delete();
                }
                DT.AcceptChanges();
                return DT;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Records contact with linkUserNo on a background thread and always returns true, whatever
        /// happens to the write.
        /// </summary>
        public static bool LastLinkUserAdd(string linkUserNo, int type)
        {
            try
            {
                Thread th = new Thread(LastLinkUserAdd_Fun);
                th.IsBackground = true;
                // Both values travel as one string: the number, a NUL character, then the type. A
                // linkUserNo that itself contains NUL would split at the wrong place.
                th.Start(linkUserNo + "\0" + type.ToString());
            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// Inserts a contact row stamped with the server time, or updates the time of an existing
        /// row with the same UserNo, LinkUserNo and LinkType.
        /// </summary>
        private static void LastLinkUserAdd_Fun(object obj)
        {
            try
            {
                string linkUserNo = obj.ToString().Split('\0')[0];
                string type = obj.ToString().Split('\0')[1];
                linkUserNo = SQLTool.GetDataStr(linkUserNo);
                String strSql = "Select * From LastLinkUserList Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                    + "' And LinkUserNo ='" + linkUserNo + "' And LinkType =" + type + " Order By LinkDateTime DESC";
                // The lock is held across the existence check and the write, so another call
                // through this class cannot insert the same contact in between. The lock is
                // reentrant, so DTList and ModifyDataBase can take it again on this thread.
                lock (databaselockobj)
                {
                DataTable DT2 = DTList(strSql);
                // If DTList returned null, Rows throws and nothing is written; a failed query that
                // returns an empty table leads to an insert.
                if (DT2.Rows.Count == 0)
                {
                    // The time comes from ClientServerDataClass.GetServerDateTime formatted
                    // yyyy-MM-dd HH:mm:ss. type is spliced unquoted and comes from an int.
                    strSql = "INSERT INTO LastLinkUserList(LinkUserNo,LinkDateTime,UserNo,LinkType) VALUES ('" + linkUserNo + "','"
                    + ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','"
                         + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'," + type + ")";
                }
                else
                {
                    strSql = "UPDATE LastLinkUserList SET LinkDateTime ='" + ClientServerDataClass.GetServerDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                        + " WHERE UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And LinkUserNo ='" + linkUserNo + "' And LinkType =" + type;
                }
                DT2.Dispose();
                ModifyDataBase(strSql);
                }
            }
            catch
            {
            }
            try
            {
                Thread.CurrentThread.Abort();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Synchronous insert used by UserDataBaseRefresh to copy a contact row with its original
        /// time. Values are spliced as given, so that caller passes them through
        /// SQLTool.GetDataStr, and types is written unquoted.
        /// </summary>
        private static void LastLinkUserAdd_Input(string linkUserNo, string types, string datatime)
        {
            try
            {
                String strSql = "INSERT INTO LastLinkUserList(LinkUserNo,LinkDateTime,UserNo,LinkType) VALUES ('" + linkUserNo + "','"
                    + datatime + "','" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'," + types + ")";
                ModifyDataBase(strSql);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Removes the contact for every LinkType at once.
        /// </summary>
        public static bool LastLinkUserDelete(string linkUserNo)
        {
            try
            {
                linkUserNo = SQLTool.GetDataStr(linkUserNo);
                return ModifyDataBase("Delete From LastLinkUserList Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                    + "' And LinkUserNo ='" + linkUserNo + "'");
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Notice list without the detail column, newest first.
        /// </summary>
        public static DataTable SystemMsgGetList()
        {
            return DTList("Select SystemMsgId,SystemMsgTitle,SystemMsgDateTime From SystemMsgTable"
                  + " Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' Order By SystemMsgDateTime DESC");
        }
        /// <summary>
        /// All columns of one notice; an unknown id gives an empty table.
        /// </summary>
        public static DataTable SystemMsgGetDetail(string id)
        {
            return DTList("Select * From SystemMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                + "' And SystemMsgId ='" + SQLTool.GetDataStr(id) + "'");
        }
        /// <summary>
        /// Inserts a system notice with its time stored as yyyy-MM-dd HH:mm:ss text; returns true
        /// when the row was written.
        /// </summary>
        public static bool SystemMsgAdd(string id, string title, string detail, DateTime datetime)
        {
            String strSql = "INSERT INTO SystemMsgTable(SystemMsgId,SystemMsgTitle,SystemMsgDetail,SystemMsgDateTime,UserNo) VALUES ('"
                        + SQLTool.GetDataStr(id) + "','" + SQLTool.GetDataStr(title) + "','" + SQLTool.GetDataStr(detail) + "','" + datetime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "')";
            return ModifyDataBase(strSql);
        }
        public static bool SystemMsgDel(string id)
        {
            try
            {
                id = SQLTool.GetDataStr(id);
                return ModifyDataBase("Delete From SystemMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And SystemMsgId ='" + id + "'");
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// All of the current user's shares, ordered by display name; DTList already catches its
        /// own errors.
        /// </summary>
        public static DataTable ShareGetList()
        {
            DataTable DT = null;
            try
            {
                DT = DTList("Select * From UserShareTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' Order By ShareFolderShowName");
            }
            catch
            {
            }
            return DT;
        }
        public static DataTable ShareGetInfo(String ShareId)
        {
            DataTable DT = null;
            try
            {
                DT = DTList("Select * From UserShareTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                    + "' And ShareId ='" + SQLTool.GetDataStr(ShareId) + "'");
            }
            catch
            {
            }
            return DT;
        }
        /// <summary>
        /// Shares visible to shareuserno: those whose ShareUsers text is empty, or that contain the
        /// number in parentheses followed by a tab. The pattern needs the closing parenthesis right
        /// after the number, so (1002) plus a tab matches 1002 while (10021) does not.
        /// </summary>
        public static DataTable ShareGetListForUser(string shareuserno)
        {
            DataTable DT = null;
            try
            {
                DT = DTList("Select ShareId,ShareFolderShowName,ShareType From UserShareTable Where UserNo ='"
                    + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And (ShareUsers ='' Or ShareUsers Like '%("
                    + SQLTool.GetDataStr(shareuserno) + ")\t%')");
            }
            catch
            {
            }
            return DT;
        }
        /// <summary>
        /// Inserts a share row; ShareType is written as an unquoted number.
        /// </summary>
        public static bool ShareAdd(string ShareId, string ShareFolderShowName, string ShareFolderPath, string ShareUsers, string SharePassword, int ShareType)
        {
            String strSql = "INSERT INTO UserShareTable(ShareId,ShareFolderShowName,ShareFolderPath,ShareUsers,SharePassword,UserNo,ShareType) VALUES ('"
                + SQLTool.GetDataStr(ShareId) + "','" + SQLTool.GetDataStr(ShareFolderShowName) + "','" + SQLTool.GetDataStr(ShareFolderPath) + "','"
                + SQLTool.GetDataStr(ShareUsers) + "','" + SQLTool.GetDataStr(SharePassword) + "','"
                + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'," + ShareType.ToString() + ")";
            return ModifyDataBase(strSql);
        }
        /// <summary>
        /// Overwrites every field of the share with that ShareId; returns false when no row
        /// matched.
        /// </summary>
        public static bool ShareModify(string ShareId, string ShareFolderShowName, string ShareFolderPath, string ShareUsers, string SharePassword, int ShareType)
        {
            String strSql = "UPDATE UserShareTable SET ShareFolderShowName ='" + SQLTool.GetDataStr(ShareFolderShowName) + "',ShareFolderPath ='" + SQLTool.GetDataStr(ShareFolderPath) + "',ShareUsers ='"
                + SQLTool.GetDataStr(ShareUsers) + "',SharePassword ='" + SQLTool.GetDataStr(SharePassword) + "',ShareType =" + ShareType.ToString()
                          + " WHERE UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' And ShareId ='" + SQLTool.GetDataStr(ShareId) + "'";
            return ModifyDataBase(strSql);
        }
        public static bool ShareDelete(string ShareId)
        {
            return ModifyDataBase("Delete From UserShareTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                + "' And ShareId ='" + SQLTool.GetDataStr(ShareId) + "'");
        }
        /// <summary>
        /// Deletes several shares in one statement by building a quoted, comma-separated list: ids
        /// a and b give In ('a','b'). An empty array leaves id null, giving In (), which SQLite
        /// treats as matching nothing, so the call returns false.
        /// </summary>
        public static bool ShareDelete(string[] ShareId)
        {
            string id = null;
            for (int i = 0; i < ShareId.Length; i++)
            {
                string s1 = ShareId[i];
                if (i != ShareId.Length - 1)
                {
                    id += "'" + SQLTool.GetDataStr(s1) + "',";
                }
                else
                {
                    id += "'" + SQLTool.GetDataStr(s1) + "'";
                }
            }
            return ModifyDataBase("Delete From UserShareTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
                + "' And ShareId  In (" + id + ")");
        }
        /// <summary>
        /// Records a received file for the current user; returns true when the row was written.
        /// </summary>
        public static bool RecvFileAdd(string FileId, string Sender, string FileName, string FileDateTime, string SavePath)
        {
            String strSql = "INSERT INTO UserRecvFileTemp(FileId,Sender,FileName,FileDateTime,SavePath,UserNo) VALUES ('"
                 + SQLTool.GetDataStr(FileId) + "','" + SQLTool.GetDataStr(Sender) + "','" + SQLTool.GetDataStr(FileName) + "','"
                 + SQLTool.GetDataStr(FileDateTime) + "','" + SQLTool.GetDataStr(SavePath) + "','" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "')";
            return ModifyDataBase(strSql);
        }
        /// <summary>
        /// Returns received-file records newest first and deletes every record past the first 100
        /// from the database. The returned table still holds those rows: with 105 records, five are
        /// deleted but all 105 are returned, and only the next call shows 100.
        /// </summary>
        public static DataTable RecvFileGetList()
        {
            DataTable DT = DTList("Select * From UserRecvFileTemp Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "' Order By FileDateTime DESC");
            try
            {
                if (DT != null)
                {
                    if (DT.Rows.Count > 100)
                    {
                        for (int i = 100; i < DT.Rows.Count; i++)
                        {
                            RecvFileDelete(DT.Rows[i]["FileId"].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return DT;
        }
        /// <summary>
        /// Deletes one received-file record of the current user.
        /// </summary>
        public static bool RecvFileDelete(string fileId)
        {
            return ModifyDataBase("Delete From UserRecvFileTemp Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo)
              + "' And FileId ='" + SQLTool.GetDataStr(fileId) + "'");
        }
        /// <summary>
        /// Compares the Version in DataBaseVersion of the template User.xml in the startup folder
        /// with that of the user's database. Returns false when the user database yields no version
        /// row or the two values differ, and true when they match. It also returns true when any
        /// exception occurs, such as an unreadable template.
        /// </summary>
        public static bool UserDataBaseIsNew()
        {
            try
            {
                String SqlConnnectstr = "Data Source=" + System.IO.Path.Combine(Application.StartupPath, "User.xml") + ";Version=3";
                DataTable dt = DTList("Select Version From DataBaseVersion", SqlConnnectstr);
                String xmlversionnum = dt.Rows[0]["Version"].ToString();
                dt.Dispose();

                // Read through the default connection string, which also recreates User.db from
                // the template when it is missing.
                dt = DTList("Select Version From DataBaseVersion");
                if (dt == null)
                {
                    return false;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return false;
                }
                String versionnum = dt.Rows[0]["Version"].ToString();
                dt.Dispose();

                if (xmlversionnum != versionnum)
                {
                    return false;
                }
                return true;
            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// Rebuilds the user's database from the template while keeping the old data. User.db is
        /// renamed to a timestamped file, and a fresh copy of the template takes its name. The
        /// current user's rows from each table of the renamed file are then copied in through the
        /// insert helpers; rows of other UserNo values are not copied. The renamed file is left in
        /// the folder, and any error outside the per-table handlers is shown in a message box.
        /// </summary>
        public static void UserDataBaseRefresh()
        {
            try
            {
                string oldfile = ClientStaticDataClass.GetUserFolder + "\\User.db";
                // The backup is named by local time in the form yyyyMMddHHmmss.db.
                string NewFile = ClientStaticDataClass.GetUserFolder + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".db";
                // Moving first frees the User.db name for the copy. If User.db does not exist, the
                // move throws and nothing else runs.
                System.IO.File.Move(oldfile, NewFile);
                System.IO.File.Copy(System.IO.Path.Combine(Application.StartupPath, "User.xml"), oldfile, true);
                String SqlConnnectstr = "Data Source=" + NewFile + ";Version=3";
                // Reads go to the renamed file through the explicit connection string, while the
                // insert helpers write through GetSqliteConnStr to the fresh User.db.
                DataTable Msgdt2 = DTList("Select * From UserMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            try
                            {
                                string FromUserNo = Msgdt2.Rows[i]["FromUserNo"].ToString();
                                string ToUserNo = Msgdt2.Rows[i]["ToUserNo"].ToString();
                                string MsgDetail = Msgdt2.Rows[i]["MsgDetail"].ToString();
                                string MsgDateTime = Msgdt2.Rows[i]["MsgDateTime"].ToString();
                                string MsgType = Msgdt2.Rows[i]["MsgType"].ToString();
                                // Each failing message row is skipped on its own; the copies get
                                // new MsgIds.
                                UserMsgInsert_Input(FromUserNo, ToUserNo, MsgDetail, MsgDateTime, MsgType);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
                Msgdt2 = DTList("Select * From LastLinkUserList Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            try
                            {
                                // Contact rows keep their original LinkDateTime.
                                LastLinkUserAdd_Input(SQLTool.GetDataStr(Msgdt2.Rows[i]["LinkUserNo"].ToString()),
                                    SQLTool.GetDataStr(Msgdt2.Rows[i]["LinkType"].ToString()),
                                    SQLTool.GetDataStr(Msgdt2.Rows[i]["LinkDateTime"].ToString()));
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
                //群组聊天记录 
                Msgdt2 = DTList("Select * From UserGroupMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            try
                            {
                                string GroupId = SQLTool.GetDataStr(Msgdt2.Rows[i]["GroupId"].ToString());
                                string FromUserNo = SQLTool.GetDataStr(Msgdt2.Rows[i]["FromUserNo"].ToString());
                                string MsgDetail = SQLTool.GetDataStr(Msgdt2.Rows[i]["MsgDetail"].ToString());
                                string MsgDateTime = SQLTool.GetDataStr(Msgdt2.Rows[i]["MsgDateTime"].ToString());
                                string MsgType = SQLTool.GetDataStr(Msgdt2.Rows[i]["MsgType"].ToString());
                                // Values go through SQLTool.GetDataStr here because
                                // MsgGroupMsgInsert_Input splices them directly into the SQL text.
                                MsgGroupMsgInsert_Input(GroupId, FromUserNo, MsgDetail, MsgDateTime, int.Parse(MsgType));
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
                Msgdt2 = DTList("Select * From SystemMsgTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        // Unlike the loops above, one bad row here, such as an unparsable time,
                        // stops the rest of this table from being copied. The same holds for the
                        // share and received-file loops below.
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            string id = Msgdt2.Rows[i]["SystemMsgId"].ToString();
                            string title = Msgdt2.Rows[i]["SystemMsgTitle"].ToString();
                            string detail = Msgdt2.Rows[i]["SystemMsgDetail"].ToString();
                            string datetime = Msgdt2.Rows[i]["SystemMsgDateTime"].ToString();
                            // SystemMsgAdd stores the parsed time reformatted as yyyy-MM-dd
                            // HH:mm:ss; notice ids are kept.
                            SystemMsgAdd(id, title, detail, DateTime.Parse(datetime));
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
                Msgdt2 = DTList("Select * From UserShareTable Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            string shareid = Msgdt2.Rows[i]["ShareId"].ToString();
                            string sharefoldershowname = Msgdt2.Rows[i]["ShareFolderShowName"].ToString();
                            string sharefolderpath = Msgdt2.Rows[i]["ShareFolderPath"].ToString();
                            string shareuser = Msgdt2.Rows[i]["ShareUsers"].ToString();
                            string sharepassword = Msgdt2.Rows[i]["SharePassword"].ToString();
                            string sharetype = Msgdt2.Rows[i]["ShareType"].ToString();
                            ShareAdd(shareid, sharefoldershowname, sharefolderpath, shareuser, sharepassword, int.Parse(sharetype));
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
                Msgdt2 = DTList("Select * From UserRecvFileTemp Where UserNo ='" + SQLTool.GetDataStr(ClientStaticDataClass.UserNo) + "'", SqlConnnectstr);
                if (Msgdt2 != null)
                {
                    try
                    {
                        for (int i = 0; i < Msgdt2.Rows.Count; i++)
                        {
                            string fileid = Msgdt2.Rows[i]["FileId"].ToString();
                            string sender = Msgdt2.Rows[i]["Sender"].ToString();
                            string filename = Msgdt2.Rows[i]["FileName"].ToString();
                            // File times are normalised to yyyy-MM-dd HH:mm:ss text before
                            // insertion.
                            string datetime = DateTime.Parse(Msgdt2.Rows[i]["FileDateTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                            string savepath = Msgdt2.Rows[i]["SavePath"].ToString();
                            RecvFileAdd(fileid, sender, filename, datetime, savepath);
                        }
                    }
                    catch
                    {
                    }
                    Msgdt2.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown to the user rather than logged.
                Dialog.ShowMsgBox(ex.ToString());
            }
        }
        /// <summary>
        /// Message kinds with fixed numeric values. The HTML builders handle MsgType text 0, 1 and
        /// 2; a stored 3 falls to their default case and renders only an empty div.
        /// </summary>
        public enum UserMsgType
        {
            Msg = 0,
            OtherMsg = 1,
            SystemMsg = 2,
            GroupMsg = 3
        }
    }
}
