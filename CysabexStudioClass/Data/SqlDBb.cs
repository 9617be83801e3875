using System;
using System.Text;
using System.Data;

namespace CysabexStudioClass.Data
{
    /// <summary>
    /// SQL Server 数据库访问（System.Data.SqlClient）
    /// </summary>
    public class SqlDBb : SisenDataInterface
    {
        public string SqlConnStr;
        public SqlDBb(string conntxt)
        {
            SqlConnStr = conntxt;


        }

        public void SetConn(string conntxt)
        {
            SqlConnStr = conntxt;
        }

        public DataSet DSList(string SqlCmdText)
        {
            DataSet _DataSet = null;
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                DA = new System.Data.SqlClient.SqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
                _DataSet = new DataSet();
                DA.Fill(_DataSet);

            }
            catch (Exception ex)
            {
                _DataSet = null;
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
            return _DataSet;

        }

        public DataTable DTList(string SqlCmdText)
        {
            DataTable _DataTable = null;
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                DA = new System.Data.SqlClient.SqlDataAdapter(SqlCmdText, conn);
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
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                DA = new System.Data.SqlClient.SqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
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
        public DataTable DTList(string SqlCmdText, int StartNum, int MaxNum)
        {
            DataTable _DataTable = null;
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                DA = new System.Data.SqlClient.SqlDataAdapter(SqlCmdText, conn);
                DA.SelectCommand.CommandTimeout = 100;
                _DataTable = new DataTable();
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

        public int GetDataTableCount(string TableName)
        {
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            int _Count = 0;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                conn.Open();
                DA = new System.Data.SqlClient.SqlDataAdapter("Select Count(*) From " + TableName, conn);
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

        public int GetDataTableCount(string TableName, string WhereStr)
        {
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception err = null;
            int _Count = 0;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                conn.Open();
                DA = new System.Data.SqlClient.SqlDataAdapter("Select Count(*) From " + TableName + " Where " + WhereStr, conn);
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
        public bool ModifyDataBase(string SqlCmdText)
        {

            bool issuccess = false;
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlTransaction trans = null;
            System.Data.SqlClient.SqlCommand cmd = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                conn.Open();
                trans = conn.BeginTransaction();
                cmd = new System.Data.SqlClient.SqlCommand(SqlCmdText, conn, trans);
                cmd.CommandTimeout = 100;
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

        public bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values)
        {
            bool issuccess = false;
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlTransaction trans = null;
            System.Data.SqlClient.SqlCommand cmd = null;
            Exception err = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                conn.Open();
                trans = conn.BeginTransaction();
                cmd = new System.Data.SqlClient.SqlCommand(SqlCmdText, conn, trans);
                cmd.CommandTimeout = 100;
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
        public bool OleDbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlDataAdapter DA = null;
            Exception ers = null;
            System.Data.SqlClient.SqlCommandBuilder objCommandBuilder = null;
            bool returnResult = false;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                DA = new System.Data.SqlClient.SqlDataAdapter(SqlCmdText, conn);
                objCommandBuilder = new System.Data.SqlClient.SqlCommandBuilder(DA);
                UpdateDt.TableName = TableName;
                DA.Update(UpdateDt);
                returnResult = true;
                UpdateDt.AcceptChanges();

            }
            catch (Exception ex)
            {
                ers = ex;
            }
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
        public bool DbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            return OleDbUpDate(UpdateDt, TableName, SqlCmdText);
        }
        public bool InsertData(string TableName, string[] Items, object[] values)
        {
            bool returnResult = false;
            Exception err = null;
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
            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlCommand cmd = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                cmd = new System.Data.SqlClient.SqlCommand(sb.ToString(), conn);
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


        public bool ModifyData(string TableName, string WhereName, string WhereValue, string[] Items, object[] values)
        {
            bool returnResult = false;
            Exception err = null;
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
            sb.Append("Where " + WhereName + WhereValue);

            System.Data.SqlClient.SqlConnection conn = null;
            System.Data.SqlClient.SqlCommand cmd = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(SqlConnStr);
                cmd = new System.Data.SqlClient.SqlCommand(sb.ToString(), conn);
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
}
