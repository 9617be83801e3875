/*
 * Runs SQL against a database chosen at construction time and returns the results as DataTable,
 * DataSet, row counts or success flags. MineVo picks a backend from DataBaseType and forwards each
 * public call to it through a SisenDataInterface field; MySqlDataClass is the MySQL backend. Each
 * MySqlDataClass method opens its own connection from SqlConnStr and does one piece of work. It
 * then closes and disposes the connection and the adapter or command in separately guarded blocks,
 * and rethrows any exception captured during the work. No connection survives between calls, so
 * the only state shared across calls is the connection string, which SetConn can replace.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using CysabexStudioClass.Data;

namespace MineVo
{
    /// <summary>
    /// Facade that holds one backend and passes every call through unchanged, so its results and
    /// exceptions are exactly those of the backend.
    /// </summary>
    public class MineVo
    {
        /// <summary>
        /// Set once by the constructor and never reassigned; all public methods below dereference
        /// it.
        /// </summary>
        private SisenDataInterface _DataClass;
        /// <summary>
        /// Only SQLServer and MySql are matched; for Oracle, Access or SQLite no case runs and
        /// _DataClass stays null, so later calls on this instance fail with a
        /// NullReferenceException.
        /// </summary>
        public MineVo(string conntxt, DataBaseType _DataBaseType)
        {
            switch (_DataBaseType)
            {
                case DataBaseType.SQLServer:
                    _DataClass = new SqlDBb(conntxt);
                    break;
                case DataBaseType.MySql:
                    _DataClass = new MySqlDataClass(conntxt);
                    break;
            }
        }

        /// <summary>
        /// Changes only the string the backend will use for connections it opens later; nothing
        /// already open is affected.
        /// </summary>
        public void SetConn(string conntxt)
        {
            _DataClass.SetConn(conntxt);
        }
        public DataTable DTList(string SqlCommStr)
        {
            return _DataClass.DTList(SqlCommStr);
        }

        /// <summary>
        /// Items and Values are parallel arrays: Items[i] names the parameter (without the @) and
        /// Values[i] supplies its value.
        /// </summary>
        public DataTable DTList(string SqlCmdText, string[] Items, object[] Values)
        {
            return _DataClass.DTList(SqlCmdText, Items, Values);
        }
        /// <summary>
        /// StartNum is a zero-based row offset and MaxNum the row limit, both applied client-side
        /// by the adapter rather than in the SQL.
        /// </summary>
        public DataTable DTList(string SqlCmdText, int StartNum, int MaxNum)
        {
            return _DataClass.DTList(SqlCmdText, StartNum, MaxNum);
        }
        public DataSet DSList(string SqlCmdText)
        {
            return _DataClass.DSList(SqlCmdText);
        }
        public bool DbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            return _DataClass.DbUpDate(UpdateDt, TableName, SqlCmdText);
        }
        /// <summary>
        /// WhereStr is appended after a literal Where, so it must be a complete condition such as
        /// "age &gt; 30".
        /// </summary>
        public int GetDataTableCount(string TableName, string WhereStr)
        {
            return _DataClass.GetDataTableCount(TableName, WhereStr);
        }
        public int GetDataTableCount(string TableName)
        {
            return _DataClass.GetDataTableCount(TableName);
        }
        /// <summary>
        /// Returns true only when at least one row was affected; a valid statement touching zero
        /// rows returns false rather than throwing.
        /// </summary>
        public bool ModifyDataBase(string SqlCmdText)
        {
            return _DataClass.ModifyDataBase(SqlCmdText);
        }
        public bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values)
        {
            return _DataClass.ModifyDataBase(SqlCmdText, Items, Values);
        }

        /// <summary>
        /// Column names come from items and values bind to the same positions, so both arrays must
        /// line up.
        /// </summary>
        public bool InsertData(string TableName, string[] items, object[] values)
        {
            return _DataClass.InsertData(TableName, items, values);
        }
        /// <summary>
        /// WhereName and WhereValue are joined with no operator between them; see the backend for
        /// the exact SQL produced.
        /// </summary>
        public bool ModifyData(string TableName, string WhereName, string WhereValue, string[] Items, object[] values)
        {
            return _DataClass.ModifyData(TableName, WhereName, WhereValue, Items, values);
        }
    }

    /// <summary>
    /// MySQL backend; every method follows the same acquire, work, clean up, rethrow sequence so
    /// resources are released even when the work throws.
    /// </summary>
    public class MySqlDataClass:SisenDataInterface
    {
        /// <summary>
        /// Read each time a method creates a connection, so a change through SetConn takes effect
        /// on the next call.
        /// </summary>
        public string SqlConnStr;
        public MySqlDataClass(string conntxt)
        {
            SqlConnStr = conntxt;


        }

        public void SetConn(string conntxt)
        {
            SqlConnStr = conntxt;
        }

        /// <summary>
        /// Returns a DataSet with one table per result set the command produces; on failure the
        /// exception is rethrown after cleanup instead of returning null.
        /// </summary>
        public DataSet DSList(string SqlCmdText)
        {
            DataSet _DataSet = null;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter(SqlCmdText, conn);
                // CommandTimeout is in seconds, so a query may run up to 100 seconds before the
                // provider aborts it.
                DA.SelectCommand.CommandTimeout = 100;
                _DataSet = new DataSet();
                // Fill opens the closed connection itself and closes it again afterwards, which is
                // why no explicit Open appears here.
                DA.Fill(_DataSet);

            }
            catch (Exception ex)
            {
                _DataSet = null;
                err = ex;
            }
            // Cleanup errors are swallowed so they cannot hide the exception from the work above,
            // which is still held in err.
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            // Rethrown only after both connection and adapter have been released.
            if (err != null)
            {
                throw err;
            }
            return _DataSet;

        }

        /// <summary>
        /// Same pattern as DSList, but only the first result set is loaded into a single DataTable.
        /// </summary>
        public DataTable DTList(string SqlCmdText)
        {
            DataTable _DataTable = null;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
                _DataTable = new DataTable();
                DA.Fill(_DataTable);

            }
            catch (Exception ex)
            {
                _DataTable = null;
                err = ex;
            }
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return _DataTable;

        }

        public DataTable DTList(string SqlCmdText, string[] Items, object[] Values)
        {
            DataTable _DataTable = null;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
                // Loops over Items.Length only, so Values needs at least that many entries; a
                // shorter Values array raises IndexOutOfRangeException, which is captured and
                // rethrown after cleanup. A null Items array likewise fails inside the try.
                for (int x = 0; x < Items.Length; x++)
                {
                    DA.SelectCommand.Parameters.AddWithValue("@" + Items[x], Values[x]);

                }
                _DataTable = new DataTable();
                DA.Fill(_DataTable);

            }
            catch (Exception ex)
            {
                _DataTable = null;
                err = ex;
            }
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return _DataTable;
        }
        /// <summary>
        /// Runs the whole query but keeps only a window of rows in the returned table.
        /// </summary>
        public DataTable DTList(string SqlCmdText, int StartNum, int MaxNum)
        {
            DataTable _DataTable = null;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
                _DataTable = new DataTable();
                // With StartNum 20 and MaxNum 10 the adapter skips the first 20 rows it reads and
                // keeps the next 10 (zero-based rows 20 to 29); a MaxNum of 0 keeps every row
                // after the start.
                DA.Fill(StartNum, MaxNum, _DataTable);

            }
            catch (Exception ex)
            {
                _DataTable = null;
                err = ex;
            }
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return _DataTable;
        }

        /// <summary>
        /// Counts all rows in TableName, which is concatenated into the SQL as is and must already
        /// be a valid table reference.
        /// </summary>
        public int GetDataTableCount(string TableName)
        {
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            int _Count = 0;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                // Opened explicitly because ExecuteScalar is called on the command directly and,
                // unlike Fill, does not open the connection on its own.
                conn.Open();
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter("Select Count(*) From " + TableName, conn);
                DA.SelectCommand.CommandTimeout = 100;
                // The scalar is turned into text and parsed, so a count above int.MaxValue raises
                // OverflowException, and a null scalar would fail on ToString; either is rethrown
                // after cleanup.
                _Count = int.Parse(DA.SelectCommand.ExecuteScalar().ToString());

            }
            catch (Exception ex)
            {
                err = ex;
            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return _Count;

        }

        /// <summary>
        /// Builds "Select Count(*) From users Where age &gt; 30" from TableName "users" and
        /// WhereStr "age &gt; 30".
        /// </summary>
        public int GetDataTableCount(string TableName, string WhereStr)
        {
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception err = null;
            int _Count = 0;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                conn.Open();
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter("Select Count(*) From " + TableName + " Where " + WhereStr, conn);
                DA.SelectCommand.CommandTimeout = 100;
                _Count = int.Parse(DA.SelectCommand.ExecuteScalar().ToString());

            }
            catch (Exception ex)
            {
                err = ex;
            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return _Count;

        }
        /// <summary>
        /// Runs one statement inside its own transaction on a fresh connection.
        /// </summary>
        public bool ModifyDataBase(string SqlCmdText)
        {

            bool issuccess = false;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlTransaction trans = null;
            MySql.Data.MySqlClient.MySqlCommand cmd = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                conn.Open();
                // The transaction must be started on the open connection and handed to the
                // command; a command on a connection with a pending transaction needs that
                // transaction assigned.
                trans = conn.BeginTransaction();
                cmd = new MySql.Data.MySqlClient.MySqlCommand(SqlCmdText, conn, trans);
                cmd.CommandTimeout = 100;
                int result = cmd.ExecuteNonQuery();
                // Commit happens before the row count is checked, so a statement affecting zero
                // rows is still committed and the method returns false.
                trans.Commit();
                if (result > 0)
                {
                    issuccess = true;
                }


            }
            catch (Exception ex)
            {
                // Rollback is attempted only when the transaction was started; if it also throws,
                // that error is dropped and the original exception in err is rethrown below.
                try
                {
                    err = ex;
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                {

                }

            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return issuccess;
        }

        /// <summary>
        /// Parameterized form of ModifyDataBase with the same commit, rollback and return rules.
        /// </summary>
        public bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values)
        {
            bool issuccess = false;
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlTransaction trans = null;
            MySql.Data.MySqlClient.MySqlCommand cmd = null;
            Exception err = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                conn.Open();
                trans = conn.BeginTransaction();
                cmd = new MySql.Data.MySqlClient.MySqlCommand(SqlCmdText, conn, trans);
                cmd.CommandTimeout = 100;
                // Parameter names are "@" plus Items[i]; Values must hold at least Items.Length
                // entries, otherwise the IndexOutOfRangeException triggers the rollback path.
                for (int i = 0; i < Items.Length; i++)
                {

                    cmd.Parameters.AddWithValue("@" + Items[i], Values[i]);
                }
                int result = cmd.ExecuteNonQuery();
                trans.Commit();
                if (result > 0)
                {
                    issuccess = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    err = ex;
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                {

                }
            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return issuccess;


        }
        /// <summary>
        /// Pushes the changes recorded in UpdateDt back to the table selected by SqlCmdText, using
        /// MySQL types throughout.
        /// </summary>
        public bool OleDbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlDataAdapter DA = null;
            Exception ers = null;
            MySql.Data.MySqlClient.MySqlCommandBuilder objCommandBuilder = null;
            bool returnResult = false;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                DA = new MySql.Data.MySqlClient.MySqlDataAdapter(SqlCmdText, conn);
                // The command builder derives insert, update and delete commands from the select
                // text, so SqlCmdText must return a primary key or unique column for updates and
                // deletes to be generated.
                objCommandBuilder = new MySql.Data.MySqlClient.MySqlCommandBuilder(DA);
                // Overwrites the caller's table name; this modifies the DataTable passed in, not a
                // copy.
                UpdateDt.TableName = TableName;
                // Applies Added, Modified and Deleted rows, opening and closing the connection as
                // needed; an update or delete that affects no row raises DBConcurrencyException,
                // which is captured like any other error.
                DA.Update(UpdateDt);
                returnResult = true;
                // Marks all rows unchanged only after a successful Update, so a retry after a
                // failure still sees the pending changes.
                UpdateDt.AcceptChanges();

            }
            catch (Exception ex)
            {
                ers = ex;
            }
            // Disposed in reverse order of creation: builder, then adapter, then connection.
            try
            {
                if (objCommandBuilder != null)
                {
                    objCommandBuilder.Dispose();
                }
            }
            catch
            {

            }
            try
            {
                if (DA != null)
                {
                    DA.Dispose();
                }
            }
            catch
            {

            }


            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }
            if (ers != null)
            {
                throw ers;
            }
            return returnResult;
        }
        /// <summary>
        /// Interface entry point; all work is done in OleDbUpDate.
        /// </summary>
        public bool DbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            return OleDbUpDate(UpdateDt, TableName, SqlCmdText);
        }
        /// <summary>
        /// Inserts one row with no transaction and returns true when at least one row was affected.
        /// </summary>
        public bool InsertData(string TableName, string[] Items, object[] values)
        {
            bool returnResult = false;
            Exception err = null;
            // Column names and TableName are written into the SQL text directly; only the values
            // are sent as parameters.
            StringBuilder sb = new StringBuilder("insert into " + TableName + " (");
            for (int i = 0; i < Items.Length; i++)
            {
                if (i == Items.Length - 1)
                {
                    sb.Append(Items[i]);
                }
                else
                {
                    sb.Append(Items[i] + ",");
                }
            }
            sb.Append(") values (");
            // Items {"name","age"} with TableName "users" yields "insert into users (name,age)
            // values (@name,@age)". An empty Items array yields "insert into users () values ()".
            // A null Items array throws before the try block, so no connection is created.
            for (int i = 0; i < Items.Length; i++)
            {
                if (i == Items.Length - 1)
                {
                    sb.Append("@" + Items[i]);
                }
                else
                {
                    sb.Append("@" + Items[i] + ",");
                }
            }
            sb.Append(")");
            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlCommand cmd = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                cmd = new MySql.Data.MySqlClient.MySqlCommand(sb.ToString(), conn);
                cmd.CommandTimeout = 100;
                // Each placeholder written above is bound here in the same order, from values[i].
                for (int i = 0; i < Items.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@" + Items[i], values[i]);
                }
                // A newly created connection is always closed, so this check always leads to Open
                // here.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                int ret = cmd.ExecuteNonQuery();
                if (ret > 0)
                {
                    returnResult = true;
                }

            }
            catch (Exception ex)
            {
                err = ex;
            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return returnResult;

        }


        /// <summary>
        /// Updates matching rows with no transaction and returns true when at least one row
        /// changed.
        /// </summary>
        public bool ModifyData(string TableName, string WhereName, string WhereValue, string[] Items, object[] values)
        {
            bool returnResult = false;
            Exception err = null;
            // Items {"name","age"} on "users" yields "update users set name=@name,age=@age " and
            // the Where clause is appended after that trailing space.
            StringBuilder sb = new StringBuilder("update " + TableName + " set ");
            for (int i = 0; i < Items.Length; i++)
            {
                if (i == Items.Length - 1)
                {
                    sb.Append(Items[i] + "=@" + Items[i] + " ");
                }
                else
                {
                    sb.Append(Items[i] + "=@" + Items[i] + ",");
                }
            }
            // WhereName and WhereValue are concatenated with no operator or quoting, so the caller
            // supplies both: WhereName "id=" and WhereValue "5" give "Where id=5". With an empty
            // Items array the text becomes "update users set Where id=5", which the server rejects
            // at execution.
            sb.Append("Where " + WhereName + WhereValue);

            MySql.Data.MySqlClient.MySqlConnection conn = null;
            MySql.Data.MySqlClient.MySqlCommand cmd = null;
            try
            {
                conn = new MySql.Data.MySqlClient.MySqlConnection(SqlConnStr);
                cmd = new MySql.Data.MySqlClient.MySqlCommand(sb.ToString(), conn);
                cmd.CommandTimeout = 100;
                for (int i = 0; i < Items.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@" + Items[i], values[i]);
                }
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                int ret = cmd.ExecuteNonQuery();
                if (ret > 0)
                {
                    returnResult = true;
                }

            }
            catch (Exception ex)
            {
                err = ex;
            }

            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {

            }

            try
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            catch
            {

            }
            if (err != null)
            {
                throw err;
            }
            return returnResult;
        }
    }
    /// <summary>
    /// The constructor of MineVo acts on SQLServer and MySql only; the other members are accepted
    /// by the type but select no backend.
    /// </summary>
    public enum DataBaseType
    {
        SQLServer,
        Oracle,
        Access,
        MySql,
        SQLite
    }
}
